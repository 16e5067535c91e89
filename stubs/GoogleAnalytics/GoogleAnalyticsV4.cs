// Stand-in for the Google Analytics plug-in: the tracker component and the event hit builder.
// The session and each event hit are reported as sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void StartSession()
    {
        StandIn.Report("[Analytics] session started");
    }

    public void StopSession()
    {
        StandIn.Report("[Analytics] session stopped");
    }

    public void LogEvent(EventHitBuilder builder)
    {
        StandIn.Report("[Analytics] event category '" + builder.category + "', action '"
            + builder.action + "', label '" + builder.label + "'");
    }
}

public class EventHitBuilder
{
    internal string category = string.Empty;
    internal string action = string.Empty;
    internal string label = string.Empty;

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
}
