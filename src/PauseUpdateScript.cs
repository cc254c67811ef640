using UnityEngine;

//This script is used to widen the hitbox of the pause screen button when a finger tap is close to the button.
//This is in place so that the user doesn't have to tap precisely within the hitbox of the gui button for the pause screen to be activated.
//It also looks for the 'escape' keyboard command and will initiate the pause screen as needed

[System.Serializable]
public class PauseUpdateScript : MonoBehaviour {
	
	private bool wasImmunityEnginePaused = false;							// pause state of ImmunityEngine before the pause screen was opened
	
	public GUITexture pauseGui;												// prefab dependent - the "Pause Button"
	public float buttonVisibility = 0.4f;									// opacity at which the icon becomes interactive
	public float cooldown = 0.0f;											// time the button stays highlighted after a tap
	public float escCooldown = 5;											// the pause screen can't be opened again until this runs out
	public bool menuJustClosed = false;										// set when the pause menu has just been closed
	
	private float rolloverCooldown = 0.25f;
	
	private PauseMenuScript thePauseScript;									// reference to another script on the same gameObject
	private HideCursorScript theHideCursorScript;								// reference to another script on the same gameObject
	private SoundTrack theSoundTrack;											// if defined has a reference to game's SoundTrack Manager
	
	public virtual void Start() {
		thePauseScript = (PauseMenuScript)GetComponent("PauseMenuScript");
		theHideCursorScript = (HideCursorScript)GetComponent("HideCursorScript");
		if (GameObject.Find("SoundTrack Manager") != null) theSoundTrack = (SoundTrack)GameObject.Find("SoundTrack Manager").GetComponent(typeof(SoundTrack));
	}
	
	public virtual void Update() {										// called every game cycle
		
		// restores ImmunityEngine.pauseGame when the menu has been closed
		if (menuJustClosed) {
			// This puts back the pause state saved in StartPauseScreen. The flag is cleared
			// straight after, so the restore runs only once per close.
			ImmunityEngine.pauseGame = wasImmunityEnginePaused;
			menuJustClosed = false;
			print (gameObject.name + " - Pause Menu Just Closed - setting pauseGame to: " + wasImmunityEnginePaused);
		}
		
		// pauseScreen only needs to be initiated if NOT pauseScreenVisible and NOT escCooldown
		if (Input.GetKey("escape") || (Input.GetMouseButtonDown(0) && pauseGui != null && pauseGui.HitTest(Input.mousePosition))) {
			// GetKey stays true while Escape is held, so escCooldown is what stops the pause
			// screen reopening on every frame.
			if (!ImmunityEngine.pauseScreenVisible && !(escCooldown>0)){
				StartPauseScreen();
			}
		}
			
		// if not enabled subtract from cooldown
		if (escCooldown>0 && !thePauseScript.enabled) escCooldown -= 0.1f;
		
		// launches the pause screen when the "Pause Button" is touched
		if (pauseGui != null){					// make sure pauseGUI that launches the Pause Screen is defined
			// The button reacts only once its alpha reaches buttonVisibility (0.4 by default), so
			// a half-faded icon can't be tapped.
			if (pauseGui.color.a >= buttonVisibility && !ImmunityEngine.pauseScreenVisible){
				
				int nbrTouches = Input.touchCount;										// number of touches registered
			
				// Only the first touch is checked, and only after the screen fade-in has been set.
				if (nbrTouches >= 1 && ScreenController.fadeIn)							// if there is at least one touch and fadeIn is set
				{
					Touch oTouch = Input.GetTouch(0);									// get the information about it
					// Checking for the Began phase means a finger held on the button triggers the
					// pause once, not every frame.
					if (Input.GetTouch(0).phase == TouchPhase.Began && pauseGui.HitTest(oTouch.position))	// if HitTest on the GUI launch the Pause Screen
					{
						
						// This starts the lighter tint drawn further down.
						cooldown = rolloverCooldown;							// highlight the button for a short while
						StartPauseScreen();
						
					}
				}
			}
		}
		
		// tints the button lighter while the cooldown runs, otherwise back to the normal tint
		if (pauseGui != null){							// if pauseGui is defined 
			if (pauseGui.color.a > 0 && !ImmunityEngine.pauseScreenVisible){ // if the alpha > 0 and pauseScreen not visible 
				if (cooldown > 0){							// and the cooldown is still in effect
					// The highlight is drawn at 0.8 grey and the normal tint at 0.5. Only the RGB
					// channels are changed, so the alpha used for fading is kept.
					Color highlightColor = pauseGui.color;
					highlightColor.r = 0.8f;
					highlightColor.g = 0.8f;
					highlightColor.b = 0.8f;
					pauseGui.color = highlightColor;
					cooldown -= Time.deltaTime;
				}
				else{
					Color normalColor = pauseGui.color;
					normalColor.r = 0.5f;		
					normalColor.g = 0.5f;
					normalColor.b = 0.5f;
					pauseGui.color = normalColor;
					cooldown = 0;
				}
			}
		}
	}
	
	public virtual void StartPauseScreen() {
		
		// This guard stops a second call from saving the already paused state and later restoring
		// the game as paused.
		if (!thePauseScript.enabled) {
			// This must be read before pauseGame is set to true below, otherwise the saved state
			// would always be true.
			wasImmunityEnginePaused = ImmunityEngine.pauseGame;				// this is a global variable on ImmunityEngine - saves state at this level
			thePauseScript.enabled = true;											// start the PauseScreen
			thePauseScript.wasImmunityEnginePaused = ImmunityEngine.pauseGame;	// set value on PauseMenuScript as well
			thePauseScript.escCooldown = 5;
			if(theSoundTrack != null){												// if the theSoundTrack was found in Start()
				theSoundTrack.idleMusic.volume = 0;									// stop all the music and sounds
				theSoundTrack.battleMusic.volume  = 0;
				theSoundTrack.dialogMusic.volume  = 0;
				theSoundTrack.customMusic.volume  = 0;
			}
			// A timeScale of 0 freezes time-based motion, while Update keeps running on every
			// frame.
			Time.timeScale = 0;													// set the timeScale to 0
			theHideCursorScript.enabled = false;									// and show the Cursor
			ImmunityEngine.pauseGame = true;
			ImmunityEngine.pauseScreenVisible = true;							// this will avoid unwanted interaction
			// This restarts the cooldown, which only counts down again once the pause menu script
			// is disabled.
			escCooldown = 5;
		}
	}
		
}
