/*
 * Keeps the training HUD's control buttons shown or hidden according to four public flags, and can
 * force the HUD on screen. Start locates the UI_Controller on the "The UI" object, and the first
 * Update copies that controller's GUI references into this component's fields once. Every
 * LateUpdate then sets the jump, attack, kunai and special buttons active or inactive from the
 * flags. While forceShowUI is set, ForceShowUI also rewrites the alpha and enabled state of each
 * device layout's HUD elements directly through the controller. The flags are public, and
 * InterfaceToggle_training writes them from its Start.
 */
using UnityEngine;

[System.Serializable]
public class InterfaceHider_training : MonoBehaviour {
	/// <summary>
	/// Set once in Start; SetReferences and ForceShowUI both read through it, so it must be found
	/// before either runs.
	/// </summary>
	private UI_Controller ui; // the UI_Controller in the "The UI" gameobject

	// the GUI images and text used with the UI
	private GUITexture attackButton;
	private GUITexture jumpButton;
	private GUITexture kunaiButton;
	private GUITexture specialButton;
	private GUITexture controls;
	private GUITexture ipadFocusBar;
	private GUITexture ipadHealthBar;
	private GUITexture ipadHudImage;
	private GUITexture ipadJoystickRing;
	private GUIText ipadLivesAndCoins;
	private GUIText ipadLivesAndCoinsShadow;
	private GUITexture retinaFocusBar;
	private GUITexture retinaHealthBar;
	private GUITexture retinaHudImage;
	private GUITexture retinaJoystickRing;
	private GUIText retinaLivesAndCoins;
	private GUIText retinaLivesAndCoinsShadow;
	private GUITexture desktopFocusBar;
	private GUITexture desktopHealthBar;
	private GUITexture desktopHudImage;
	private GUITexture desktopJoystickRing;
	private GUIText desktopLivesAndCoins;
	private GUIText desktopLivesAndCoinsShadow;
	private GUITexture iphoneFocusBar;
	private GUITexture iphoneHealthBar;
	private GUITexture iphoneHudImage;
	private GUIText iphoneLivesAndCoins;
	private GUIText iphoneLivesAndCoinsShadow;
	private GUITexture desktopNinjaStarBG;
	private GUITexture desktopNinjaStar;
	private GUITexture desktopSpecialAttackBG;
	private GUITexture desktopSpecialAttack;
	/// <summary>
	/// Stays false until the first Update, which sets it before calling SetReferences so the copy
	/// happens exactly once.
	/// </summary>
	private bool setReferences;
	
	public bool showJump; // should the 'jump' button be displayed?
	public bool showAttack; // should the 'attack' button be displayed?
	public bool showKunai; // should the 'kunai' button be displayed?
	public bool showSpecial; // should the 'special' button be displayed?
	/// <summary>
	/// This is checked every LateUpdate, so while it is true the forced alpha and enabled state are
	/// reapplied each frame, not just once.
	/// </summary>
	public bool forceShowUI; // should the UI be forced onscreen? This is useful during cutscenes for instance
	
	// set the 'ui' variable to the 'The UI' gameobject script
	public virtual void  Start (){
		// If no active "The UI" object exists, Find returns null and the GetComponent call throws.
		ui = (UI_Controller) GameObject.Find("The UI").GetComponent(typeof(UI_Controller));
	}
	
	// if necessary, set the GUI image & text references in the 'SetReferences()' function
	public virtual void  Update (){
		// Copying here rather than in Start runs after the scene's Start calls, so the result does
		// not depend on whether this Start or UI_Controller's runs first.
		if (!setReferences) {
			setReferences = true;
			SetReferences();
		}
	}
		
	/// <summary>
	/// LateUpdate comes after every Update in the frame, including the one that ran SetReferences,
	/// so the button fields are filled and the visibility written here is what the frame renders
	/// with.
	/// </summary>
	public virtual void  LateUpdate (){
		TriggerControls ();
		
		if (forceShowUI) { ForceShowUI(); }
	}
	
