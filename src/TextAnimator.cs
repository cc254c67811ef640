using System;
using UnityEngine;

/// <summary>
/// Inspector settings for the tap-to-start mode of TextAnimator.
/// </summary>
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
		// In tap-to-start mode every text shows startText, and animation waits for the first
		// input.
		if (android.tapToStart)
		{
			isActive = false;
			if (theTextObjects.Length > 0)
			{
				int _i = 0;
				GUIText[] _t = theTextObjects;
				for (int _1 = _t.Length ; _i < _1; _i++)
					if (_t[_i] != null)
						_t[_i].text = android.startText;
			}
		}
	}

	public virtual void Update()
	{
		if (!isActive)
			if (Input.touchCount > 0 || Input.anyKey || Input.GetMouseButtonDown(0))
			{
				isActive = true;
				if (theTextObjects.Length > 0)
				{
					int _i2 = 0;
					GUIText[] _t2 = theTextObjects;
					for (int _1 = _t2.Length ; _i2 < _1; _i2++)
						if (_t2[_i2] != null)
						{
							float _x3 = _t2[_i2].pixelOffset.x + android.xOffset;
							Vector2 pixelOffset = _t2[_i2].pixelOffset;
							float _x1 = _x3;
							Vector2 _x5 = pixelOffset;
							_x5.x = _x1;
							_t2[_i2].pixelOffset = _x5;
						}
				}
			}
		if (isActive)
		{
			// Turns activateGameobject and its children on once animation starts.
			if (android.activateGameobject != null)
				if (!android.activateGameobject.active)
					android.activateGameobject.SetActiveRecursively(true);
			// The frame advances every breakBetweenFrames seconds and wraps after the last. With 3
			// frames the order is 1, 2, 0, 1… A single entry stays on frame 0.
			if (!(countdown <= 0f))
				countdown -= Time.deltaTime;
			else
			{
				countdown = breakBetweenFrames;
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

	public virtual void UpdateText(int frame)
	{
		// Entries of theTextObjects must be non-null here; unlike Start, this loop does not check
		// them.
		if (textAnimator.Length > 0 && theTextObjects.Length > 0)
		{
			int _i5 = 0;
			GUIText[] _t5 = theTextObjects;
			for (int _i = _t5.Length ; _i5 < _i; _i5++)
				_t5[_i5].text = textAnimator[frame];
		}
	}

	public virtual void Main()
	{
	}
}
