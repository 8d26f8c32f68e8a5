using UnityEngine;

// The full-screen offer of the promotion server.
[System.Serializable]
public class DataInfo
{
    public string thumbnailUrl;
    public TwiterShare twiter_share;
    public DailyReward daily_reward;
}

[System.Serializable]
public class TwiterShare
{
    // One or more image URLs separated by ';'.
    public string picture;
    public Texture2D twitterImage;
}

[System.Serializable]
public class DailyReward
{
    public string time;
}
