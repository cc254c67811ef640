using UnityEngine;

/// <summary>
/// One-shot setter: puts its inspector values into the "Interface Hider" object's script, then
/// removes itself.
/// </summary>
[System.Serializable]
public class InterfaceToggle_training : MonoBehaviour {
	public bool jumpButton; // should the 'jump' button be displayed?
	public bool attackButton; // should the 'attack' button be displayed?
	public bool kunaiButton; // should the 'kunai' button be displayed?
	public bool specialButton; // should the 'special' button be displayed?
	public bool forceShowUI; // should the UI be forced onscreen? This is useful during cutscenes for instance

	// set the 'InterfaceHider' references and then destroy this script
	public virtual void  Start (){
		// Needs an object named "Interface Hider" carrying an InterfaceHider_training component.
		InterfaceHider_training script = (InterfaceHider_training) GameObject.Find("Interface Hider").GetComponent(typeof(InterfaceHider_training));
		script.showJump = jumpButton;
		script.showAttack = attackButton;
		script.showKunai = kunaiButton;
		script.showSpecial = specialButton;
		script.forceShowUI = forceShowUI;
		// Destroys the whole gameobject, so the values are applied once per scene load.
		Destroy (gameObject);
	}
}
