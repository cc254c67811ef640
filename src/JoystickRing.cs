/*
 * Keeps a ring texture centred on the joystick's resting rectangle and fades it in while the
 * joystick moves and out while it is still. Start caches the "Controls" object's texture and
 * Controls component and makes the ring transparent. LateUpdate repositions the ring and steps its
 * alpha every frame.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
[Serializable]
public class JoystickRing : MonoBehaviour
{
	private GUITexture gui;

	private Controls controls;

	private GUITexture follow;

	public float maxOpacity;

	public JoystickRing()
	{
		maxOpacity = 0.15f;
	}

	public virtual void Start()
	{
		gui = (gameObject.GetComponent(typeof(GUITexture)) as GUITexture);
		follow = (GameObject.Find("Controls").GetComponent(typeof(GUITexture)) as GUITexture);
		controls = (GameObject.Find("Controls").GetComponent(typeof(Controls)) as Controls);
		Color color = gui.color;
		color.a = 0f;
		gui.color = color;
	}

	public virtual void LateUpdate()
	{
		Rect pixelInset = gui.pixelInset;
		// The centres line up when you add half the followed texture's size and subtract half the
		// ring's. For example, 100 + 64/2 - 128/2 = 68.
		pixelInset.x = controls.defaultRect.x + follow.pixelInset.width / 2f - gui.pixelInset.width / 2f;
		pixelInset.y = controls.defaultRect.y + follow.pixelInset.height / 2f - gui.pixelInset.height / 2f;
		gui.pixelInset = pixelInset;
		if (controls.joystickIsMoving)
		{
			if (!(gui.color.a >= maxOpacity))
			{
				gui.enabled = true;
				Color color = gui.color;
				// Alpha rises by one third per second, so reaching 0.15 takes about 0.45 s. The
				// last step can end slightly above maxOpacity.
				color.a = gui.color.a + Time.deltaTime / 3f;
				gui.color = color;
				return;
			}
		}
		if (controls.joystickIsMoving)
		{
			return;
		}
		if (!(gui.color.a <= 0f))
		{
			gui.enabled = true;
			Color color = gui.color;
			color.a = gui.color.a - Time.deltaTime / 3f;
			gui.color = color;
		}
	}
}
