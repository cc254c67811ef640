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
		GUITexture gUITexture = gui;
		Color color = gUITexture.color;
		// Starts fully transparent so the ring is invisible until the stick first moves.
		color.a = 0f;
		gUITexture.color = color;
	}

	public virtual void LateUpdate()
	{
		// Centres the ring on the joystick's default position: the rest rect's corner plus half
		// the stick texture, minus half the ring. With a 100 px stick and a 60 px ring, x =
		// defaultRect.x + 50 - 30.
		float x = (float)controls.defaultRect.x + follow.pixelInset.width / 2f - gui.pixelInset.width / 2f;
		Rect pixelInset = gui.pixelInset;
		checked
		{
			GUITexture gUITexture = gui;
			pixelInset.x = x;
			Rect rect = gUITexture.pixelInset = pixelInset;
		}
		float num = (float)controls.defaultRect.y + follow.pixelInset.height / 2f - gui.pixelInset.height / 2f;
		Rect pixelInset2 = gui.pixelInset;
		checked
		{
			GUITexture gUITexture2 = gui;
			pixelInset2.y = num;
			Rect rect2 = gUITexture2.pixelInset = pixelInset2;
			if (controls.joystickIsMoving)
			{
				// While the stick moves, alpha climbs at one unit per three seconds until it
				// reaches maxOpacity; at 0.15 that takes about 0.45 s. It may overshoot by one
				// frame's step.
				if (!((double)gui.color.a >= (double)maxOpacity))
				{
					gui.enabled = true;
					float num2 = (float)((double)gui.color.a + Time.deltaTime / 3.0);
					Color color3 = gui.color;
					color3.a = num2;
					Color color4 = gui.color = color3;
					return;
				}
			}
			// A moving stick at full opacity stops here, so the fade-out below only runs when the
			// stick is idle.
			if (controls.joystickIsMoving)
			{
				return;
			}
			// Fades out at the same rate. The last step can leave alpha slightly below zero, and
			// enabled stays true.
			if (!((double)gui.color.a <= 0.0))
			{
				gui.enabled = true;
				float num3 = (float)((double)gui.color.a - Time.deltaTime / 3.0);
				Color color5 = gui.color;
				color5.a = num3;
				Color color6 = gui.color = color5;
			}
		}
	}
}
