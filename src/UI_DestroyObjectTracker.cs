using UnityEngine;

/// <summary>
/// Inspector settings for one tracker: which shared bar to drive and the label appended after the
/// count.
/// </summary>
[System.Serializable]
public class UI_DestroyObjectTrackerSetup{

	public UI_Bar_Choice use;
	public string title;

	//INIT
	public UI_DestroyObjectTrackerSetup(){

		title = "Gravestones Destroyed";

	}


}

[System.Serializable]
public class UI_DestroyObjectTracker : MonoBehaviour {

	private Extra_UI_Controller theExtraUIController;

	public UI_DestroyObjectTrackerSetup UI;
	public GameObject[] trackObjects;
	private int objectsDestroyed;


	//INITIALISE
	public virtual void Start () {

		if(GameObject.Find("The UI") != null) theExtraUIController = GameObject.Find("The UI").GetComponent<Extra_UI_Controller>();

		print("tracking objects: " + trackObjects.Length.ToString());

	}

	//UPDATE
	public virtual void Update () {
	
		//CHECK FOR OBJECTS THAT HAVE BEEN DESTROYED
		if(trackObjects.Length > 0){
			
			// Counted afresh each frame, so the total never drifts; Unity reports a destroyed
			// object as equal to null.
			var theObjectsDestroyed = 0;
			foreach(GameObject i in trackObjects){ //count tracked objects that have been destroyed
				if(i == null) theObjectsDestroyed++;
			}
			
			objectsDestroyed = theObjectsDestroyed;
			
		}else{ //DESTROY - DONE!
			// An empty list counts as finished, so the tracker removes itself without touching any
			// bar.
			Destroy(gameObject);
		}
		
		UI_Link();
	
	}



	//UI LINK
	public virtual void UI_Link(){
			
		// Stays null if UI.use matches none of the three bar choices, and the calls below then
		// fail.
		ExtraUISetup useBar = null;
		
		//CHOOSE THE -A- BAR
		if(UI.use == UI_Bar_Choice.BAR_A){ useBar = theExtraUIController.barA; }
		//CHOOSE THE -B- BAR
		if(UI.use == UI_Bar_Choice.BAR_B){ useBar = theExtraUIController.barB; }
		//CHOOSE THE -C- BAR
		if(UI.use == UI_Bar_Choice.BAR_C){ useBar = theExtraUIController.barC; }
		
		//ALWAYS HIDE THE BAR!!
		useBar.barMode = barMode.Hidden;
		
		//IF NOT ALL OBJECTS HAVE BEEN DESTROYED
		if(objectsDestroyed != trackObjects.Length){
			
			//SHOW BAR
			useBar.isActive = true;
							
			//SHOW
			useBar.subtitle = objectsDestroyed.ToString() + " / " + trackObjects.Length.ToString() + " " + UI.title;
		
		}else{ //ALL OBJECTS DESTROYED
			
			//HIDE AND DESTROY THIS COMPONENT
			useBar.isActive = false;
			// Destroy takes effect at the end of the frame, so this Update still completes after
			// all targets are gone.
			Destroy(gameObject);
		
		}
		
		
	}
	
}
