using System;
using Boo.Lang.Runtime;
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
		// A single line is shown when B, C and D are all empty; otherwise all four are joined with
		// newlines, so an empty middle line still leaves a blank row.
		if (theStringLineB == string.Empty && theStringLineC == string.Empty && theStringLineD == string.Empty)
		{
			theText.text = theStringLineA;
		}
		else
		{
			theText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(theStringLineA, "\n"), theStringLineB), "\n"), theStringLineC), "\n"), theStringLineD);
		}
		GUITexture gUITexture = theGUI;
		checked
		{
			// Background and text both start at alpha 0 before the fade begins.
			int num = default(int);
			int num2 = num;
			Color color = theGUI.color;
			float a = num2;
			color.a = a;
			Color color2 = gUITexture.color = color;
			num = 0;
			Material material = theText.material;
			color = theText.material.color;
			float a2 = num;
			color.a = a2;
			Color color3 = material.color = color;
		}
	}

	public virtual void Update()
	{
		checked
		{
			// Compares against Time.time, which counts from game start, not from when this object
			// was created. A notice spawned later than startAfterXsecs therefore starts on its
			// first frame.
			if ((double)Time.time <= (double)startAfterXsecs)
			{
				return;
			}
			if (!playSound)
			{
				playSound = true;
				theSound.Play();
			}
			// The text is rebuilt every frame, so edits to the line fields take effect live.
			if (theStringLineB == string.Empty && theStringLineC == string.Empty && theStringLineD == string.Empty)
			{
				theText.text = theStringLineA;
			}
			else
			{
				theText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(theStringLineA, "\n"), theStringLineB), "\n"), theStringLineC), "\n"), theStringLineD);
			}
			if (step == 0)
			{
				// Fade-in holds the engine's notification flag on every frame. The background
				// rises at 0.5 per second up to 0.5, which takes about 1 s, and the text runs at
				// twice the background's alpha so it reaches 1.
				global::ImmunityEngine.pauseGame = false;
				theImmunityEngine.SetNotification(true);
				if ((double)((float)opacity) < 0.5)
				{
					opacity += Time.deltaTime / 2f;
					float num = opacity;
					Color color = theGUI.color;
					float a = num;
					color.a = a;
					Color color2 = theGUI.color = color;
					num = opacity * 2f;
					Material material = theText.material;
					color = theText.material.color;
					float a2 = num;
					color.a = a2;
					Color color3 = material.color = color;
				}
				else
				{
					// Snaps to the exact end values, because the last increment may have overshot
					// 0.5.
					step = 1;
					float num2 = 0.5f;
					Color color4 = theGUI.color;
					float a3 = num2;
					color4.a = a3;
					Color color5 = theGUI.color = color4;
					num2 = 1f;
					Material material2 = theText.material;
					color4 = theText.material.color;
					float a4 = num2;
					color4.a = a4;
					Color color6 = material2.color = color4;
				}
			}
			if (step == 1)
			{
				// Counts down the public field itself, so the Inspector value is used up and ends
				// at zero.
				if (!((double)((float)secsToDisplay) <= 0.0))
				{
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
				// Fade-out mirrors the fade-in: about 1 s from 0.5 back to 0, with the text kept
				// at twice the background's alpha.
				if ((double)opacity > 0.0)
				{
					opacity -= Time.deltaTime / 2f;
					float num3 = opacity;
					Color color7 = theGUI.color;
					float a5 = num3;
					color7.a = a5;
					Color color8 = theGUI.color = color7;
					num3 = opacity * 2f;
					Material material3 = theText.material;
					color7 = theText.material.color;
					float a6 = num3;
					color7.a = a6;
					Color color9 = material3.color = color7;
				}
				else
				{
					step = 3;
					int num4 = default(int);
					int num5 = num4;
					Color color10 = theGUI.color;
					float a7 = num5;
					color10.a = a7;
					Color color11 = theGUI.color = color10;
					num4 = 0;
					Material material4 = theText.material;
					color10 = theText.material.color;
					float a8 = num4;
					color10.a = a8;
					Color color12 = material4.color = color10;
				}
			}
			// Clears the notification flag before Destroy. Destroy takes effect at the end of the
			// frame, so this branch runs only once.
			if (step == 3)
			{
				global::ImmunityEngine.pauseGame = false;
				theImmunityEngine.SetNotification(false);
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}
}
