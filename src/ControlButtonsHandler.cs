/*
 * Lets the player drag a faint touch handle that carries the attack, jump and special buttons with
 * it, keeps the handle inside a lower-right region of the screen, and stores its position in
 * PlayerPrefs. Start captures each button's offset from the handle once. On the first Update the
 * saved handle position is loaded and clamped, and the buttons are placed from those offsets. Each
 * unpaused frame then handles a single-finger drag, saves on release, sets the handle's alpha and
 * counts quick taps on it. A third quick tap applies a preset layout for the exact screen size and
 * holds theControls.tempIgnore true for about half a second.
 */
using UnityEngine;
using System;

[System.Serializable]
[RequireComponent(typeof (GUITexture))]
public class ControlButtonsHandler : MonoBehaviour {
	
	/// <summary>
	/// The GUITexture on this same object, as the RequireComponent attribute demands; its
	/// pixelInset is the reference point that every button offset is measured from.
	/// </summary>
	private GUITexture handler;
	/// <summary>
	/// Looked up by name in Start; the only thing written to it here is its tempIgnore flag, during
	/// the reset window.
	/// </summary>
	private Controls theControls; //Reference to theControls
	
	//Attack Button
	public GUITexture attack; //Custom Attack Button
	
	//Jump Button
	public GUITexture jump; //Custom Jump Button
	
	//Special Button
	public GUITexture special; //Custom Special Button
	
	//Kunai Button
	public GUITexture kunai; //Custom Kunai Button
	
	//Button Offsets
	private Vector2 attackOffset, jumpOffset, specialOffset; //Calaculated offsets
	
	/// <summary>
	/// Count of touches that began on the handle, each within 0.5 s of the one before; Update
	/// clears it when tapCounter runs out and triggers a reset once it passes 2.
	/// </summary>
	private int taps;
	/// <summary>
	/// Seconds left in the tap window; each qualifying touch sets it back to 0.5, and Update
	/// subtracts Time.deltaTime every unpaused frame.
	/// </summary>
	private float tapCounter;
	
	/// <summary>
	/// True from a touch that began on the handle until that touch ends or the finger count stops
	/// being 1; it gates movement, saving and the handle's alpha.
	/// </summary>
	private bool dragging;
	/// <summary>
	/// Handle corner minus touch position at grab time, so the handle keeps the same spot under the
	/// finger: grabbing a handle at x 674 with a touch at x 700 gives -26, and moving the finger to
	/// 710 puts the handle at 684.
	/// </summary>
	private Vector2 dragOffset;
	
	/// <summary>
	/// resetFlag marks a reset window in progress and resetWait holds its remaining seconds;
	/// theControls.tempIgnore stays true while both are active.
	/// </summary>
	private bool resetFlag; //Reset
	private float resetWait; //Reset
	
	/// <summary>
	/// Set on the first Update so the saved handle position is loaded only once per component.
	/// </summary>
	private bool updateCustomPositionAtStart;
	
	/// <summary>
	/// Has to run before Update and updateButtonPositions, since it fills in handler and the three
	/// offsets they rely on.
	/// </summary>
	public virtual void Start () {
		if(this.GetComponent(typeof(GUITexture))){ //If is GUITexture
			handler = (GUITexture)this.GetComponent(typeof(GUITexture)); //Get the component
		}
		// GameObject.Find matches by name, and its result is dereferenced straight away, so a
		// GameObject named "Controls" with a Controls component has to exist when this runs.
		theControls = (Controls)GameObject.Find("Controls").GetComponent(typeof(Controls)); //Get the controls
		
		// kunai is not part of this check, so only the handle and the three movable buttons are
		// mandatory; the return keeps the offset code below from touching a missing reference.
		if(!attack || !jump || !special || !handler){ //If any neccessary components aren't in the inspector...
			Destroy(this.gameObject); //Destroy
			return;
		}
		
		// Offsets are stored as handle minus button and are captured only here, from the layout
		// set in the inspector; updateButtonPositions subtracts them back. Example: a handle x of
		// 674 and an attack x of 494 give an offset of 180, so moving the handle to 700 puts
		// attack at 520.
		attackOffset.x = handler.pixelInset.x - attack.pixelInset.x;
		attackOffset.y = handler.pixelInset.y - attack.pixelInset.y;
		jumpOffset.x = handler.pixelInset.x - jump.pixelInset.x;
		jumpOffset.y = handler.pixelInset.y - jump.pixelInset.y;
		specialOffset.x = handler.pixelInset.x - special.pixelInset.x;
		specialOffset.y = handler.pixelInset.y - special.pixelInset.y;
	}
	
