/*
 * Makes one 3D episode tile in a scrolling list selectable by touch. Start finds the scene's next
 * and back buttons and the episode list by name, and decides locking from PlayerPrefs keys. While
 * the game is not paused and screen 1 is fading in, each LateUpdate checks for taps. A short
 * single tap on the tile's own collider writes its episodeID to ScreenController.selectedEpisode,
 * and a double tap calls DoubleTap to move to screen 2. The same pass dims tiles that are
 * unselected or locked and shows the lock icon.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Renderer))]
public class TouchEpisode : MonoBehaviour {

private EpisodeList theEpisodeList;
public int episodeID = 1;
public bool episodeLocked;
public string[] episodeUnlockKeys;
public bool debug = true;
public AudioClip theSound;
public GameObject lockIcon;
public int taps;
public int realTaps;
public float tapCountdown;
private Transform theMesh;
public LayerMask layerMask;
private RaycastHit hit;
private Ray ray;
private Renderer theRenderer;
private float touchDuration;
private bool hasTouched;
private GUITexture episodeNext;
private GUITexture episodeBack;

	//Use this for initialization
	public virtual void Start ()
	{
		theMesh = transform;
		theRenderer = GetComponent<Renderer>();
		episodeNext = GameObject.Find("Episode Next Button").GetComponent<GUITexture>();
		episodeBack = GameObject.Find("Episode Back Button").GetComponent<GUITexture>();
		theEpisodeList = GameObject.Find("Episode List").GetComponent<EpisodeList>();
		
		if(Application.isEditor == false) {
			debug = false;
		}
		
		int totalWasCompleted = 0;
		
		// An episode stays locked unless every unlock key exists in PlayerPrefs: with three keys
		// and two found, totalWasCompleted is 2 and the lock holds; with no keys it is unlocked
		// outright.
		if (episodeLocked == true && episodeUnlockKeys.Length > 0) {
			for (int i = 0; i < episodeUnlockKeys.Length; i++) {
				if (PlayerPrefs.HasKey(episodeUnlockKeys[i]) == true) {
					totalWasCompleted++;
				} else {
					print("Level '"+gameObject.name+"' couldn't find key: "+episodeUnlockKeys[i]);				
				}
			}
			//All Keys in Array have been unlocked, Unlock the Level.
			if (totalWasCompleted == episodeUnlockKeys.Length) {
				episodeLocked = false;
			}
		} else {
			episodeLocked = false;
		}

	}
	
	//Update is called once per frame
	public virtual void LateUpdate ()
	{	
		// taps is cleared once tapCountdown reaches zero or while the list is scrolling; otherwise
		// the countdown drops by the frame time.
		if (tapCountdown <= 0 || theEpisodeList.isScrolling == true) {
			if (taps != 0) {
				print(gameObject.name + " taps = 0");
			}
			taps = 0;
		} else {
			tapCountdown -= Time.deltaTime;
		}
		
		if (ImmunityEngine.pauseGame == false) {
			
			if (ScreenController.currentScreen == 1 && ScreenController.fadeIn == true) {
				if(Input.touchCount == 1) {
					//-- Touch BEGAN phase
					if(Input.GetTouch(0).phase == TouchPhase.Began) {
						// Touches that start on the next or back button are ignored, so paging the
						// list never selects a tile.
						if (episodeLocked == false && hasTouched == false) {
							if (episodeNext.HitTest(Input.GetTouch(0).position) == false) {
								if (episodeBack.HitTest(Input.GetTouch(0).position) == false) {
								
									ray = Camera.main.ScreenPointToRay (Input.touches[0].position);
									Debug.DrawLine (ray.origin, ray.direction * 10);
									if (Physics.Raycast(ray.origin, ray.direction * 10, out hit, Mathf.Infinity, layerMask)) {
										//Hit Level Hitbox
										if (hit.transform == theMesh) {
											hasTouched = true;
											realTaps = Input.GetTouch(0).tapCount;
										} else {
											hasTouched = false;
											touchDuration = 0;
											realTaps = 0;
										}
										//Do A Double Tap
										if (realTaps >= 2) {
											print(gameObject.name + " taps = " + realTaps);
											DoubleTap();
										} 
									}
								} 
							}	
						}		
					}
				}
				//Begin Touch Timer
				if (hasTouched == true && Input.touchCount == 1) {
					touchDuration += Time.deltaTime;
				}
				//Did the player Finalize a Touch?
				if (Input.touchCount == 1) {
					if(Input.GetTouch(0).phase == TouchPhase.Ended) {
						// A tap counts only if the finger lifted within 0.25 seconds of touching
						// down; a longer press selects nothing.
						if (episodeLocked == false && hasTouched == true && touchDuration < 0.25f) {
							if (debug == true) {
								print("We Touched The Episode: " + episodeID);
							}
							
							ScreenController.selectedEpisode = episodeID;
							ScreenController.selectedLevel = 0;
							
							hasTouched = false;
							touchDuration = 0;
							
							GlobalAudioSFX.playSound(theSound, 1.0f);
						}
					}
				}
				if (Input.touchCount == 0) {
					hasTouched = false;
					touchDuration = 0;
				}
			}
			
			//Selected Level Alpha
			if (ScreenController.selectedEpisode == episodeID && ScreenController.currentScreen == 1 && ScreenController.fadeIn == true && episodeLocked == false) {
				float alphaDesired = 1.0f;
				Color colorDesired = theRenderer.sharedMaterial.color;
					colorDesired.a = alphaDesired;
					theRenderer.sharedMaterial.color = colorDesired;

				if (lockIcon.active == true) {
					lockIcon.active = false;
				}
			} else {
					float alphaLocked = 0.4f;
					Color colorLocked = theRenderer.sharedMaterial.color;
						colorLocked.a = alphaLocked;
						theRenderer.sharedMaterial.color = colorLocked;
						
					if (episodeLocked == false) {
						if (lockIcon.active == true) {
							lockIcon.active = false;
						}
					} else {
						if (episodeLocked == true && lockIcon.active == false) {
							lockIcon.active = true;
						}	
					}
			}
			
			//If Keys Change, clear the selection if we turn locked
			if (ScreenController.selectedEpisode == episodeID && episodeLocked == true) {
				ScreenController.selectedEpisode = 0;
			}
			
		}
	}
	
	public virtual void DoubleTap ()
	{
		print(gameObject.name + " DoubleTap Function");
		taps = 0;
		ScreenController.currentScreen = 2;
		ScreenController.fadeIn = false;
		GlobalAudioSFX.playSound(theSound, 1.0f);
		theEpisodeList.isScrolling = false;
	}
}
