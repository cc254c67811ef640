// Stand-in for Unity's MotionBlur image effect (a camera post-process): the type only, since
// nothing is rendered here.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
