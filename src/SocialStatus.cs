/*
 * Shows on a GUIText whether Twitter and Facebook sessions are active, in the player's language.
 * Start picks one SocialTexts set through Localizations, which must run before Update reads texts.
 * Update then polls both Android plugins every frame and rewrites the two-line label. The first
 * LateUpdate shifts the label once by a screen-size offset. SocialTexts holds one language's
 * strings, font and offsets, edited in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class SocialTexts {
	public bool allowThisLanguage = false;
	public Font newFont;
	public string _;
	public string twitterActive = " - Twitter is activated.";
	public string twitterNotActive = " - Twitter is NOT active. ";
	public string facebookActive = " - Facebook is activated. ";
	public string facebookNotActive = " - Facebook is NOT active. ";
	public bool androidOffsetsOnly = true;
	public Vector2 offset = new Vector2();
	public Vector2 hiResOffset = new Vector2();
}

[RequireComponent(typeof(GUIText))]
[System.Serializable]
public class SocialStatus : MonoBehaviour {

	private GUIText gui;
	private bool twitter = false;
	private bool facebook = false;
	private string twitterStr;
	private string facebookStr;
	private bool updateFlag = false;
	private SocialTexts texts;
	public SocialLocalizations localizations;


	public virtual void Start () {
		gui = GetComponent<GUIText>();
		Localizations();
	}
	
	public virtual void Update () {
		twitter = TwitterAndroid.isLoggedIn();
		facebook = FacebookAndroid.isSessionValid();
		if (twitter) {
			twitterStr = texts.twitterActive;
		} else {
			twitterStr = texts.twitterNotActive;
		}

		if (facebook) {
			facebookStr = texts.facebookActive;
		} else {
			facebookStr = texts.facebookNotActive;
		}
		gui.text = "" + twitterStr + " \n" + facebookStr;
	}

	public virtual void LateUpdate () {
		// updateFlag makes the offset apply only on the first LateUpdate; without it the offset
		// would be added again every frame and the label would drift.
		if (updateFlag == false) {
			updateFlag = true;
	
			if ((gui = GetComponent<GUIText>()) != null) {
				if (texts.androidOffsetsOnly) {
					// Android hi rez Offset
					if (Screen.width >= 800) {
						gui.pixelOffset = gui.pixelOffset + texts.hiResOffset;
					}  
					// Android Offset
					else {
						gui.pixelOffset = gui.pixelOffset + texts.offset;
					}
				}  else {
					// Android hi rez Offset
					if (Screen.width >= 800) {
						gui.pixelOffset = gui.pixelOffset + texts.hiResOffset;
					}  
					// Android Offset
					else {
						gui.pixelOffset = gui.pixelOffset + texts.offset;
					}
				}
			}
		}
	}

	public virtual void Localizations () {
		
		// Languages are compared lowercased, so "English" and "ENGLISH" both match; any other
		// language, or one whose set is not allowed, falls back to the English set.
		if (ImmunityEngine.language.ToLower() == "english" && localizations.english.allowThisLanguage == true) {
			texts = localizations.english;	
		} 
		else if (ImmunityEngine.language.ToLower() == "chinese" && localizations.chinese.allowThisLanguage == true) {
			texts = localizations.chinese;
		}
		else if (ImmunityEngine.language.ToLower() == "korean" && localizations.korean.allowThisLanguage == true) {
			texts = localizations.korean;
		}
		else if (ImmunityEngine.language.ToLower() == "spanish" && localizations.spanish.allowThisLanguage == true) {
			texts = localizations.spanish;
		}
		else if (ImmunityEngine.language.ToLower() == "french" && localizations.french.allowThisLanguage == true) {
			texts = localizations.french;
		}
		else if (ImmunityEngine.language.ToLower() == "german" && localizations.german.allowThisLanguage == true) {
			texts = localizations.german;
		}
		else {
			texts = localizations.english;
		}
		
		if (texts.newFont != null) {
			GUIText theSubtitles = GetComponent<GUIText>();
			theSubtitles.font = texts.newFont;
			theSubtitles.material = texts.newFont.material;
		}
		
		//if we don't unload the localizations from the memory, we could run out of texture space on mobile
		localizations = null;
		Resources.UnloadUnusedAssets();
	}
}
