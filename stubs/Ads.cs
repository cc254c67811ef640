// Stand-in for the ad plugins (the TapJoy Android binding and the iAd binding): no ad network is
// reached; the calls are recorded and printed. The network's replies reach TapJoy as the messages
// it already receives, sent with SendMessage by whoever plays the network.
using System.Collections.Generic;
using UnityEngine;

public static class TapjoyAndroid
{
    public static readonly List<string> calls = new List<string>();
    static void Record(string call) { Debug.Log("TapjoyAndroid." + call); calls.Add(call); }
    public static void init(string appId, string secretKey, bool debug) { Record("init " + appId); }
    public static void showDisplayAd(int x, int y) { Record("showDisplayAd " + x + "," + y); }
    public static void destroyBanner() { Record("destroyBanner"); }
}

public static class AdBinding
{
    public static readonly List<string> calls = new List<string>();
    static void Record(string call) { Debug.Log("AdBinding." + call); calls.Add(call); }
    public static void destroyAdBanner() { Record("destroyAdBanner"); }
    public static void rotateToOrientation(DeviceOrientation orientation) { Record("rotateToOrientation " + orientation); }
}
