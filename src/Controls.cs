using UnityEngine;

/// <summary>
/// The on-screen move joystick. A touch or mouse drag that begins on its GUITexture moves the knob
/// within range pixels of its resting place (defaultRect); direction is the knob's offset, each
/// axis from -1 to 1. While tempIgnore (a layout handle is being tapped) or tempMoveIgnore (an
/// attack is in progress) is set, input is ignored and the knob rests.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class Controls : MonoBehaviour
{
	public static bool reset;
	public Rect defaultRect;
	public float range = 40f;
	public Vector2 direction;
	public bool joystickIsMoving;
	public bool tempIgnore;
	public bool tempMoveIgnore;
	private GUITexture gui;
	private int fingerId = -1;
	private bool mouseHeld;

	public virtual void Start()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		defaultRect = gui.pixelInset;
	}

	/// <summary>
	/// Drops the finger and recentres the knob.
	/// </summary>
	public virtual void Reset()
	{
		fingerId = -1;
		mouseHeld = false;
		direction = Vector2.zero;
		joystickIsMoving = false;
		if (gui != null)
			gui.pixelInset = defaultRect;
	}

	public virtual void Update()
	{
		if (reset || tempIgnore || tempMoveIgnore || ImmunityEngine.pauseGame)
		{
			reset = false;
			Reset();
			return;
		}
		bool held = false;
		Vector2 point = Vector2.zero;
		foreach (Touch touch in Input.touches)
		{
			if (fingerId < 0 && touch.phase == TouchPhase.Began && gui.HitTest(touch.position))
				fingerId = touch.fingerId;
			if (touch.fingerId == fingerId && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				held = true;
				point = touch.position;
			}
		}
		if (!held && fingerId < 0)
		{
			if (Input.GetMouseButtonDown(0) && gui.HitTest(Input.mousePosition))
				mouseHeld = true;
			mouseHeld = mouseHeld && (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0));
			held = mouseHeld;
			point = Input.mousePosition;
		}
		if (!held)
		{
			Reset();
			return;
		}
		Vector2 offset = point - defaultRect.center;
		if (offset.magnitude > range)
			offset = offset / offset.magnitude * range;
		direction = offset / range;
		joystickIsMoving = direction.magnitude > 0.1f;
		gui.pixelInset = new Rect(defaultRect.x + offset.x, defaultRect.y + offset.y, defaultRect.width, defaultRect.height);
	}
}
