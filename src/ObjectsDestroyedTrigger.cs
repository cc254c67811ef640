using UnityEngine;

[System.Serializable]
public class ObjectsDestroyedTrigger : MonoBehaviour {
	public float checkAfterHowManySeconds; // the amount of time to wait before checking the objects' states
	public GameObject[] theObjects; // the group of objects to check on
	private float count;
	private bool checkFlag;
	public GameObject[] activateTheseObjects; // if all 'theObjects' are destroyed, activate this group of objects
	public GameObject[] destroyTheseObjects; // if all 'theObjects' are destroyed, destroy this group of objects
	public GameObject[] createTheseObjects; // if all 'theObjects' are destroyed, create this group of objects

	/// <summary>
	/// First check comes after 3 seconds, then every checkAfterHowManySeconds (2.5 by default).
	/// </summary>
	public ObjectsDestroyedTrigger(){
		checkAfterHowManySeconds = 2.5f;
		count = 3;
	}

	// script used for the Town Dash scene. After a certain amount of time, check if any objects are still alive. If not, activate/destroy/create the specified properties
	public virtual void  Update (){
		if (count <= 0) {
			// An empty list never fires. Every listed object must be destroyed before anything
			// happens.
			if (theObjects.Length > 0) {
				checkFlag = true;
				
				foreach (GameObject watched in theObjects) {
					// Destroyed Unity objects compare equal to null, so this counts any survivor.
					if (watched != null) { checkFlag = false; }
				}
			
				if (checkFlag) {
					if (activateTheseObjects.Length > 0) {
						foreach (GameObject toActivate in activateTheseObjects) {
							toActivate.SetActiveRecursively(true);
						}
					}
				
					if (destroyTheseObjects.Length > 0) {
						foreach (GameObject toDestroy in destroyTheseObjects) {
							Destroy (toDestroy);
						}
					}
					
					if (createTheseObjects.Length > 0) {
						GameObject created; // temp gameobject, used for instantiation
						
						foreach (GameObject prefab in createTheseObjects) {
							// Null entries in the list are skipped.
							if (prefab != null) { created = (GameObject) Instantiate(prefab); }
						}
					}
					
					// Self-destruct keeps the actions from repeating on later checks.
					Destroy (gameObject);
				}
			}
			count = checkAfterHowManySeconds;
		} else {
			count -= Time.deltaTime;
		}
	}
}
