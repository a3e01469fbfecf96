/*
 * Keeps one menu music player alive across scenes and plays its clip either at the Inspector
 * volume or silenced, according to the saved music switch. Muting sets the volume to zero instead
 * of stopping, so the track keeps running. Loading build index 2 stops it, and any other scene
 * restarts it if it is stopped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuSoundPlayer : MonoBehaviour
{
    public AudioClip MenuClip;
    public AudioSource MenuSource;

    private float defaultMusicVolume;

    public static MenuSoundPlayer instance;

    public bool musicPlaying = true;




    // Use this for initialization
    void Awake()
    {

        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this);
    }


    void Start()
    {

        // Captured before the first MuteUnmuteMusic call, which may set the volume to 0 and would
        // otherwise be stored as the default.
        defaultMusicVolume = MenuSource.volume;

        musicPlaying = SaveGameController.instance.GetMusicSwitchStatus();
        Debug.Log("MUSIC IS PLAYING: " + musicPlaying);
        MuteUnmuteMusic();

        MenuSource.clip = MenuClip;
        StartMusic();

    }

    public void StartMusic()
    {
        MenuSource.Play();
    }

    public void StopMusic()
    {
        MenuSource.Stop();
    }

    void OnLevelWasLoaded(int level)
    {

        if (level == 2)
        {
            MenuSource.Stop();
        }
        else
        {
            if (!MenuSource.isPlaying)
            {
                MuteUnmuteMusic();
                MenuSource.Play();
            }
        }
    }

    public void MuteUnmuteMusic()
    {
        musicPlaying = SaveGameController.instance.GetMusicSwitchStatus();
        MenuSource.volume = musicPlaying ? defaultMusicVolume : 0f;
    }
}
