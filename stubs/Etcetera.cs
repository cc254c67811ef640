// Stand-in for the native alert and device-integrity plugin: alerts are printed and kept; the
// integrity checks answer for a plain, unmodified device.
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraBinding
{
    public static readonly List<string> alerts = new List<string>();
    public static void showAlertWithTitleMessageAndButton(string title, string message, string button)
    {
        Debug.Log("Alert: " + title + " - " + message + " [" + button + "]");
        alerts.Add(title);
    }
}

public static class EtceteraTwoBinding
{
    public static bool isJailBroken() { return false; }
    public static bool isInfoPlistPatched() { return false; }
    public static void logInfoPlistFileSize() { Debug.Log("EtceteraTwoBinding.logInfoPlistFileSize"); }
    public static bool isCracked() { return false; }
}