	// set references to the GUI images using the UI_Controller script
	public virtual void  SetReferences (){
		// Only the references are copied, and only once, so if UI_Controller later replaces one of
		// these objects the field keeps the old one.
		attackButton = ui.attackButton;
		jumpButton = ui.jumpButton;
		kunaiButton = ui.kunaiButton;
		specialButton = ui.specialButton;
		controls = ui.controls;
		ipadFocusBar = ui.ipadFocusBar;
		ipadHealthBar = ui.ipadHealthBar;
		ipadHudImage = ui.ipadHudImage;
		ipadJoystickRing = ui.ipadJoystickRing;
		ipadLivesAndCoins = ui.ipadLivesAndCoins;
		ipadLivesAndCoinsShadow = ui.ipadLivesAndCoinsShadow;
		retinaFocusBar = ui.retinaFocusBar;
		retinaHealthBar = ui.retinaHealthBar;
		retinaHudImage = ui.retinaHudImage;
		retinaJoystickRing = ui.retinaJoystickRing;
		retinaLivesAndCoins = ui.retinaLivesAndCoins;
		retinaLivesAndCoinsShadow = ui.retinaLivesAndCoinsShadow;
		desktopFocusBar = ui.desktopFocusBar;
		desktopHealthBar = ui.desktopHealthBar;
		desktopHudImage = ui.desktopHudImage;
		desktopJoystickRing = ui.desktopJoystickRing;
		desktopLivesAndCoins = ui.desktopLivesAndCoins;
		desktopLivesAndCoinsShadow = ui.desktopLivesAndCoinsShadow;
		iphoneFocusBar = ui.iphoneFocusBar;
		iphoneHealthBar = ui.iphoneHealthBar;
		iphoneHudImage = ui.iphoneHudImage;
		iphoneLivesAndCoins = ui.iphoneLivesAndCoins;
		iphoneLivesAndCoinsShadow = ui.iphoneLivesAndCoinsShadow;
		desktopNinjaStarBG = ui.desktopNinjaStarBG;
		desktopNinjaStar = ui.desktopNinjaStar;
		desktopSpecialAttackBG = ui.desktopSpecialAttackBG;
		desktopSpecialAttack = ui.desktopSpecialAttack;
	}
	
	// turn the GUI images on or off based on what's specified under the component
	public virtual void  TriggerControls (){
		// Null buttons are skipped, so a layout without a given button is untouched; because this
		// repeats every frame, a changed flag shows on the next LateUpdate.
		if (jumpButton != null) { jumpButton.gameObject.active = showJump; }
		if (attackButton != null) { attackButton.gameObject.active = showAttack; }
		if (kunaiButton != null) { kunaiButton.gameObject.active = showKunai; }
		if (specialButton != null) { specialButton.gameObject.active = showSpecial; }
	}
	
