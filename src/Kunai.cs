/*
 * Spawns the kunai prefab at this object's position and rotation, at most once every half second.
 * Update counts the delay down. PlayerController clears isThrowingKunai when a kunai attack starts
 * and keeps calling ThrowKunai until a throw goes through and sets the flag again.
 */
using UnityEngine;

[System.Serializable]
public class Kunai : MonoBehaviour
{
	//Thorny stuffs
	public GameObject                              kunaiPrefab;
	public int                                     kunaiCount = 10;
	public bool                                    isThrowingKunai;
	public int                                     kunaiThrowSpeed = 15;
	public float                                   kunaiDelay;

	//-------------------------------------------------------------------------
	
	public void ThrowKunai(){
		if(kunaiDelay <= 0){
			isThrowingKunai = true;
			// A call made while the delay is still above zero does nothing and leaves
			// isThrowingKunai unchanged.
			kunaiDelay = 0.5f;
			GameObject clone = (GameObject)Instantiate(kunaiPrefab, gameObject.transform.position, gameObject.transform.rotation);
		}
	}


	//-------------------------------------------------------------------------
	
	public void Update ()
	{
		if (kunaiDelay > 0)	
			kunaiDelay -= Time.deltaTime;
	}

	//-------------------------------------------------------------------------
}
