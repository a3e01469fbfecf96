/*
 * Acts as the shared sound player for the scene. On start it loops a random music track on Source,
 * adds SourceCount AudioSource components and pools every AudioSource on this object for effects.
 * Each effect method plays its clip on the first idle source in that pool. Saved switches set the
 * volumes, so GenerateAudioSources must run before the default volumes are read and before
 * CheckSfxMuted walks Sources.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{


    public List<AudioClip> MusicClips;
    public AudioClip CoinClip;
    public AudioClip ShipMovementClip;
    public AudioClip EnemyExplosionClip;
    public AudioClip ShipExplosionClip;
    public AudioSource Source;
    public int SourceCount;
    public AudioSource[] Sources;
    public AudioListener AudioListener;


    public bool musicPlaying = true;
    public bool sfxPlaying = true;


    private float defaultMusicVolume;
    private float defaultSFXVolume;

    public static AudioController instance;


    /// <summary>
    /// A second copy destroys itself, so instance keeps pointing at the first one to wake.
    /// </summary>
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }

    void Start()
    {


        GenerateAudioSources();
        // The music default is a fifth of Source's volume (1.0 becomes 0.2), and this is what an
        // enabled music switch restores.
        defaultMusicVolume = Source.volume * 0.2f;
        // The effect default is taken from Sources[0], so at least one AudioSource must be on this
        // object.
        defaultSFXVolume = Sources[0].volume;
        CheckMusicMuted();
        CheckSfxMuted();

    }


    private void GenerateAudioSources()
    {

        AudioListener = Camera.main.GetComponent<AudioListener>();


        PlayBackgroundAudio();
        for (int i = 0; i < SourceCount; i++)
        {

            gameObject.AddComponent<AudioSource>();
        }
        // GetComponents returns every AudioSource on this object, so any source that was already
        // here also joins the effect pool.
        Sources = gameObject.GetComponents<AudioSource>();
    }

    private void PlayBackgroundAudio()
    {


        Source.loop = true;

        // With int bounds Random.Range excludes the upper bound, giving 0 to Count-1, so an empty
        // MusicClips list fails on the next line.
        int index = Random.Range(0, MusicClips.Count);


        Source.clip = MusicClips[index];

        Source.Play();


    }

    /// <summary>
    /// If every source is busy, the explosion is not played.
    /// </summary>
    public void PlayEnemyExplosionAudio()
    {

        AudioSource source = GetIdleAudioSource();
        if (source != null)
        {
            source.clip = EnemyExplosionClip;
            source.Play();

        }
    }

    public void PlayShipExplosionAudio()
    {

        AudioSource source = GetIdleAudioSource();
        if (source != null)
        {
            source.clip = ShipExplosionClip;
            source.Play();

        }

    }

    public void PlayCoinAudio()
    {

        AudioSource source = GetIdleAudioSource();
        if (source != null)
        {
            source.clip = CoinClip;
            source.Play();
        }
    }

    public void PlayIdleAudio()
    {
        AudioSource source = GetIdleAudioSource();
    }

    private void ControlMovementVolume(bool isFast)
    {

    }

    //Returns NULL If No Run Audio Sources Are Available
    private AudioSource GetIdleAudioSource()
    {

        AudioSource source = null;
        for (int i = 0; i < Sources.Length; i++)
        {

            // A source is idle if it has no clip yet or has stopped playing, and the first one in
            // array order wins: with source 0 busy and source 1 idle, source 1 is returned.
            if (Sources[i].clip == null || !Sources[i].isPlaying)
            {
                source = Sources[i];
                break;
            }
            else
            {
                source = null;
            }

        }
        

        return source;
    }

    public void CheckMusicMuted()
    {

        // Reads the saved switch; when it is off the track keeps looping at zero volume, and
        // calling this before Start sets defaultMusicVolume would apply zero.
        musicPlaying = SaveGameController.instance.GetMusicSwitchStatus();

        if (musicPlaying)
            Source.volume = defaultMusicVolume;
        else
            Source.volume = 0;
    }

    public void CheckSfxMuted()
    {

        sfxPlaying = SaveGameController.instance.GetSFXSwitchStatus();


        foreach (AudioSource source in Sources)
        {
            if (sfxPlaying)
                source.volume = defaultSFXVolume;
            else
                source.volume = 0;

        }
    }
}
