/*
 * Swaps this object's Image between two sprites and flips the "VolumeStatus" and "MusicStatus"
 * PlayerPrefs ints between 0 and 1. The sprite swap and the pref changes are separate public
 * methods, so the image and the saved setting change together only when both are called.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class ToggleButtonController : MonoBehaviour
{
    public Sprite OnImage;
    public Sprite OffImage;



    public void Start()
    {
    }

    public void SwapImage()
    {
        // Any sprite other than OnImage, including none, switches to OnImage.
        if (GetComponent<Image>().sprite == OnImage)
        {
            GetComponent<Image>().sprite = OffImage;
        }
        else
        {
            GetComponent<Image>().sprite = OnImage;
        }
    }

    public void SoundChange()
    {
        // GetInt returns 0 for a missing key, so the first call stores 1; any nonzero value
        // becomes 0.
        if (PlayerPrefs.GetInt("VolumeStatus") == 0)
        {
            PlayerPrefs.SetInt("VolumeStatus", 1);
        }
        else
        {
            PlayerPrefs.SetInt("VolumeStatus", 0);
        }
    }

     public void MusicChange()
    {
        if (PlayerPrefs.GetInt("MusicStatus") == 0)
        {
            PlayerPrefs.SetInt("MusicStatus", 1);
        }
        else
        {
            PlayerPrefs.SetInt("MusicStatus", 0);
        }
    }
}
