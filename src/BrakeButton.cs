/*
 * On start, finds the scene object named Fade and hides it.
 */
using UnityEngine;

public class BrakeButton : MonoBehaviour
{
    private GameObject fade;

    void Start()
    {
        fade = GameObject.Find("Fade");
        fade.SetActive(false);
    }
}