	/// <summary>
	/// Each frame runs, in order: the one-time load, single-touch handling, the handle's alpha, the
	/// tap timer, the reset trigger and the reset countdown.
	/// </summary>
	public virtual void Update () {
		if(!updateCustomPositionAtStart){ //This is because for some reason the screen size when startup is different than when entering the stage
			updateCustomPositionAtStart = true;
			// This sits before the pause check, so the load happens on the first frame even while
			// the game is paused.
			LoadCustomHandlerPosition();
		}
		// While paused, none of the timers below advance, so an active reset window keeps
		// tempIgnore true until play resumes.
		if(!ImmunityEngine.pauseGame){
			// Only a single finger is tracked. A second finger drops the drag through the else
			// branch, and no save follows, because saving needs dragging to still be true on the
			// Ended phase.
			if(Input.touchCount == 1){ //If there is one finger on the screen
				if(Input.GetTouch(0).phase == TouchPhase.Began){ //If it's just been placed...
					// HitTest checks the screen point against this GUITexture, so only touches
					// that start on the handle begin a drag or count as a tap.
					if(handler.HitTest(Input.GetTouch(0).position)){ //If it hits something
						dragging = true;
						dragOffset.x = handler.pixelInset.x - Input.GetTouch(0).position.x;
						dragOffset.y = handler.pixelInset.y - Input.GetTouch(0).position.y;
						// Each hit restarts the 0.5 s window, so the taps need only be 0.5 s apart
						// from each other, not all inside one 0.5 s span.
						taps += 1;
						tapCounter = 0.5f;
					}
				}
				if(Input.GetTouch(0).phase == TouchPhase.Moved && dragging){ //If it has been moving and is dragging
					//Move handler and offset the buttons
					Rect updateRect = handler.pixelInset;
					updateRect.x = Input.GetTouch(0).position.x + dragOffset.x;
					handler.pixelInset = updateRect;
					updateRect = handler.pixelInset;
					updateRect.y = Input.GetTouch(0).position.y + dragOffset.y;
					handler.pixelInset = updateRect;
					//Lock to screen or touch-movement buttons
					if(handler.pixelInset.x > Screen.width - handler.pixelInset.width){
						updateRect = handler.pixelInset;
						updateRect.x = Screen.width - handler.pixelInset.width;
						handler.pixelInset = updateRect;
					}
					// Screens up to 960 wide keep the handle in the right quarter. Screen.width is
					// an int, so the division truncates before the multiply: 800/8*6 = 600, and
					// 854/8*6 = 106*6 = 636. Wider screens use the right third instead: 1280/3*2+1
					// = 426*2+1 = 853.
					if(Screen.width <= 960){
						if(handler.pixelInset.x < Screen.width/8*6){
							updateRect = handler.pixelInset;
							updateRect.x = Screen.width/8*6;
							handler.pixelInset = updateRect;
						}
					}
					else if(handler.pixelInset.x < Screen.width/3*2+1){
						updateRect = handler.pixelInset;
						updateRect.x = Screen.width/3*2+1;
						handler.pixelInset = updateRect;
					}
					// Bottom limit: the handle's y never goes below 0.
					if(handler.pixelInset.y < 0){
						updateRect = handler.pixelInset;
						updateRect.y = 0;
						handler.pixelInset = updateRect;
					}
					// The top limit on y is an eighth of the height on narrow screens and a
					// quarter on wide ones, minus 1, with the same integer truncation: 480/8-1 =
					// 59, and 720/4-1 = 179.
					if(Screen.width <= 960){
						if(handler.pixelInset.y > Screen.height/8-1){
							updateRect = handler.pixelInset;
							updateRect.y = Screen.height/8-1;
							handler.pixelInset = updateRect;
						}
					}
					else if(handler.pixelInset.y > Screen.height/4-1){
						updateRect = handler.pixelInset;
						updateRect.y = Screen.height/4-1;
						handler.pixelInset = updateRect;
					}
					// The buttons follow only after the clamps, so they keep their offsets from
					// the clamped handle rather than from the raw finger position.
					updateButtonPositions();
				}
				// The position is saved only when a drag ends normally. The stored values are the
				// handle corner truncated to int by the casts, and they are what
				// LoadCustomHandlerPosition reads back.
				if(Input.GetTouch(0).phase == TouchPhase.Ended && dragging){
					dragging = false;
					//Save new custom handler position
					print("ControlButtonsHandler: Saving Custom Handler Position");
					// Whether or not the key already existed, it ends up holding the current x.
					if(PlayerPrefs.HasKey("UI_BUTTON_HANDLE_X")){
						PlayerPrefs.DeleteKey("UI_BUTTON_HANDLE_X");
						PlayerPrefs.SetInt("UI_BUTTON_HANDLE_X", (int)handler.pixelInset.x);
					}
					else {
						PlayerPrefs.SetInt("UI_BUTTON_HANDLE_X", (int)handler.pixelInset.x);
					}
					if(PlayerPrefs.HasKey("UI_BUTTON_HANDLE_Y")){
						PlayerPrefs.DeleteKey("UI_BUTTON_HANDLE_Y");
						PlayerPrefs.SetInt("UI_BUTTON_HANDLE_Y", (int)handler.pixelInset.y);
					}
					else {
						PlayerPrefs.SetInt("UI_BUTTON_HANDLE_Y", (int)handler.pixelInset.y);
					}
				}
			}
			else {
				// This covers both no touch and several touches, so lifting the finger or adding
				// another one stops dragging.
				dragging = false;
			}
			// Alpha is 0.5 while dragging and 0.1 otherwise; only the alpha channel is changed,
			// and the colour set in the inspector stays.
			if(dragging){
				Color handlerColor = handler.color;
				handlerColor.a = 0.5f;
				handler.color = handlerColor;
			}
			else {
				Color handlerColor = handler.color;
				handlerColor.a = 0.1f;
				handler.color = handlerColor;
			}
			// When the window runs out the count is cleared, and tapCounter is pinned to 0 so a
			// negative remainder does not carry over into the next window.
			if(tapCounter > 0){
				tapCounter -= Time.deltaTime;
			}
			else {
				taps = 0;
				tapCounter = 0;
			}
			//Reset To Preset Button Locations
			if(taps > 2){
				taps = 0;
				ResetLocations(); //Move the buttons themselves
				resetWait = 0.5f;
				resetFlag = true;
				theControls.tempIgnore = true;
			}
			// The wait counts down only while resetFlag is set. Once it has reached 0 or less, the
			// flag and tempIgnore are cleared together on the following frame.
			if(resetWait > 0 && resetFlag){
				resetWait -= Time.deltaTime;
			}
			else if(resetWait <= 0 && resetFlag){
				resetFlag = false;
				theControls.tempIgnore = false;
			}
		}
		else {
			// Only the alpha changes here; position, drag state and the timers are left as they
			// were.
			Color handlerColor = handler.color;
			handlerColor.a = 0; //Make handler vanish during pausing
			handler.color = handlerColor;
		}
	}
	
