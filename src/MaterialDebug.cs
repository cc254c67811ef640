using UnityEngine;

/// <summary>
/// Sets the alpha to 0.25. Reading .material makes a per-object copy of the material.
/// </summary>
[System.Serializable]
public class MaterialDebug : MonoBehaviour {
	public void Start() {
		// Debug use - used only for checking Tiled Materials
		float newAlpha = 0.25f;
		Color color = gameObject.renderer.material.color;
		color.a = newAlpha;
		gameObject.renderer.material.color = color;
    }
}
