using UnityEngine;

[System.Serializable]
public class RenderersEnabledTrigger : MonoBehaviour {
	public float checkAfterHowManySeconds;
	public Renderer[] theObjects;
	private float count;
	private bool checkFlag;
	public GameObject[] activateTheseObjects;
	public GameObject[] destroyTheseObjects;
	
	/// <summary>
	/// First check comes after 3 seconds, then every 2.5 seconds.
	/// </summary>
	public RenderersEnabledTrigger(){
		checkAfterHowManySeconds = 2.5f;
		count = 3;
	}

	// script used for the Credits scene. After a certain amount of time, check if the specified renderers are all still enabled. If so, activate/destroy the specified properties
	public virtual void  Update (){
		if (count <= 0) {
			// An empty list never fires, so the object stays and keeps checking.
			if (theObjects.Length > 0) {
				checkFlag = true;
				
				foreach (Renderer watched in theObjects) {
					// Fires only when every listed renderer is still enabled at check time.
					if (!watched.enabled) { checkFlag = false; }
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
					
					// Removing itself makes the activate/destroy actions happen at most once.
					Destroy (gameObject);
				}
			}
			count = checkAfterHowManySeconds;
		} else {
			count -= Time.deltaTime;
		}
	}
}
