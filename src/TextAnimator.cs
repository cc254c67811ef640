/*
 * Cycles every GUIText in theTextObjects through the strings in textAnimator, one step every
 * breakBetweenFrames seconds. When android.tapToStart is set, the texts show startText and the
 * animation waits for a touch, key or click. At that point the texts shift by android.xOffset, and
 * android.activateGameobject is switched on while the animation runs.
 */
using System;
using UnityEngine;

[Serializable]
public class AndroidTextAnimator
{
	public bool tapToStart;
	public string startText = "Tap To Continue..";
	public int xOffset;
	public GameObject activateGameobject;
}

[Serializable]
public class TextAnimator : MonoBehaviour
{
	public bool isActive = true;
	public GUIText[] theTextObjects;
	public string[] textAnimator;
	public float breakBetweenFrames = 0.2f;
	private float countdown;
	private int frame;
	public AndroidTextAnimator android;

	public virtual void Start()
	{
		// Waiting mode: animation is off and every non-null text shows startText.
		if (android.tapToStart)
		{
			isActive = false;
			if (theTextObjects.Length > 0)
			{
				for (int i = 0; i < theTextObjects.Length; i++)
					if (theTextObjects[i] != null)
						theTextObjects[i].text = android.startText;
			}
		}
	}

	public virtual void Update()
	{
		// Any touch, key or click starts the animation and applies the xOffset shift once.
		if (!isActive)
			if (Input.touchCount > 0 || Input.anyKey || Input.GetMouseButtonDown(0))
			{
				isActive = true;
				if (theTextObjects.Length > 0)
				{
					for (int i = 0; i < theTextObjects.Length; i++)
						if (theTextObjects[i] != null)
						{
							Vector2 pixelOffset = theTextObjects[i].pixelOffset;
							pixelOffset.x += android.xOffset;
							theTextObjects[i].pixelOffset = pixelOffset;
						}
				}
			}
		if (isActive)
		{
			// Checked on every active frame, so the object is re-activated if it gets switched
			// off.
			if (android.activateGameobject != null)
				if (!android.activateGameobject.active)
					android.activateGameobject.SetActiveRecursively(true);
			// countdown starts at 0, so the first text change happens on the first active frame.
			if (!(countdown <= 0f))
				countdown -= Time.deltaTime;
			else
			{
				countdown = breakBetweenFrames;
				// frame starts at 0 and advances before display, so with three strings the order
				// shown is 1, 2, 0, 1 and so on. A single string always shows index 0.
				if (textAnimator.Length > 0)
					if (frame < textAnimator.Length - 1)
					{
						++frame;
						UpdateText(frame);
					}
					else
					{
						frame = 0;
						UpdateText(frame);
					}
			}
		}
	}

	/// <summary>
	/// Writes the same string to every text object.
	/// </summary>
	public virtual void UpdateText(int frame)
	{
		if (textAnimator.Length > 0 && theTextObjects.Length > 0)
		{
			for (int i = 0; i < theTextObjects.Length; i++)
				theTextObjects[i].text = textAnimator[frame];
		}
	}

	public virtual void Main()
	{
	}
}
