/*
 * Initialises the Facebook and Twitter Android plugins on Start, then polls whether each has a
 * valid login and keeps the results in two public flags. Polling is paced by a countdown in OnGUI
 * rather than by time: Update waits two frames, then takes one frame's deltaTime divided by 1.5 as
 * a fixed step. OnGUI subtracts that step on each call once five seconds of game time have passed.
 * The login and logout methods wrap the plugin calls and log each one.
 */
using System;
using UnityEngine;

[Serializable]
public class SocialMenuAndroid : MonoBehaviour
{
	private string facebookAppID;

	private string twitterCK;

	private string twitterCS;

	private float countdown;

	private float increment;

	private int capture;

	public bool isFacebookLoggedIn;

	public bool isTwitterLoggedIn;

	public SocialMenuAndroid()
	{
		facebookAppID = "YOUR_FACEBOOK_APP_ID";
		twitterCK = "YOUR_TWITTER_CONSUMER_KEY";
		twitterCS = "YOUR_TWITTER_CONSUMER_SECRET";
		countdown = 1f;
		capture = 2;
	}

	public virtual void Start()
	{
		increment = 0f;
		Facebook_Init(facebookAppID);
		Twitter_init(twitterCK, twitterCS);
	}

	public virtual void Update()
	{
		if (capture > 0)
		{
			capture = capture - 1;
		}
		else if (capture <= 0 && increment == 0f)
		{
			// With a 1/60 s frame the step is 1/90, so countdown falls from 1 to below 0 after
			// about 91 OnGUI calls; until the step is set, countdown does not move.
			increment = Time.deltaTime / 1.5f;
		}
	}

	public virtual void OnGUI()
	{
		if (!(Time.time <= 5f))
		{
			if (countdown < 0f)
			{
				UpdateValues();
				countdown = 1f;
			}
			else
			{
				countdown -= increment;
			}
		}
	}

	public virtual void UpdateValues()
	{
		// Both flags stay false until the first poll.
		isFacebookLoggedIn = FacebookAndroid.isSessionValid();
		isTwitterLoggedIn = TwitterAndroid.isLoggedIn();
	}

	public virtual void Facebook_Init(string appID)
	{
		bool sessionValid = FacebookAndroid.init(appID);
		print("SOCIALMENUANDROID - FacebookAndroid.init( " + appID + " ) Initialized.  Is the session already valid? " + sessionValid);
	}

	public virtual void Facebook_showLoginDialog()
	{
		string[] permissions = new string[2] { "publish_stream", "offline_access" };
		FacebookAndroid.showLoginDialog(permissions);
		print("SOCIALMENUANDROID - FacebookAndroid.showLoginDialog() with permissions: " + permissions[0] + " and " + permissions[1]);
	}

	public virtual void Facebook_Logout()
	{
		FacebookAndroid.logout();
		print("SOCIALMENUANDROID - FacebookAndroid.Logout()");
	}

	public virtual void Twitter_init(string CK, string CS)
	{
		TwitterAndroid.init(CK, CS);
		print("SOCIALMENUANDROID - TwitterAndroid.init() done");
	}

	public virtual void Twitter_showLoginDialog()
	{
		TwitterAndroid.showLoginDialog();
		print("SOCIALMENUANDROID - TwitterAndroid.showLoginDialog()");
	}

	public virtual void Twitter_Logout()
	{
		TwitterAndroid.logout();
		print("SOCIALMENUANDROID - TwitterAndroid.Logout()");
	}

	public virtual void Main()
	{
	}
}
