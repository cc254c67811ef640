using UnityEngine;

/// <summary>
/// Keeps the audio listener on theTarget while one is set (a cutscene hands it its camera).
/// </summary>
[System.Serializable]
public class AudioListenerManager : MonoBehaviour
{
	public Transform theTarget;

	public virtual void LateUpdate()
	{
		if (theTarget != null)
		{
			transform.position = theTarget.position;
			transform.rotation = theTarget.rotation;
		}
	}
}
