/*
 * Hands this object's Android HUD elements to the UI_Controller on the object named "The UI" when
 * the build targets Android and the screen matches xRes by yRes; otherwise the object destroys
 * itself.
 */
using UnityEngine;

[System.Serializable]
public class AndroidUISetup : MonoBehaviour {
	
	// UI Settings
	public	int			xRes;
	public	int			yRes;
		
	public	GUITexture	androidFocusBar;
	public	GUITexture	androidHealthBar;
	public	GUITexture	androidHudImage;
	public	GUITexture	androidJoystickRing;
	public	GUIText		androidLivesAndCoins;
	public	GUIText		androidLivesAndCoinsShadow;
    private UI_Controller uic;
	
	// Passes the GUI Object's Textures to the UI Controller
	public void Start()
	{
		if(GameObject.Find("The UI") != null)
		 	uic = GameObject.Find("The UI").GetComponent("UI_Controller") as UI_Controller;
		
	 	if(ImmunityEngine.buildForAndroid == true)
		{
			// Both dimensions must equal the screen's exactly; for example xRes 800 and yRes 480
			// on an 800x480 screen keep the object, and any other size destroys it.
			if(xRes != Screen.width || yRes != Screen.height)
			{
				Destroy(gameObject);
				// Destroy takes effect after the current frame, so name is still readable for this
				// message.
				print(name + " - Wrong Android Resolution - Destroying ..");
			}
			else
			{				
				uic.androidFocusBar  		= androidFocusBar;
				uic.androidHealthBar    	= androidHealthBar;
				uic.androidHudImage  		= androidHudImage;
				uic.androidJoystickRing  	= androidJoystickRing;				
				uic.androidLivesAndCoins  		= androidLivesAndCoins;
				uic.androidLivesAndCoinsShadow  = androidLivesAndCoinsShadow;
			}
		}
		else
		{
			Destroy(gameObject);
			print(name + " - NON Android Build detected - Destroying ..");			
		}
	}
}
