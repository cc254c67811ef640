/*
 * Lays out the points of the VectorLine on the object named Camera as a circle and pulses them
 * every frame. origPoints keeps the starting circle so each frame scales from it rather than from
 * the last frame.
 */
using System;
using UnityEngine;

[Serializable]
public class TestLine : MonoBehaviour
{
	private VectorLine vectorLine;
	private Vector2[] origPoints;

	public virtual void Start()
	{
		vectorLine = (VectorLine)GameObject.Find("Camera").GetComponent(typeof(VectorLine));
		vectorLine.linePoints = new Vector2[vectorLine.numberOfPoints];
		origPoints = new Vector2[vectorLine.numberOfPoints];

		// The step is 360/(n-1) degrees, so the last point lands on the first and closes the loop:
		// with 5 points the angles are 0, 90, 180, 270 and 360.
		float _angle = (360f / (vectorLine.numberOfPoints - 1)) * Mathf.Deg2Rad;
		float _curAngle = 0f;
		for (int i = 0; i < vectorLine.numberOfPoints; i++)
		{
			// The circle has radius 0.25 and is centred on (0.5, 0.5).
			vectorLine.linePoints[i] = new Vector2(0.5f + 0.25f * Mathf.Cos(_curAngle), 0.5f + 0.25f * Mathf.Sin(_curAngle));
			origPoints[i] = vectorLine.linePoints[i];
			_curAngle += _angle;
		}
	}

	public virtual void Update()
	{
		for (int i = 0; i < vectorLine.linePoints.Length; i++)
		{
			float _freq;
			float _phase;
			if ((i % 2) == 0)
			{
				_phase = 0.4f;
				_freq = 1f;
			}
			else
			{
				_phase = 0.5f;
				_freq = 0.5f;
			}
			// Each point's offset from the centre is scaled by sin(t·_freq) + _phase·π. Even
			// points range from about 0.26 to 2.26 at one cycle per 2π seconds, and odd points
			// from about 0.57 to 2.57 at half that rate.
			vectorLine.linePoints[i] = (origPoints[i] - new Vector2(0.5f, 0.5f)) * (Mathf.Sin(Time.time * _freq) + _phase * Mathf.PI) + new Vector2(0.5f, 0.5f);
		}
	}

	public virtual void Main()
	{
	}
}
