using UnityEngine;

[System.Serializable]
public class dguiLocationChildObjects{
	
	public GUITexture theGUITexture;
	public GUIText theGUIText;
	public int offsetX;
	public int offsetY;
	
}

[System.Serializable]
public class dguiOverride{
	
	public bool overideForDesktops;
	public bool overideForHD;
	public bool overideALL;
	public bool overrideForHdIOS;
	public dguiLocations overideLocation;
	public int overideSpaceX;
	public int overideSpaceY;
	
}


/*
DESCRIPTION:
ADVANCED GUI CLASS ALLOWS QUICK AND EASY LOCATIONING OF GUI TEXTURES AND GUI TEXT - TOP LEFT TIL BOTTOM RIGHT - THIS IS USERFULL FOR BUILDING GAME HUDS

USAGE: place onto a gui texture to position its location on the screen
*/

[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class desktopGuiPositioning : MonoBehaviour {
	
	private bool isActive;
	private GUITexture gui;
	private int guiSizeX;
	private int guiSizeY;
	public dguiLocations location;
	public dguiOverride overide;
	public bool desktopBuildsOnly = true;
	public int spaceX;
	public int spaceY;
	
	public dguiLocationChildObjects[] childObjects;
	
	
	private bool launched;
	
	
	
	public virtual void Start () {
		
		gui = GetComponent<GUITexture>();
		
	}
	
	
	//UPDATE
	public virtual void Update () {
		
		// Layout runs once, on the first frame after Start, so later changes to screen size are
		// not tracked.
		if(!launched){ 
			launched = true;
			Setup();
		}
		
	}
	
	
	public virtual void Setup(){
		
		//Set the original size of the texture GUI
		guiSizeX = (int)gui.pixelInset.width;
		guiSizeY = (int)gui.pixelInset.height;
		
		//Reset transf. / Store the original z coord
		var originalDepth = transform.localPosition.z;
		// The child offsets do not depend on this move; only the z depth is restored below, while
		// x and y stay at zero.
		transform.position = Vector3.zero;
		transform.localScale = Vector3.zero;
		
		//Get offsets for the children GUI's
		for(var i = 0; i < childObjects.Length; i++){
			if(childObjects[i].theGUITexture != null){
				// Offset is the child's position relative to this texture's original inset, e.g.
				// parent x 100 and child x 130 give offsetX 30.
				childObjects[i].offsetX = (int)((gui.pixelInset.x - childObjects[i].theGUITexture.pixelInset.x) * -1);
				childObjects[i].offsetY = (int)((gui.pixelInset.y - childObjects[i].theGUITexture.pixelInset.y) * -1);
			}
			if(childObjects[i].theGUIText != null){
				// When a slot has both a texture and a text, the text's offset overwrites the
				// texture's.
				childObjects[i].offsetX = (int)((gui.pixelInset.x - childObjects[i].theGUIText.pixelOffset.x) * -1);
				childObjects[i].offsetY = (int)((gui.pixelInset.y - childObjects[i].theGUIText.pixelOffset.y) * -1);
			}
		}
		
		
		//Put back in its correct place and with the correct scale
		Vector3 localPos = transform.localPosition;
		localPos.z = originalDepth;
		transform.localPosition = localPos;
		
		
		//Desktop checks
		if(desktopBuildsOnly && ImmunityEngine.buildForDesktops || !desktopBuildsOnly){ isActive = true; }
		
		
		// Each device check requires its override flag to be set. The Android case reads the HD flag.
		if(overide.overideALL || (ImmunityEngine.buildForDesktops && overide.overideForDesktops) || (ImmunityEngine.buildForHD && overide.overideForHD) || (ImmunityEngine.buildForAndroid && overide.overideForHD) || (ImmunityEngine.buildForHD && overide.overrideForHdIOS && Application.platform == RuntimePlatform.IPhonePlayer)){
			// The override is applied even when isActive is false, but nothing is placed in that
			// case.
			location = overide.overideLocation;
			spaceX = overide.overideSpaceX;
			spaceY = overide.overideSpaceY;
		}
		
		
		
		if(isActive){
			
			//Setup the base GUI for X
			Rect baseInset = gui.pixelInset;
			// Zeroing the inset first means Placement computes an absolute screen position instead
			// of adding onto the old one.
			baseInset.x = 0;
			baseInset.y = 0;
			gui.pixelInset = baseInset;
			
			
			//Initial Placement
			Placement();
			
		
		}
		
		//Reset the positioning for the children GUI's
		for(var j = 0; j < childObjects.Length; j++){
			// Children follow the parent's final inset, keeping their original relative offset
			// whether or not the parent moved.
			if(childObjects[j].theGUITexture != null){
				Rect childInset = childObjects[j].theGUITexture.pixelInset;
				childInset.x = gui.pixelInset.x + childObjects[j].offsetX;
				childInset.y = gui.pixelInset.y + childObjects[j].offsetY;
				childObjects[j].theGUITexture.pixelInset = childInset;
			}
			if(childObjects[j].theGUIText != null){
				Vector2 childOffset = childObjects[j].theGUIText.pixelOffset;
				childOffset.x = gui.pixelInset.x + childObjects[j].offsetX;
				childOffset.y = gui.pixelInset.y + childObjects[j].offsetY;
				childObjects[j].theGUIText.pixelOffset = childOffset;
			}
		}
		
	}
	
	
	//GUI Placement - Use for re-located GUI elements
	public virtual void Placement(){
		
		Rect inset = gui.pixelInset;
		
		if(location == dguiLocations.Top_Left){
			inset.x = inset.x + 0 + spaceX;
			// Inset y counts up from the bottom, so top placement is screen height minus texture
			// height, and spaceY moves it downward.
			inset.y = inset.y + (Screen.height - guiSizeY) - spaceY;
		}
		//-----------------------------------------------------------------
		else if(location == dguiLocations.Top){
			// Integer division: width 1024 and texture 100 give x 462 before spacing.
			inset.x = inset.x + (Screen.width / 2 - guiSizeX / 2) + spaceX;
			inset.y = inset.y + (Screen.height - guiSizeY) - spaceY;
		}
		//-----------------------------------------------------------------
		else if(location == dguiLocations.Top_Right){
			inset.x = inset.x + (Screen.width - guiSizeX) - spaceX;
			inset.y = inset.y + (Screen.height - guiSizeY) - spaceY;
		}
		//-----------------------------------------------------------------
		else if(location == dguiLocations.Left){
			inset.x = inset.x + 0 + spaceX;
			inset.y = inset.y + (Screen.height / 2 - guiSizeY / 2) + spaceY;
		}
		//-----------------------------------------------------------------
		else if(location == dguiLocations.Middle){
			inset.x = inset.x + (Screen.width / 2 - guiSizeX / 2) + spaceX;
			// The middle and bottom rows add spaceY (upward), while the top rows subtract it.
			inset.y = inset.y + (Screen.height / 2 - guiSizeY / 2) + spaceY;
		}
		//-----------------------------------------------------------------
		else if(location == dguiLocations.Right){
			inset.x = inset.x + (Screen.width - guiSizeX) - spaceX;
			inset.y = inset.y + (Screen.height / 2 - guiSizeY / 2) + spaceY;
		}
		//-----------------------------------------------------------------
		else if(location == dguiLocations.Bottom_Left){
			inset.x = inset.x + spaceX;
			inset.y = inset.y + spaceY;
		}
		//-----------------------------------------------------------------
		else if(location == dguiLocations.Bottom){
			inset.x = inset.x + (Screen.width / 2 - guiSizeX / 2) + spaceX;
			inset.y = inset.y + spaceY;
		}
		//-----------------------------------------------------------------
		else if(location == dguiLocations.Bottom_Right){
			inset.x = inset.x + (Screen.width - guiSizeX) - spaceX;
			inset.y = inset.y + spaceY;
		}
		
		gui.pixelInset = inset;
	}
	
}
