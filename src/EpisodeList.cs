using UnityEngine;

/// <summary>
/// The episode list of screen 1. isScrolling is true while a finger drags over the list, so the
/// episode tiles do not take the drag as a tap, and false once the finger is lifted.
/// </summary>
[System.Serializable]
public class EpisodeList : MonoBehaviour
{
    public bool isScrolling;
    public float dragThreshold = 10f;

    public virtual void Update()
    {
        if (ScreenController.currentScreen != 1 || Input.touchCount == 0)
        {
            isScrolling = false;
            return;
        }
        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Moved && touch.deltaPosition.magnitude > dragThreshold)
            isScrolling = true;
        else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            isScrolling = false;
    }
}