	/// <summary>
	/// Places the three buttons at the handle minus their stored offsets, changing only x and y.
	/// Each button's width and height stay as they are, and kunai is not moved here.
	/// </summary>
	public virtual void updateButtonPositions (){
		Rect updateRect = attack.pixelInset;
		updateRect.x = handler.pixelInset.x - attackOffset.x;
		attack.pixelInset = updateRect;
		updateRect = attack.pixelInset;
		updateRect.y = handler.pixelInset.y - attackOffset.y;
		attack.pixelInset = updateRect;
		updateRect = special.pixelInset;
		updateRect.x = handler.pixelInset.x - specialOffset.x;
		special.pixelInset = updateRect;
		updateRect = special.pixelInset;
		updateRect.y = handler.pixelInset.y - specialOffset.y;
		special.pixelInset = updateRect;
		updateRect = jump.pixelInset;
		updateRect.x = handler.pixelInset.x - jumpOffset.x;
		jump.pixelInset = updateRect;
		updateRect = jump.pixelInset;
		updateRect.y = handler.pixelInset.y - jumpOffset.y;
		jump.pixelInset = updateRect;
	}
	
	/// <summary>
	/// Picks a preset by exact width and height match. Each block sets the position and size of
	/// attack, special, jump, kunai and the handle, and a screen size with no block leaves all of
	/// them as they were. The handle position is saved afterwards in every case.
	/// </summary>
	public virtual void ResetLocations () { //Reset Button Locations To Preset
		//To re-make buttons in convenient locations not covering the center of the screen
		Rect updateRect;
		// Sizes follow the height: 100 px squares at height 480, 110 from 540 to 600, and 128 from
		// 672 to 800. Buttons are placed directly rather than through updateButtonPositions, and
		// the offsets captured in Start are left unchanged.
		if(Screen.width == 800 && Screen.height == 480){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 480+14;
			updateRect.y = 24;
			updateRect.width = 100;
			updateRect.height = 100;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 580;
			updateRect.y = 100+5; //Offset
			updateRect.width = 100;
			updateRect.height = 100;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 800-90-26;
			updateRect.y = 100+66+4; //Offsets
			updateRect.width = 100;
			updateRect.height = 100;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			// In every preset kunai is moved far outside the screen and given zero size, so it
			// takes up no visible area.
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			// The preset handle lies inside the drag bounds: at 800x480, x 674 is between 600 and
			// 700, and y 24 is under the top limit of 59.
			updateRect.x = 674;
			updateRect.y = 24;
			updateRect.width = 100;
			updateRect.height = 100;
			handler.pixelInset = updateRect;
			
		}
		// For 854x480 the integer limits let x range from 636 to 754, and the preset 732 fits.
		if(Screen.width == 854 && Screen.height == 480){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 552;
			updateRect.y = 24;
			updateRect.width = 100;
			updateRect.height = 100;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 626+12; //Scoot
			updateRect.y = 100+5; //Offset
			updateRect.width = 100;
			updateRect.height = 100;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 742;
			updateRect.y = 100+66+4; //Offsets
			updateRect.width = 100;
			updateRect.height = 100;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 732;
			updateRect.y = 24;
			updateRect.width = 100;
			updateRect.height = 100;
			handler.pixelInset = updateRect;
		}
		// A width of 960 still takes the narrow-screen rules: x from 720 (960/8*6) to 850 and y up
		// to 66, so the handle at 819, 37 fits.
		if(Screen.width == 960 && Screen.height == 540){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 630;
			updateRect.y = 37;
			updateRect.width = 110;
			updateRect.height = 110;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 720;
			updateRect.y = 118;
			updateRect.width = 110;
			updateRect.height = 110;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 829;
			updateRect.y = 184;
			updateRect.width = 110;
			updateRect.height = 110;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 819;
			updateRect.y = 37;
			updateRect.width = 110;
			updateRect.height = 110;
			handler.pixelInset = updateRect;
		}
		// From here on the wide-screen rules apply; at 1024 wide the handle's x minimum is 341*2+1
		// = 683.
		if(Screen.width == 1024 && Screen.height == 552){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 696;
			updateRect.y = 29;
			updateRect.width = 110;
			updateRect.height = 110;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 786;
			updateRect.y = 100+10;
			updateRect.width = 110;
			updateRect.height = 110;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 895;
			updateRect.y = 176;
			updateRect.width = 110;
			updateRect.height = 110;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 885;
			updateRect.y = 29;
			updateRect.width = 110;
			updateRect.height = 110;
			handler.pixelInset = updateRect;
		}
		// This block and the 1024x600 block use identical values.
		if(Screen.width == 1024 && Screen.height == 580){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 689;
			updateRect.y = 27;
			updateRect.width = 110;
			updateRect.height = 110;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 779;
			updateRect.y = 100+8;
			updateRect.width = 110;
			updateRect.height = 110;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 888;
			updateRect.y = 174;
			updateRect.width = 110;
			updateRect.height = 110;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 878;
			updateRect.y = 27;
			updateRect.width = 110;
			updateRect.height = 110;
			handler.pixelInset = updateRect;
		}
		if(Screen.width == 1024 && Screen.height == 600){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 689;
			updateRect.y = 27;
			updateRect.width = 110;
			updateRect.height = 110;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 779;
			updateRect.y = 100+8;
			updateRect.width = 110;
			updateRect.height = 110;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 888;
			updateRect.y = 174;
			updateRect.width = 110;
			updateRect.height = 110;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 878;
			updateRect.y = 27;
			updateRect.width = 110;
			updateRect.height = 110;
			handler.pixelInset = updateRect;
		}
		// At 1196 wide, x may range from 797 to 1068 for a 128 px handle, and 1018 fits.
		if(Screen.width == 1196 && Screen.height == 720){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 806;
			updateRect.y = 46;
			updateRect.width = 128;
			updateRect.height = 128;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 896;
			updateRect.y = 128+24+10; //Offset
			updateRect.width = 128;
			updateRect.height = 128;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 1020;
			updateRect.y = 246;
			updateRect.width = 128;
			updateRect.height = 128;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 1018;
			updateRect.y = 46;
			updateRect.width = 128;
			updateRect.height = 128;
			handler.pixelInset = updateRect;
		}
		if(Screen.width == 1280 && Screen.height == 672){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 896;
			updateRect.y = 40;
			updateRect.width = 128;
			updateRect.height = 128;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 986;
			updateRect.y = 128+24+4;
			updateRect.width = 128;
			updateRect.height = 128;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 1110;
			updateRect.y = 240;
			updateRect.width = 128;
			updateRect.height = 128;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 1108;
			updateRect.y = 40;
			updateRect.width = 128;
			updateRect.height = 128;
			handler.pixelInset = updateRect;
		}
		// 1280x720 and 1280x800 share the same values.
		if(Screen.width == 1280 && Screen.height == 720){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 898;
			updateRect.y = 34;
			updateRect.width = 128;
			updateRect.height = 128;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 988;
			updateRect.y = 148;
			updateRect.width = 128;
			updateRect.height = 128;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 1112;
			updateRect.y = 234;
			updateRect.width = 128;
			updateRect.height = 128;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 1110;
			updateRect.y = 34;
			updateRect.width = 128;
			updateRect.height = 128;
			handler.pixelInset = updateRect;
		}
		if(Screen.width == 1280 && Screen.height == 752){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 904;
			updateRect.y = 31;
			updateRect.width = 128;
			updateRect.height = 128;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 994;
			updateRect.y = 145;
			updateRect.width = 128;
			updateRect.height = 128;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 1118;
			updateRect.y = 231;
			updateRect.width = 128;
			updateRect.height = 128;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 1116;
			updateRect.y = 31;
			updateRect.width = 128;
			updateRect.height = 128;
			handler.pixelInset = updateRect;
		}
		if(Screen.width == 1280 && Screen.height == 800){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 898;
			updateRect.y = 34;
			updateRect.width = 128;
			updateRect.height = 128;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 988;
			updateRect.y = 148;
			updateRect.width = 128;
			updateRect.height = 128;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 1112;
			updateRect.y = 234;
			updateRect.width = 128;
			updateRect.height = 128;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 1110;
			updateRect.y = 34;
			updateRect.width = 128;
			updateRect.height = 128;
			handler.pixelInset = updateRect;
		}
		// Runs after the preset blocks whichever one matched, so even an unmatched screen size
		// stores the current handle position.
		if(PlayerPrefs.HasKey("UI_BUTTON_HANDLE_X")){
			PlayerPrefs.DeleteKey("UI_BUTTON_HANDLE_X");
			PlayerPrefs.SetInt("UI_BUTTON_HANDLE_X", (int)handler.pixelInset.x);
		}
		else {
			PlayerPrefs.SetInt("UI_BUTTON_HANDLE_X", (int)handler.pixelInset.x);
		}
		if(PlayerPrefs.HasKey("UI_BUTTON_HANDLE_Y")){
			PlayerPrefs.DeleteKey("UI_BUTTON_HANDLE_Y");
			PlayerPrefs.SetInt("UI_BUTTON_HANDLE_Y", (int)handler.pixelInset.y);
		}
		else {
			PlayerPrefs.SetInt("UI_BUTTON_HANDLE_Y", (int)handler.pixelInset.y);
		}
	}
	
