using UnityEngine;

/// <summary>
/// Hides the mouse cursor while enabled. The pause, settings, help and social overlays disable it
/// while they are open and show the cursor themselves.
/// </summary>
[System.Serializable]
public class HideCursorScript : MonoBehaviour
{
	public virtual void Update()
	{
		Screen.showCursor = false;
	}
}
