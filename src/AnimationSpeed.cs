using UnityEngine;

[System.Serializable]
public class AnimationSpeed : MonoBehaviour
{
	public Animation animationTarget; //Target Animation (DON't Touch This)...
	public float speed = 1.0f; //Set Speed Here...
	
	// Use this for initialization
	public virtual void  Start () 
	{
		// Needs a default clip on the target. Only that clip's state is changed, and other clips
		// keep their own speed. For example, a speed of 2 plays it twice as fast.
		animationTarget[animationTarget.clip.name].speed = speed; //Set Animation Speed...
	}
}
