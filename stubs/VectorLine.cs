// Stand-in for the community VectorLine script: a line drawn by the camera through linePoints
// (viewport coordinates). Nothing is drawn here; the points are only held.
using UnityEngine;

public class VectorLine : MonoBehaviour
{
    public int numberOfPoints = 5;
    public Vector2[] linePoints;
}
