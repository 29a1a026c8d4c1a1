/*
 * Keeps one music player alive across scene loads, restores the saved mute choice from PlayerPrefs
 * and starts the gameplay track on Start.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public static MusicManager instance;

    [Header("Músicas")]
    public AudioClip musicGameplay;
    public AudioClip musicBoss;

    private AudioSource audioSource;

    void Awake()
    {
        // The first instance survives scene loads; any later copy, such as one in a reloaded
        // scene, destroys itself.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.loop = true;

        bool muted = PlayerPrefs.GetInt("musicMuted", 0) == 1;
        audioSource.mute = muted;

        PlayGameplayMusic();
    }

    public void PlayGameplayMusic()
    {
        audioSource.clip = musicGameplay;
        audioSource.Play();
    }

    public void PlayBossMusic()
    {
        audioSource.clip = musicBoss;
        audioSource.Play();
    }

    public void ToggleMute()
    {
        audioSource.mute = !audioSource.mute;
        // Saved as 1 or 0 under musicMuted, the same key Start reads.
        PlayerPrefs.SetInt("musicMuted", audioSource.mute ? 1 : 0);
    }
}
