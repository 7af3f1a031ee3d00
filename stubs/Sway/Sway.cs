// Stand-in for the Sway analytics SDK (class Sway, an outside analytics service): keeps each tracked event in
// Sway.events and prints it; the server address is only kept. No network.
using System;
using System.Collections.Generic;
using System.Linq;

public static class Sway
{
    public class TrackedEvent
    {
        public string name;
        public string kind;   // "event", "timed begin" or "timed end"
        public Dictionary<string, string> parameters;
    }

    public static readonly List<TrackedEvent> events = new List<TrackedEvent>();
    public static string serverURL;

    public static void onCreate()
    {
        Console.WriteLine("[Sway] created");
    }

    public static void setServerURL(string url)
    {
        serverURL = url;
    }

    public static void onPause()
    {
        Console.WriteLine("[Sway] paused");
    }

    public static void onResume()
    {
        Console.WriteLine("[Sway] resumed");
    }

    public static void trackEvent(string name, Dictionary<string, string> parameters)
    {
        Keep(name, "event", parameters);
    }

    public static void trackTimedEventBegin(string name, Dictionary<string, string> parameters, bool timed)
    {
        Keep(name, "timed begin", parameters);
    }

    public static void trackTimedEventEnd(string name, Dictionary<string, string> parameters)
    {
        Keep(name, "timed end", parameters);
    }

    // The parameters are copied: the game keeps adding to its dictionaries after a begin.
    static void Keep(string name, string kind, Dictionary<string, string> parameters)
    {
        TrackedEvent e = new TrackedEvent { name = name, kind = kind, parameters = new Dictionary<string, string>(parameters) };
        events.Add(e);
        string text = string.Join(",", e.parameters.Select(p => p.Key + "=" + p.Value));
        Console.WriteLine("[Sway] " + (kind == "event" ? "" : kind + " ") + "event " + name + " {" + text + "}");
    }
}
