/*
 * Keeps the most recently awoken instance in a static field and pauses or resumes all game audio
 * through AudioListener.pause.
 */
using UnityEngine;

public class AudioClipManager : MonoBehaviour
{
    public static AudioClipManager instance;

    void Awake()
    {
        instance = this;
    }

    public void Play()
    {
        AudioListener.pause = false;
    }

    public void Pause()
    {
        AudioListener.pause = true;
    }
}
