// Stand-in for the Google Analytics plug-in: no network; each hit is printed.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void StartSession() => Engine.Print("Analytics: StartSession");
    public void StopSession() => Engine.Print("Analytics: StopSession");
    public void LogScreen(string title) => Engine.Print("Analytics: LogScreen " + title);
    public void LogEvent(EventHitBuilder builder) => Engine.Print("Analytics: LogEvent " + builder.category + " / " + builder.action);
}

public class EventHitBuilder
{
    internal string category, action;

    public EventHitBuilder SetEventCategory(string category)
    {
        this.category = category;
        return this;
    }

    public EventHitBuilder SetEventAction(string action)
    {
        this.action = action;
        return this;
    }
}
