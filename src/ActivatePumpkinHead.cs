using UnityEngine;

[System.Serializable]
public class ActivatePumpkinHead : MonoBehaviour {
	public string find;
	
	public ActivatePumpkinHead(){
		find = "Pumpkin Head Boss";
	}

	// plugin to setup the pumpkin head boss to activate via scripting
	public virtual void  Start (){
		// If no object has that name, nothing happens. If it exists, it must carry
		// AI_Controller_PumpkinHead.
		if (GameObject.Find(find)) {
			AI_Controller_PumpkinHead pumpkinHeadBoss = (AI_Controller_PumpkinHead) GameObject.Find(find).GetComponent(typeof(AI_Controller_PumpkinHead));
			pumpkinHeadBoss.isActive = true;
		}
	}
}
