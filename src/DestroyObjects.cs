using UnityEngine;

[System.Serializable]
public class DestroyObjects : MonoBehaviour
{
	public GameObject destroyOtherObject;
	public bool destroy = true; //Destroy The Game Object...

	public virtual void  Update ()
	{	
		// With no other object set, this object destroys itself. Otherwise only the other object
		// is destroyed, and this one stays.
		if (destroy && destroyOtherObject == null) //Self Destruct...
		{ 
			Destroy (gameObject);
		}
		
		if (destroy && destroyOtherObject != null)
		{ 
			Destroy(destroyOtherObject); //Destroy Alternate Object...
		}
	}
}
