/*
 * Shows a timed message with a sound, a backdrop and text. It fades them in, holds them, fades
 * them out, then destroys its own object. The step field drives the sequence 0, 1, 2, 3. Each
 * step's block is tested in turn within one Update, so a transition can carry into the next step
 * in the same frame. ImmunityEngine is told a notification is showing while step 0 runs, and told
 * it has ended just before destruction.
 */
using System;
using UnityEngine;

[Serializable]
public class Notification : MonoBehaviour
{
	private GUITexture theGUI;

	private AudioSource theSound;

	public GUIText theText;

	public string theStringLineA;

	public string theStringLineB;

	public string theStringLineC;

	public string theStringLineD;

	public float startAfterXsecs;

	public float secsToDisplay;

	/// <summary>
	/// Sequence state: 0 fading in, 1 holding, 2 fading out, 3 finished.
	/// </summary>
	private int step;

	private float opacity;

	private bool playSound;

	private ImmunityEngine theImmunityEngine;

	public Notification()
	{
		startAfterXsecs = 1f;
		secsToDisplay = 2f;
	}

	public virtual void Start()
	{
		theGUI = (gameObject.GetComponent(typeof(GUITexture)) as GUITexture);
		theSound = (gameObject.GetComponent(typeof(AudioSource)) as AudioSource);
		theImmunityEngine = (GameObject.Find("Engine").GetComponent(typeof(ImmunityEngine)) as ImmunityEngine);
		theText.material.color = new Color(0.4f, 0.4f, 0.4f, 1f);
		// Shows one line when B, C and D are all empty. Otherwise it joins all four lines with
		// newlines, so an empty middle line still appears as a blank row.
		if (theStringLineB == string.Empty && theStringLineC == string.Empty && theStringLineD == string.Empty)
		{
			theText.text = theStringLineA;
		}
		else
		{
			theText.text = theStringLineA + "\n" + theStringLineB + "\n" + theStringLineC + "\n" + theStringLineD;
		}
		Color color = theGUI.color;
		color.a = 0f;
		theGUI.color = color;
		color = theText.material.color;
		color.a = 0f;
		theText.material.color = color;
	}

	public virtual void Update()
	{
		// Time.time counts from game start, not from when this object appeared. A notification
		// created later than startAfterXsecs therefore begins at once.
		if (Time.time <= startAfterXsecs)
		{
			return;
		}
		if (!playSound)
		{
			playSound = true;
			theSound.Play();
		}
		// The text is rebuilt every frame, so changes to the line fields show while the
		// notification is displayed.
		if (theStringLineB == string.Empty && theStringLineC == string.Empty && theStringLineD == string.Empty)
		{
			theText.text = theStringLineA;
		}
		else
		{
			theText.text = theStringLineA + "\n" + theStringLineB + "\n" + theStringLineC + "\n" + theStringLineD;
		}
		if (step == 0)
		{
			ImmunityEngine.pauseGame = false;
			theImmunityEngine.SetNotification(true);
			if (opacity < 0.5f)
			{
				// The backdrop gains half its alpha per second and reaches 0.5 in about 1 s. The
				// text alpha is doubled, so it reaches 1 at the same moment.
				opacity += Time.deltaTime / 2f;
				Color color = theGUI.color;
				color.a = opacity;
				theGUI.color = color;
				color = theText.material.color;
				color.a = opacity * 2f;
				theText.material.color = color;
			}
			else
			{
				step = 1;
				Color color = theGUI.color;
				color.a = 0.5f;
				theGUI.color = color;
				color = theText.material.color;
				color.a = 1f;
				theText.material.color = color;
			}
		}
		if (step == 1)
		{
			if (!(secsToDisplay <= 0f))
			{
				// secsToDisplay is consumed as a countdown, so the inspector value is lost once
				// the hold begins.
				secsToDisplay -= Time.deltaTime;
			}
			else
			{
				step = 2;
				secsToDisplay = 0f;
			}
		}
		if (step == 2)
		{
			if (opacity > 0f)
			{
				// Fading out mirrors the fade-in: from 0.5 it takes about 1 s to reach zero.
				opacity -= Time.deltaTime / 2f;
				Color color = theGUI.color;
				color.a = opacity;
				theGUI.color = color;
				color = theText.material.color;
				color.a = opacity * 2f;
				theText.material.color = color;
			}
			else
			{
				step = 3;
				Color color = theGUI.color;
				color.a = 0f;
				theGUI.color = color;
				color = theText.material.color;
				color.a = 0f;
				theText.material.color = color;
			}
		}
		if (step == 3)
		{
			// The notification flag is cleared before Destroy, because nothing on this object runs
			// after that.
			ImmunityEngine.pauseGame = false;
			theImmunityEngine.SetNotification(false);
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
