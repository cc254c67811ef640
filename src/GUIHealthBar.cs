/*
 * Draws a progress bar with immediate-mode GUI: the full texture is clipped by an inner group
 * whose width is size.x times barDisplay.
 */
using UnityEngine;

[System.Serializable]
public class GUIHealthBar : MonoBehaviour
{
    public float barDisplay;
    public Vector2 pos = new Vector2(20, 40);
    public Vector2 size = new Vector2(60, 20);
    public Texture2D progressBarEmpty;
    public Texture2D progressBarFull;

    public virtual void OnGUI () 
    {
        GUI.BeginGroup(new Rect(pos.x, pos.y, size.x, size.y));
        GUI.Box(new Rect(0, 0, size.x, size.y), progressBarEmpty, "Loader Menu");

        GUI.BeginGroup(new Rect(0, 0, size.x * barDisplay, size.y));
        GUI.Box(new Rect(0, 0, size.x, size.y), progressBarFull);
        GUI.EndGroup();

        GUI.EndGroup();
    }

    public virtual void Update () 
    {
        // Grows with elapsed time: 0.05 per second reaches 1 after 20 seconds, and beyond that the
        // outer group still clips the bar to size.
        barDisplay = Time.time * 0.05f;
    }
}
