// The install offers and the rating reward of the promotion server.
[System.Serializable]
public class RewardInfo
{
    public RateReward rate_reward = new RateReward();
}

[System.Serializable]
public class RateReward
{
    public string url;
    public int coin;
}

[System.Serializable]
public class InstallItem
{
    public string installUrl;
    public int coin;
}
