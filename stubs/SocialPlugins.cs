// Stand-in for the Twitter and Facebook sign-in plugins (Android and iOS bindings). No network is
// reached: each binding remembers the login state that its own login and logout calls set, and
// prints what it would show.
using UnityEngine;

public static class TwitterAndroid
{
    static bool loggedIn;
    public static void init(string consumerKey, string consumerSecret) { Debug.Log("TwitterAndroid.init"); }
    public static bool isLoggedIn() { return loggedIn; }
    /// <summary>
    /// Counts as signed in at once, with no dialog shown and no answer from a user awaited.
    /// </summary>
    public static void showLoginDialog() { loggedIn = true; Debug.Log("TwitterAndroid: login dialog"); }
    public static void logout() { loggedIn = false; Debug.Log("TwitterAndroid: logged out"); }
    public static void postUpdate(string status) { Debug.Log("TwitterAndroid.postUpdate: " + status); }
}

public static class FacebookAndroid
{
    static bool sessionValid;
    /// <summary>
    /// Returns only whether this binding's own login call ran, since no saved session is read.
    /// </summary>
    public static bool init(string appId) { Debug.Log("FacebookAndroid.init"); return sessionValid; }
    public static bool isSessionValid() { return sessionValid; }
    public static void showLoginDialog(string[] permissions) { sessionValid = true; Debug.Log("FacebookAndroid: login dialog (" + string.Join(", ", permissions) + ")"); }
    public static void logout() { sessionValid = false; Debug.Log("FacebookAndroid: logged out"); }
    public static void showPostMessageDialogWithOptions(string link, string message, string picture, string caption)
    {
        Debug.Log("FacebookAndroid.showPostMessageDialogWithOptions: " + message + " (" + link + ")");
    }
}

public static class TwitterBinding
{
    static bool loggedIn;
    public static void init(string consumerKey, string consumerSecret) { Debug.Log("TwitterBinding.init"); }
    public static bool isLoggedIn() { return loggedIn; }
    public static void showOauthLoginDialog() { loggedIn = true; Debug.Log("TwitterBinding: login dialog"); }
    public static void logout() { loggedIn = false; Debug.Log("TwitterBinding: logged out"); }
}

public static class FacebookBinding
{
    static bool loggedIn;
    public static void init(string appId) { Debug.Log("FacebookBinding.init"); }
    public static bool isLoggedIn() { return loggedIn; }
    public static void login() { loggedIn = true; Debug.Log("FacebookBinding: login dialog"); }
    public static void logout() { loggedIn = false; Debug.Log("FacebookBinding: logged out"); }
}
