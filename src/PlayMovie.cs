/*
 * Plays an intro movie once and then loads the next level. The first Update starts the Startup
 * coroutine, which plays a file chosen by device and sets movieFinished; Update loads levelToLoad
 * once movieFinished is set and trackThisObject is null, and a key press after the first two
 * seconds also counts as finished.
 */
using UnityEngine;
using System.Collections;
 
[System.Serializable]
public class PlayMovie : MonoBehaviour {
 
    public string movieFilename = "Movie.mp4";
    public string iPadFilename  = "iPad.mp4";
    public string androidFilename  = "android.m4v";
    public bool ignoreUserControl;
    public Renderer desktopMovieRenderer;
    public AudioSource desktopMovieSound;
    public bool movieFinished = false;
    public GameObject trackThisObject;
    public string levelToLoad;
    public bool guiDebug = false;
    private string guiString;
    private bool startup = false;
    
    public virtual void Awake() {
        Application.runInBackground = false;
    }
    
    /// <summary>
    /// Runs only outside the editor. The desktop renderer and sound are removed first. An iPad
    /// model name takes priority over the Android build flag. With ignoreUserControl the player
    /// hides its controls; otherwise iPad and the default use full controls and Android cancels on
    /// input.
    /// </summary>
    public virtual IEnumerator Startup() {
        if (!Application.isEditor) {
            Object.Destroy(desktopMovieRenderer);
            Object.Destroy(desktopMovieSound);
            if (SystemInfo.deviceModel == "iPad") {
                print(gameObject.name + ": Playing - " + iPadFilename + " with ignoreUserControl set to: " + ignoreUserControl);
                if (!ignoreUserControl) iPhoneUtils.PlayMovie(iPadFilename, Color.black, iPhoneMovieControlMode.Full); else iPhoneUtils.PlayMovie(iPadFilename, Color.black, iPhoneMovieControlMode.Hidden);
                movieFinished = true;
            } else if (ImmunityEngine.buildForAndroid) {
                print(gameObject.name + ": Playing - " + androidFilename + " (Android) with ignoreUserControl set to: " + ignoreUserControl);
                if (!ignoreUserControl) iPhoneUtils.PlayMovie(androidFilename, Color.black, iPhoneMovieControlMode.CancelOnInput); else iPhoneUtils.PlayMovie(androidFilename, Color.black, iPhoneMovieControlMode.Hidden);
				// Only the Android branch waits half a second before reporting the movie finished.
				yield return new WaitForSeconds(0.5f);
				movieFinished = true;
            } else {
                print(gameObject.name + ": Playing - " + movieFilename + " with ignoreUserControl set to: " + ignoreUserControl);
                if (!ignoreUserControl) iPhoneUtils.PlayMovie(movieFilename, Color.black, iPhoneMovieControlMode.Full); else iPhoneUtils.PlayMovie(movieFilename, Color.black, iPhoneMovieControlMode.Hidden);
                movieFinished = true;
            }
        }
    }
    
    public virtual void Update() {
        // Keys are ignored until Time.time passes 2 seconds. In the editor nothing plays, so this
        // key press is the only way movieFinished becomes true.
        if (!(Time.time <= 2)) if (!movieFinished && Input.anyKeyDown) {
            print("Key Pressed ..");
            guiString = "Key Pressed ..";
            movieFinished = true;
        }
        // Nothing here clears movieFinished, so the load call repeats on each frame while these
        // conditions still hold.
        if (movieFinished && trackThisObject == null && levelToLoad != string.Empty) {
            print("Loading Level: " + levelToLoad);
            guiString = "Loading Level: " + levelToLoad;
            Application.LoadLevel(levelToLoad);
        }
        // The startup flag makes the coroutine start only once, on the first Update rather than in
        // Awake.
        if (!startup) {
            StartCoroutine(Startup());
            startup = true;
        }
    }
    
    public virtual void OnGUI() {
    }
	
	public PlayMovie() {
		movieFilename = "Movie.mp4";
    	iPadFilename = "iPad.mp4";
    	androidFilename = "android.m4v";
	}
}
