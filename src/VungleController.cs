using UnityEngine;

public class VungleController : MonoBehaviour
{
    // The game's audio pauses while a video ad plays.
    public void InitVungle()
    {
        Vungle.onAdStartedEvent += () => AudioClipManager.instance.Pause();
        Vungle.onAdFinishedEvent += () => AudioClipManager.instance.Play();
    }
}