	/// <summary>
	/// Reads the saved x and y, each only if its key exists, then applies the same clamps as a drag
	/// and moves the buttons after the handle. The clamps use the current Screen size, so a
	/// position saved at another resolution is pulled back into range.
	/// </summary>
	public virtual void LoadCustomHandlerPosition() { //Load Custom Handler Position from Save
		Rect updateRect;
		if(PlayerPrefs.HasKey("UI_BUTTON_HANDLE_X")){
			// PlayerPrefs holds whole ints here, which matches the truncating casts used when the
			// position is saved.
			int newX = PlayerPrefs.GetInt("UI_BUTTON_HANDLE_X");
			updateRect = handler.pixelInset;
			updateRect.x = newX;
			handler.pixelInset = updateRect;
		}
		if(PlayerPrefs.HasKey("UI_BUTTON_HANDLE_Y")){
			int newY = PlayerPrefs.GetInt("UI_BUTTON_HANDLE_Y");
			updateRect = handler.pixelInset;
			updateRect.y = newY;
			handler.pixelInset = updateRect;
		}
		// Same clamp order and integer limits as the drag code in Update; both copies have to
		// change together for loading and dragging to keep the same bounds.
		if(handler.pixelInset.x > Screen.width - handler.pixelInset.width){ //Lock To Screen
			updateRect = handler.pixelInset;
			updateRect.x = Screen.width - handler.pixelInset.width;
			handler.pixelInset = updateRect;
		}
		if(Screen.width <= 960){
			if(handler.pixelInset.x < Screen.width/8*6){
				updateRect = handler.pixelInset;
				updateRect.x = Screen.width/8*6;
				handler.pixelInset = updateRect;
			}
		}
		else if(handler.pixelInset.x < Screen.width/3*2+1){
			updateRect = handler.pixelInset;
			updateRect.x = Screen.width/3*2+1;
			handler.pixelInset = updateRect;
		}
		if(handler.pixelInset.y < 0){
			updateRect = handler.pixelInset;
			updateRect.y = 0;
			handler.pixelInset = updateRect;
		}
		if(Screen.width <= 960){
			if(handler.pixelInset.y > Screen.height/8-1){
				updateRect = handler.pixelInset;
				updateRect.y = Screen.height/8-1;
				handler.pixelInset = updateRect;
			}
		}
		else if(handler.pixelInset.y > Screen.height/4-1){
			updateRect = handler.pixelInset;
			updateRect.y = Screen.height/4-1;
			handler.pixelInset = updateRect;
		}
		// The buttons are placed from the offsets captured in Start, so this has to run after
		// Start has filled them in.
		updateButtonPositions();
	}
	
