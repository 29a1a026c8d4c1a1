/*
 * UI hook that flips the music mute through the MusicManager singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicButton : MonoBehaviour
{
    public void ToggleMusic()
    {
        MusicManager.instance.ToggleMute();
    }
}