	// force the UI on screen (for instance during cutscenes)
	public virtual void  ForceShowUI (){
		// Each of the four device blocks is entered only when its HUD image and focus bar exist,
		// and it then also needs the health bar and both texts of that layout.
		if (ui.iphoneHudImage != null && ui.iphoneFocusBar != null) {
			// Color is a struct, so it is copied out, its alpha is changed, and it is assigned
			// back, because assigning .color.a directly would not compile.
			float focusAlpha = 0.5f;
			Color focusColor = ui.iphoneFocusBar.color;
			focusColor.a = focusAlpha;
			ui.iphoneFocusBar.color = focusColor;
			
			float healthAlpha = 0.5f;
			Color healthColor = ui.iphoneHealthBar.color;
			healthColor.a = healthAlpha;
			ui.iphoneHealthBar.color = healthColor;
			
			float hudAlpha = 0.5f;
			Color hudColor = ui.iphoneHudImage.color;
			hudColor.a = hudAlpha;
			ui.iphoneHudImage.color = hudColor;
			
			// The int 1 converts to an alpha of 1.0, so the text becomes fully opaque while the
			// images above sit at half alpha.
			int textAlpha = 1;
			Color textColor = ui.iphoneLivesAndCoins.material.color;
			textColor.a = textAlpha;
			ui.iphoneLivesAndCoins.material.color = textColor;
			
			int shadowAlpha = 1;
			Color shadowColor = ui.iphoneLivesAndCoinsShadow.material.color;
			shadowColor.a = shadowAlpha;
			ui.iphoneLivesAndCoinsShadow.material.color = shadowColor;
			
			// Setting alpha alone does not show an element whose component is disabled, so each of
			// the five is also enabled.
			ui.iphoneFocusBar.enabled = true;
			ui.iphoneHealthBar.enabled = true;
			ui.iphoneHudImage.enabled = true;
			ui.iphoneLivesAndCoins.enabled = true;
			ui.iphoneLivesAndCoinsShadow.enabled = true;
		}
			
			
		// This repeats the iphone steps for the retina layout, with the same 0.5 image alpha and
		// opaque text.
		if (ui.retinaHudImage != null && ui.retinaFocusBar != null) {
			float focusAlpha = 0.5f;
			Color focusColor = ui.retinaFocusBar.color;
			focusColor.a = focusAlpha;
			ui.retinaFocusBar.color = focusColor;
			
			float healthAlpha = 0.5f;
			Color healthColor = ui.retinaHealthBar.color;
			healthColor.a = healthAlpha;
			ui.retinaHealthBar.color = healthColor;
			
			float hudAlpha = 0.5f;
			Color hudColor = ui.retinaHudImage.color;
			hudColor.a = hudAlpha;
			ui.retinaHudImage.color = hudColor;
			
			int textAlpha = 1;
			Color textColor = ui.retinaLivesAndCoins.material.color;
			textColor.a = textAlpha;
			ui.retinaLivesAndCoins.material.color = textColor;
			
			int shadowAlpha = 1;
			Color shadowColor = ui.retinaLivesAndCoinsShadow.material.color;
			shadowColor.a = shadowAlpha;
			ui.retinaLivesAndCoinsShadow.material.color = shadowColor;
			
			ui.retinaFocusBar.enabled = true;
			ui.retinaHealthBar.enabled = true;
			ui.retinaHudImage.enabled = true;
			ui.retinaLivesAndCoins.enabled = true;
			ui.retinaLivesAndCoinsShadow.enabled = true;
		}
			
			
		// This block does the same for the ipad layout.
		if (ui.ipadHudImage != null && ui.ipadFocusBar != null) {
			float focusAlpha = 0.5f;
			Color focusColor = ui.ipadFocusBar.color;
			focusColor.a = focusAlpha;
			ui.ipadFocusBar.color = focusColor;
			
			float healthAlpha = 0.5f;
			Color healthColor = ui.ipadHealthBar.color;
			healthColor.a = healthAlpha;
			ui.ipadHealthBar.color = healthColor;
			
			float hudAlpha = 0.5f;
			Color hudColor = ui.ipadHudImage.color;
			hudColor.a = hudAlpha;
			ui.ipadHudImage.color = hudColor;
			
			int textAlpha = 1;
			Color textColor = ui.ipadLivesAndCoins.material.color;
			textColor.a = textAlpha;
			ui.ipadLivesAndCoins.material.color = textColor;
			
			int shadowAlpha = 1;
			Color shadowColor = ui.ipadLivesAndCoinsShadow.material.color;
			shadowColor.a = shadowAlpha;
			ui.ipadLivesAndCoinsShadow.material.color = shadowColor;
			
			ui.ipadFocusBar.enabled = true;
			ui.ipadHealthBar.enabled = true;
			ui.ipadHudImage.enabled = true;
			ui.ipadLivesAndCoins.enabled = true;
			ui.ipadLivesAndCoinsShadow.enabled = true;
		}
			
			
		// This block does the same for the desktop layout; the desktop ninja star and special
		// attack images are not touched here.
		if (ui.desktopHudImage != null && ui.desktopFocusBar != null) {
			float focusAlpha = 0.5f;
			Color focusColor = ui.desktopFocusBar.color;
			focusColor.a = focusAlpha;
			ui.desktopFocusBar.color = focusColor;
			
			float healthAlpha = 0.5f;
			Color healthColor = ui.desktopHealthBar.color;
			healthColor.a = healthAlpha;
			ui.desktopHealthBar.color = healthColor;
			
			float hudAlpha = 0.5f;
			Color hudColor = ui.desktopHudImage.color;
			hudColor.a = hudAlpha;
			ui.desktopHudImage.color = hudColor;
			
			int textAlpha = 1;
			Color textColor = ui.desktopLivesAndCoins.material.color;
			textColor.a = textAlpha;
			ui.desktopLivesAndCoins.material.color = textColor;
			
			int shadowAlpha = 1;
			Color shadowColor = ui.desktopLivesAndCoinsShadow.material.color;
			shadowColor.a = shadowAlpha;
			ui.desktopLivesAndCoinsShadow.material.color = shadowColor;
			
			ui.desktopFocusBar.enabled = true;
			ui.desktopHealthBar.enabled = true;
			ui.desktopHudImage.enabled = true;
			ui.desktopLivesAndCoins.enabled = true;
			ui.desktopLivesAndCoinsShadow.enabled = true;
		}
	}
}
