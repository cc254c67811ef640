/*
 * When debug is set, swaps the shared material's shader by name and applies shaderColor; Start
 * then removes this component and, with deleteObjectAtEnd, the GameObject.
 */
using UnityEngine;

[
	RequireComponent(typeof(Renderer)),
	System.Serializable
]

public class ChangeShaderOnDesktop : MonoBehaviour {
	
	private	string currentiPhoneGeneration;
	private	string _;
	private	string ReplaceFor;
	
	public 	string shaderToChangeTo = "Transparent/Specular";
	public 	Color shaderColor = new Color(.5f,.5f,.5f,1);
	
	public	bool debug;
	public	bool	deleteObjectAtEnd;	
		
	public void Start() 
	{
		ReplaceFor = "";
		_ = "";
		
		if(debug == true)
			setupMaterial();
		
		if(deleteObjectAtEnd == true)
			Destroy(gameObject);
		
		Destroy(this);
	}
	
	public	void setupMaterial()
	{
		renderer.sharedMaterial.shader	= Shader.Find(shaderToChangeTo);	
		
		// Alpha
		float	newAlpha = 1f;	
		Color alphaColor = renderer.sharedMaterial.color;
		alphaColor.a = newAlpha;
		renderer.sharedMaterial.color = alphaColor;
		
		// This replaces the whole color, so the alpha becomes shaderColor.a, 1 by default, not the
		// value written just above.
		renderer.sharedMaterial.color=shaderColor;	
		print(gameObject.name + ": SetupMaterial function complete");
	}	
}
