using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Reads the promotion server's JSON answers. Text that is not such JSON gives null, or no offers.
/// </summary>
public class Parse
{
    public DataInfo GetFullScreen(string text)
    {
        try
        {
            return JsonConvert.DeserializeObject<DataInfo>(text);
        }
        catch (Exception)
        {
            return null;
        }
    }

    public List<MoreVo> GetMoreApp(string text)
    {
        try
        {
            return JsonConvert.DeserializeObject<List<MoreVo>>(text);
        }
        catch (Exception)
        {
            return null;
        }
    }

    // {"url": "..."}
    public string GetRateUrl(string text)
    {
        try
        {
            return (string)JObject.Parse(text)["url"];
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// {"apps": [{"installUrl": "...", "coin": 50}], "rate_reward": {"url": "...", "coin": 20}}: returns
    /// the offers, reads rewardInfo from the same answer and sets db to a line for the log.
    /// </summary>
    public List<InstallItem> GetInstallApp(string text, ref RewardInfo rewardInfo, ref string db)
    {
        try
        {
            List<InstallItem> apps = JObject.Parse(text)["apps"].ToObject<List<InstallItem>>();
            rewardInfo = JsonConvert.DeserializeObject<RewardInfo>(text);
            db = "install offers: " + apps.Count;
            return apps;
        }
        catch (Exception ex)
        {
            db = "install offers: " + ex.Message;
            return new List<InstallItem>();
        }
    }
}
