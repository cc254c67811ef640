using System;
using UnityEngine;

/// <summary>
/// A social login button; twitter and facebook choose which service it serves.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class SocialButtons : MonoBehaviour
{
    public AudioClip theSound; // defaulkt is the button sound Sound_UI_SelectChallangeTile_02
    GUITexture gui;
    Touch touch;

    // Buttons
    public bool twitter;
    public bool facebook;

    // Level to load
    public string loadLevel;

    // Cool Down
    float cooldown;

    // Login Status
    bool twitterLoggedIn;
    bool facebookLoggedIn;

    // Info
    string facebookAppID;
    string twitterCK;
    string twitterCS;



    public SocialButtons()
    {
        this.loadLevel = string.Empty;

        // Apps keys
        this.facebookAppID = "YOUR_FACEBOOK_APP_ID";
        this.twitterCK = "YOUR_TWITTER_CONSUMER_KEY";
        this.twitterCS = "YOUR_TWITTER_CONSUMER_SECRET";
    }

    // Use this for initialization
    public virtual void Start()
    {
        this.gui = (GUITexture)GetComponent(typeof(GUITexture));

        // Init Login Interface
        if (this.twitter)
            TwitterBinding.init(twitterCK, twitterCS);

        if (this.facebook)
            FacebookBinding.init(facebookAppID);


    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Login Verify
        twitterLoggedIn = TwitterBinding.isLoggedIn();
        facebookLoggedIn = FacebookBinding.isLoggedIn();

        // Cool Down
        if (!(this.cooldown <= 0))
            this.cooldown -= Time.deltaTime;
        else
            this.cooldown = 0;


        // Touch
        if (Input.touchCount > 0 && cooldown == 0)
        {
            touch = Input.GetTouch(0);
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (gui.HitTest(touch.position))
                {
                    ButtonHit();
                }
            }
        }

        // Mouse Click For Editor Testing
        if (Input.GetMouseButtonDown(0) && gui.HitTest(Input.mousePosition) && cooldown == 0)
        {
            ButtonHit();
        }

        // Stay In Touch With Login Status
        if (twitter && this.twitterLoggedIn)
        {
            Color tempColor = gui.color;
            tempColor.a = 0.1f;
            gui.color = tempColor;
        }

        // Stay In Touch With Login Status
        if (facebook && this.facebookLoggedIn)
        {
            Color tempColor = gui.color;
            tempColor.a = 0.1f;
            gui.color = tempColor;
        }
    }

    public virtual void ButtonHit()
    {
        // Blocks further presses for one second.
        cooldown = 1;

        // Click-Sound
        if (this.theSound != null)
            GlobalAudioSFX.playSound(theSound, 1);

        // Login
        if (twitter && !this.twitterLoggedIn)
        {
            // Both the iOS and Android login calls run for each press.
            Flurry.LogEvent("Social Networking", "Twitter - User selected Login", "true");
            TwitterBinding.showOauthLoginDialog();
            TwitterAndroid.showLoginDialog(); // <<--- REROUTE TO ANDROID
            
        }

        // Login
        if (facebook && !this.facebookLoggedIn)
        {
            Flurry.LogEvent("Social Networking", "Facebook - User selected Login", "true");
            string[] perms = { "publish_stream", "offline_access" };
            FacebookBinding.login();
            FacebookAndroid.showLoginDialog(perms); // <<--- REROUTE TO ANDROID
        }


        // Reset (Dim) Button After Action
        if (this.loadLevel != string.Empty)
        {
            Color tempColor = gui.color;
            tempColor.r = 0.8f;
            tempColor.g = 0.8f;
            tempColor.b = 0.8f;
            gui.color = tempColor;
            
            // Load This Level Now
            Application.LoadLevel(this.loadLevel);
        }
    }
}
