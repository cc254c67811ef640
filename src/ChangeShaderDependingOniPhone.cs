/*
 * Swaps the shared material's shader by name and sets an opaque grey color, then removes this
 * component at the end of Start. The swap runs on HD builds when allBuildsHD is set, or whenever
 * debug is set, and deleteObjectAtEnd also destroys the GameObject.
 */
using UnityEngine;

[
	RequireComponent(typeof(Renderer)),
	System.Serializable
]

public class ChangeShaderDependingOniPhone : MonoBehaviour {
	
	private	string currentiPhoneGeneration;
	private	string _;
	private	string ReplaceFor;
	
	public 	string shaderToChangeTo = "iPhone/Vertex Colored";	
	public 	float shaderColor = 0.5f;
	
	public	bool iPhone2gDevice;
	public	bool iPhone3gDevice;
	public	bool iPhone3gsDevice;
	public	bool iPhone4gDevice;
	public	bool iPod1gDevice;
	public	bool iPod2gDevice;
	public	bool iPod3gDevice;
	public	bool iPod4gDevice;
	
	public	bool unknownDevice;
	
	public	bool allBuildsHD;
	public	bool debug;
	public	bool	deleteObjectAtEnd;	
		
	public void Start() 
	{
		ReplaceFor = "";
		_ = "";
		currentiPhoneGeneration = "";
		
		if(allBuildsHD == true)
		{
			if(ImmunityEngine.buildForHD == true)
			{
				setupMaterial();
			}
		}
		
		// This check is separate from the HD one, so with both true setupMaterial runs twice with
		// the same result.
		if(debug == true)
			setupMaterial();
		
		if(deleteObjectAtEnd == true)
			Destroy(gameObject);
		
		Destroy(this);
	}
	
	public	void setupMaterial()
	{
		// Changing sharedMaterial alters the material asset itself, so every renderer using it
		// changes too.
		renderer.sharedMaterial.shader	= Shader.Find(shaderToChangeTo);	
		
		// Alpha
		float	newAlpha = 1f;	
		Color alphaColor = renderer.sharedMaterial.color;
		alphaColor.a = newAlpha;
		renderer.sharedMaterial.color = alphaColor;
		
		// Red
		Color redColor = renderer.sharedMaterial.color;
		redColor.r = shaderColor;
		renderer.sharedMaterial.color = redColor;
		
		// Green
		Color greenColor = renderer.sharedMaterial.color;
		greenColor.g = shaderColor;
		renderer.sharedMaterial.color = greenColor;
		
		// Blue
		Color blueColor = renderer.sharedMaterial.color;
		// After all four writes the color is (shaderColor, shaderColor, shaderColor, 1); the
		// default 0.5 gives an opaque mid grey.
		blueColor.b = shaderColor;
		renderer.sharedMaterial.color = blueColor;
	}	
}
