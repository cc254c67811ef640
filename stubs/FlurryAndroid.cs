// Stand-in for the Flurry analytics plugin: records and prints the calls.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
    public static readonly List<string> calls = new List<string>();
    static void Record(string call) { Debug.Log("FlurryAndroid." + call); calls.Add(call); }
    /// <summary>
    /// Opens no session with the Flurry service; the key is only printed.
    /// </summary>
    public static void onStartSession(string apiKey) { Record("onStartSession " + apiKey); }
    public static void onEndSession() { Record("onEndSession"); }
    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        var pairs = new List<string>();
        foreach (var p in parameters) pairs.Add(p.Key + "=" + p.Value);
        Record("logEvent " + eventName + ": " + string.Join("; ", pairs));
    }
}
