using UnityEngine;

/// <summary>
/// Boss health bar: copies the Hog King's health into one of the Extra UI bars every frame.
/// </summary>
[System.Serializable]
public class HogKingEnemyBar : MonoBehaviour {
	private AI_Controller_HogKing hogKing; // reference to the Hog King script
	private Extra_UI_Controller extraUIController; // reference to the Extra_UI_Controller script
	
	public barLetter extraBarToUse; // which bar should be used (A, B or C)
	public barMode barModeToUse; // which bar style should be used (itemBar, enemyBar, etc)
	
	public string title; // title of the boss
	public int minValue; // minimum bar health
	public int maxValue; // maximum bar health
	public int standardDivider; // increase/decrease this to alter the bar's "divider size" (divides the bar length into equal sections)
	
	public bool autoDestroy; // destroy this script and gameobject when the referenced boss is destroyed?
	
	public HogKingEnemyBar(){
		title = "Hog King";
		maxValue = 100;
		standardDivider = 2;
		autoDestroy = true;
	}
	
	// get references to the boss gameobject and the UI controller gameobject
	public virtual void  Start (){
		// Both lookups are by object name; a missing object leaves the reference null.
		if (GameObject.Find("HogKing")) { hogKing =  (AI_Controller_HogKing) GameObject.Find("HogKing").GetComponent(typeof(AI_Controller_HogKing)); }
		if (GameObject.Find("The UI")) { extraUIController = (Extra_UI_Controller) GameObject.Find("The UI").GetComponent(typeof(Extra_UI_Controller)); }
	}
	
	// constantly adjust the UI's parameters to match the referenced boss' status
	// also, if the boss is destroyed, destroy this gameobject
	public virtual void  Update (){
		// A destroyed Unity object tests false here, so this branch stops once the boss is gone.
		if (hogKing && extraUIController) {
			if (extraBarToUse == barLetter.A) {
				extraUIController.barA.isActive	= true;
				extraUIController.barA.barMode = barModeToUse;
				extraUIController.barA.subtitle	= title;
				// Health is copied every frame, so the bar follows damage without any event
				// hookup.
				extraUIController.barA.currentValue = hogKing.health;
				extraUIController.barA.minValue = minValue;
				extraUIController.barA.maxValue	= maxValue;
				extraUIController.barA.standardDivider = standardDivider;
			} else if (extraBarToUse == barLetter.B) {
				extraUIController.barB.isActive	= true;
				extraUIController.barB.barMode = barModeToUse;
				extraUIController.barB.subtitle	= title;
				extraUIController.barB.currentValue = hogKing.health;
				extraUIController.barB.minValue = minValue;
				extraUIController.barB.maxValue	= maxValue;
				extraUIController.barB.standardDivider = standardDivider;
			} else if (extraBarToUse == barLetter.C) {
				extraUIController.barC.isActive	= true;
				extraUIController.barC.barMode = barModeToUse;
				extraUIController.barC.subtitle	= title;
				extraUIController.barC.currentValue = hogKing.health;
				extraUIController.barC.minValue = minValue;
				extraUIController.barC.maxValue	= maxValue;
				extraUIController.barC.standardDivider = standardDivider;
			}
		} else if (autoDestroy && hogKing	== null && extraUIController) {
			if (extraBarToUse == barLetter.A && extraUIController.barA != null) { extraUIController.barA.isActive = false; }
			else if (extraBarToUse == barLetter.B && extraUIController.barB != null) { extraUIController.barB.isActive = false; }
			else if (extraBarToUse == barLetter.C && extraUIController.barC != null) { extraUIController.barC.isActive = false; }
			// Removing this object ends the per-frame updates after the bar is switched off.
			Destroy (gameObject);
		}
	}
}
