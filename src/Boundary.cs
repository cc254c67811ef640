using UnityEngine;

/// <summary>
/// A plain serializable class, not a MonoBehaviour. It is edited as a field of another component.
/// Both limits default to zero.
/// </summary>
[System.Serializable]
public class Boundary  //!!!!!!!!... DON'T ADD SCRIPT DIRECTLY (IT'S INCLUDED IN PlayerController.cs)...

{
	//Class Variables...
	public Vector2 min = Vector2.zero; //Camera Boundary (Remove All Black Borders)...!!!
	public Vector2 max = Vector2.zero; //Camera Boundary (Remove All Black Borders)...!!!
}