	/// <summary>
	/// Applies the same preset table as ResetLocations but writes nothing to PlayerPrefs, so the
	/// saved handle position stays as it was.
	/// </summary>
	public virtual void ResetLocationsWithoutSave () { //Reset Button Locations To Preset
		Rect updateRect;
		// Each block mirrors the block for the same screen size in ResetLocations; a change to one
		// table has to be repeated in the other for the two to agree.
		if(Screen.width == 800 && Screen.height == 480){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 480+14;
			updateRect.y = 24;
			updateRect.width = 100;
			updateRect.height = 100;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 580;
			updateRect.y = 100+5; //Offset
			updateRect.width = 100;
			updateRect.height = 100;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 800-90-26;
			updateRect.y = 100+66+4; //Offsets
			updateRect.width = 100;
			updateRect.height = 100;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			// As in the saving version, kunai goes off screen with zero size.
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 674;
			updateRect.y = 24;
			updateRect.width = 100;
			updateRect.height = 100;
			handler.pixelInset = updateRect;
			
		}
		if(Screen.width == 854 && Screen.height == 480){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 552;
			updateRect.y = 24;
			updateRect.width = 100;
			updateRect.height = 100;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 626+12; //Scoot
			updateRect.y = 100+5; //Offset
			updateRect.width = 100;
			updateRect.height = 100;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 742;
			updateRect.y = 100+66+4; //Offsets
			updateRect.width = 100;
			updateRect.height = 100;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 732;
			updateRect.y = 24;
			updateRect.width = 100;
			updateRect.height = 100;
			handler.pixelInset = updateRect;
		}
		if(Screen.width == 960 && Screen.height == 540){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 630;
			updateRect.y = 37;
			updateRect.width = 110;
			updateRect.height = 110;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 720;
			updateRect.y = 118;
			updateRect.width = 110;
			updateRect.height = 110;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 829;
			updateRect.y = 184;
			updateRect.width = 110;
			updateRect.height = 110;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 819;
			updateRect.y = 37;
			updateRect.width = 110;
			updateRect.height = 110;
			handler.pixelInset = updateRect;
		}
		if(Screen.width == 1024 && Screen.height == 552){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 696;
			updateRect.y = 29;
			updateRect.width = 110;
			updateRect.height = 110;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 786;
			updateRect.y = 100+10;
			updateRect.width = 110;
			updateRect.height = 110;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 895;
			updateRect.y = 176;
			updateRect.width = 110;
			updateRect.height = 110;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 885;
			updateRect.y = 29;
			updateRect.width = 110;
			updateRect.height = 110;
			handler.pixelInset = updateRect;
		}
		if(Screen.width == 1024 && Screen.height == 580){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 689;
			updateRect.y = 27;
			updateRect.width = 110;
			updateRect.height = 110;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 779;
			updateRect.y = 100+8;
			updateRect.width = 110;
			updateRect.height = 110;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 888;
			updateRect.y = 174;
			updateRect.width = 110;
			updateRect.height = 110;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 878;
			updateRect.y = 27;
			updateRect.width = 110;
			updateRect.height = 110;
			handler.pixelInset = updateRect;
		}
		if(Screen.width == 1024 && Screen.height == 600){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 689;
			updateRect.y = 27;
			updateRect.width = 110;
			updateRect.height = 110;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 779;
			updateRect.y = 100+8;
			updateRect.width = 110;
			updateRect.height = 110;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 888;
			updateRect.y = 174;
			updateRect.width = 110;
			updateRect.height = 110;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 878;
			updateRect.y = 27;
			updateRect.width = 110;
			updateRect.height = 110;
			handler.pixelInset = updateRect;
		}
		if(Screen.width == 1196 && Screen.height == 720){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 806;
			updateRect.y = 46;
			updateRect.width = 128;
			updateRect.height = 128;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 896;
			updateRect.y = 128+24+10; //Offset
			updateRect.width = 128;
			updateRect.height = 128;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 1020;
			updateRect.y = 246;
			updateRect.width = 128;
			updateRect.height = 128;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 1018;
			updateRect.y = 46;
			updateRect.width = 128;
			updateRect.height = 128;
			handler.pixelInset = updateRect;
		}
		if(Screen.width == 1280 && Screen.height == 672){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 896;
			updateRect.y = 40;
			updateRect.width = 128;
			updateRect.height = 128;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 986;
			updateRect.y = 128+24+4;
			updateRect.width = 128;
			updateRect.height = 128;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 1110;
			updateRect.y = 240;
			updateRect.width = 128;
			updateRect.height = 128;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 1108;
			updateRect.y = 40;
			updateRect.width = 128;
			updateRect.height = 128;
			handler.pixelInset = updateRect;
		}
		if(Screen.width == 1280 && Screen.height == 720){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 898;
			updateRect.y = 34;
			updateRect.width = 128;
			updateRect.height = 128;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 988;
			updateRect.y = 148;
			updateRect.width = 128;
			updateRect.height = 128;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 1112;
			updateRect.y = 234;
			updateRect.width = 128;
			updateRect.height = 128;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 1110;
			updateRect.y = 34;
			updateRect.width = 128;
			updateRect.height = 128;
			handler.pixelInset = updateRect;
		}
		if(Screen.width == 1280 && Screen.height == 752){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 904;
			updateRect.y = 31;
			updateRect.width = 128;
			updateRect.height = 128;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 994;
			updateRect.y = 145;
			updateRect.width = 128;
			updateRect.height = 128;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 1118;
			updateRect.y = 231;
			updateRect.width = 128;
			updateRect.height = 128;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 1116;
			updateRect.y = 31;
			updateRect.width = 128;
			updateRect.height = 128;
			handler.pixelInset = updateRect;
		}
		// Last preset; a screen size not listed falls through with nothing changed.
		if(Screen.width == 1280 && Screen.height == 800){
			//Attack
			updateRect = attack.pixelInset;
			updateRect.x = 898;
			updateRect.y = 34;
			updateRect.width = 128;
			updateRect.height = 128;
			attack.pixelInset = updateRect;
			//Special
			updateRect = special.pixelInset;
			updateRect.x = 988;
			updateRect.y = 148;
			updateRect.width = 128;
			updateRect.height = 128;
			special.pixelInset = updateRect;
			//Jump
			updateRect = jump.pixelInset;
			updateRect.x = 1112;
			updateRect.y = 234;
			updateRect.width = 128;
			updateRect.height = 128;
			jump.pixelInset = updateRect;
			//Kunai
			updateRect = kunai.pixelInset;
			updateRect.x = -90000;
			updateRect.y = -90000;
			updateRect.width = 0;
			updateRect.height = 0;
			kunai.pixelInset = updateRect;
			//Handler
			updateRect = handler.pixelInset;
			updateRect.x = 1110;
			updateRect.y = 34;
			updateRect.width = 128;
			updateRect.height = 128;
			handler.pixelInset = updateRect;
		}
	}
}
