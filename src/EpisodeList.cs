using UnityEngine;

/// <summary>
/// The episode list of screen 1, holding the episode tiles as children. The next and back buttons
/// and a sideways drag move it one tile step, from its first tile to its last, and it glides there.
/// isScrolling is true from a drag past the threshold or a button tap until the list has arrived,
/// so the episode tiles do not take the drag as a tap.
/// </summary>
[System.Serializable]
public class EpisodeList : MonoBehaviour
{
    public bool isScrolling;
    public float dragThreshold = 10f;
    private GUITexture episodeNext;
    private GUITexture episodeBack;
    private Vector3 firstPosition;
    private Vector3 step;
    private int tileCount;
    private int current;
    private bool dragging;
    private float drag;

    public virtual void Start()
    {
        episodeNext = GameObject.Find("Episode Next Button").GetComponent<GUITexture>();
        episodeBack = GameObject.Find("Episode Back Button").GetComponent<GUITexture>();
        firstPosition = transform.position;
        Vector3 previous = Vector3.zero;
        foreach (Transform tile in transform)
        {
            if (tile.GetComponent<TouchEpisode>() == null) continue;
            if (tileCount == 1) step = tile.position - previous;
            previous = tile.position;
            tileCount++;
        }
    }

    public virtual void Update()
    {
        if (ScreenController.currentScreen != 1 || Input.touchCount == 0)
            dragging = false;
        else
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                drag = 0;
                if (episodeNext.HitTest(touch.position)) Scroll(1);
                else if (episodeBack.HitTest(touch.position)) Scroll(-1);
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                drag += touch.deltaPosition.x;
                if (touch.deltaPosition.magnitude > dragThreshold) dragging = isScrolling = true;
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                // Dragging the list left brings on the tiles to the right of it.
                if (dragging) Scroll(drag * step.x < 0 ? 1 : -1);
                dragging = false;
            }
        }
        Vector3 target = firstPosition - step * current;
        transform.position = Vector3.MoveTowards(transform.position, target, step.magnitude * 5f * Time.deltaTime);
        if (!dragging && transform.position == target) isScrolling = false;
    }

    // Moves one tile step on (1) or back (-1), no further than the first and last tile.
    private void Scroll(int direction)
    {
        current = Mathf.Clamp(current + direction, 0, tileCount - 1);
        isScrolling = true;
    }
}
