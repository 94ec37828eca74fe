using UnityEngine;

/// <summary>
/// Plays the music and the sound effects; the two volumes are static, so the switches' settings
/// carry over from scene to scene.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public AudioClip music;
    public AudioClip soundClick, pick, wrong, correct, swap, unlock;

    private AudioSource musicSource, soundSource;
    private static float musicVolume = 1;

    public static float SoundVolume = 1;

    /// <summary>
    /// Also sets the volume of the music that is playing.
    /// </summary>
    public static float MusicVolume
    {
        get { return musicVolume; }
        set
        {
            musicVolume = value;
            if (instance)
                instance.musicSource.volume = value;
        }
    }

    void Awake()
    {
        instance = this;
        musicSource = gameObject.AddComponent<AudioSource>();
        soundSource = gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
        musicSource.clip = music;
        musicSource.loop = true;
        musicSource.volume = MusicVolume;
        musicSource.Play();
    }

    public static void PlaySfx(AudioClip clip)
    {
        if (clip == null || instance == null)
            return;
        instance.soundSource.PlayOneShot(clip, SoundVolume);
    }
}
