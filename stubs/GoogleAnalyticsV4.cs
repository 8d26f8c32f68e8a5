// Stand-in for the analytics plug-in: it sends nothing and writes each hit to the log.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void StartSession()
    {
        Debug.Log("GA session started");
    }

    public void LogEvent(EventHitBuilder builder)
    {
        Debug.Log("GA event category=" + builder.category + " action=" + builder.action + " label=" + builder.label + " value=" + builder.value);
    }

    public void LogScreen(string title)
    {
        Debug.Log("GA screen " + title);
    }
}

public class EventHitBuilder
{
    internal string category;
    internal string action;
    internal string label;
    internal long value;

    public EventHitBuilder SetEventCategory(string eventCategory)
    {
        category = eventCategory;
        return this;
    }

    public EventHitBuilder SetEventAction(string eventAction)
    {
        action = eventAction;
        return this;
    }

    public EventHitBuilder SetEventLabel(string eventLabel)
    {
        label = eventLabel;
        return this;
    }

    public EventHitBuilder SetEventValue(long eventValue)
    {
        value = eventValue;
        return this;
    }

    /// <summary>
    /// The plug-in returns null without category or action; this never does.
    /// </summary>
    public EventHitBuilder Validate()
    {
        return this;
    }
}
