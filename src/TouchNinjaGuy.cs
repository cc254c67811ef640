/*
 * Lets the player poke a character on screen 0 by touch or mouse click. Each frame Update runs
 * first: it sets isActive from the current screen and turns the parent toward or away from the
 * camera. It then records the heaviest-weighted animation through GetCurrentAnimation and returns
 * to idle when a hit clip ends or a taunt's audio stops. LateUpdate then raycasts from the pointer
 * and calls PlayerInteract only when the character is idle and not already reacting.
 * PlayerInteract plays hit reactions for the first three pokes and a spoken taunt after that.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Animation))]
[RequireComponent(typeof(AudioSource))]
public class TouchNinjaGuy : MonoBehaviour {
	
	public bool debug = true;
	public bool isActive = true;
	public GUITexture ignoreIfThisGUIwasTouched;
	private Animation anim;
	private Transform theMesh;
	private AudioSource theSource;
	private bool lookAtCamera;
	private Transform theParent;

	private RaycastHit hit;
	private Ray ray;
	private AnimationState animState;
	private string currentAnimation;
	private bool isInteracting;

	private int howManyTouches;
	private int randomInt;
	public AudioClip[] hitSounds;
	public string[] ninjaTaunts;
	public string animationIdle = "Idle 01";
	public string animationHit1 = "Hit 1";
	public string animationHit2 = "Hit 2";
	public string animationTalk = "Talking";
	public string animationTalk2 = "Talking 2";

	
	//Use this for initialization
	public virtual void Start () {
		theMesh = transform;
		anim = GetComponent<Animation>();
		theSource = GetComponent<AudioSource>();
		theParent = gameObject.transform.parent;
	}
	
	public virtual void LateUpdate () {
		
		if (ImmunityEngine.pauseGame == false) {
		
			if (isActive == true && Input.touchCount == 1) {
				// currentAnimation is filled by GetCurrentAnimation in Update, which Unity runs
				// before LateUpdate, so a poke lands only while idle is the dominant clip.
				if(Input.GetTouch(0).phase == TouchPhase.Began && isInteracting == false && currentAnimation == animationIdle) {
					ray = Camera.main.ScreenPointToRay (Input.touches[0].position);
					Debug.DrawLine (ray.origin, ray.direction * 10);
					if (Physics.Raycast(ray.origin, ray.direction * 10, out hit)) {
						if (hit.transform == theMesh) {
							// A pointer over the ignore GUITexture that also lies over the
							// character is treated as a button press, not a poke.
							if (ignoreIfThisGUIwasTouched != null && ignoreIfThisGUIwasTouched.HitTest(Input.touches[0].position) == true) {
								if (debug == true) {
									print ("We touched the GUITexture, don't hit the Ninja!");
								}
							} else {
								if (debug == true) {
									print ("We Touched The Player");
								}
								PlayerInteract();
							}
						}
					
					}
				}
			}
			
			if (isActive == true && isInteracting == false && currentAnimation == animationIdle) {
				// Mouse clicks take the same route as touches, so the character also reacts
				// without a touch screen.
				if (Input.GetMouseButtonDown(0)) {
					
					ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					Debug.DrawLine (ray.origin, ray.direction * 10);
					if (Physics.Raycast(ray.origin, ray.direction * 10, out hit)) {
						if (hit.transform == theMesh) {
							if (ignoreIfThisGUIwasTouched != null && ignoreIfThisGUIwasTouched.HitTest(Input.mousePosition) == true) {
								if (debug == true) {
									print ("We touched the GUITexture, don't hit the Ninja!");
								}
							} else {
								if (debug == true) {
									print ("We Touched The Player");
								}
								PlayerInteract();
							}
						}
					
					}
				}
			}	
		}	
	}
	
	public virtual void PlayerInteract () {
		howManyTouches++;
		isInteracting = true;

		
		// Casting truncates a value from 0 to 1.4, so randomInt is 1 only for draws from 1 to 1.4,
		// about two times in seven, and 0 otherwise.
		randomInt = (int)Random.Range(0f, 1.4f);
		// The counter is reset only when a taunt ends or the character goes inactive, so pokes 1
		// to 3 play hits and the fourth and later pokes play taunts.
		if (howManyTouches < 4) {
			if (randomInt == 1) {
				if (debug == true) {
					print ("Play Anime: Hit 1");
				}
				anim[animationHit1].wrapMode = WrapMode.ClampForever;
				anim.Rewind (animationHit1);
				anim.Play(animationHit1, PlayMode.StopAll);
				anim[animationHit1].speed = 0.75f;
				GlobalAudioSFX.HitPlay();
				randomInt = Random.Range(0,hitSounds.Length);
				PlayTheSound(hitSounds[randomInt], 0.7f, 1.2f);
			} else {
				if (debug == true) {
					print ("Play Anime: Hit 2");
				}
				anim[animationHit2].wrapMode = WrapMode.ClampForever;
				anim.Play(animationHit2, PlayMode.StopAll);
				anim[animationHit2].speed = 0.75f;
				GlobalAudioSFX.HitPlay();
				randomInt = Random.Range(0,hitSounds.Length);
				PlayTheSound(hitSounds[randomInt], 0.7f, 1.2f);
			}
		} else {
			if (randomInt == 1) {
				if (debug == true) {
					print ("Play Anime: Talk");
				}
				anim[animationTalk].wrapMode = WrapMode.Loop;
				anim.Play(animationTalk, PlayMode.StopAll);
				anim[animationTalk].speed = 0.3f;
				lookAtCamera = true;
				GlobalAudioSFX.HitPlay();
				// ninjaTaunts holds Resources paths, not clips; the chosen path is loaded on
				// demand by LoadAndPlayTheSound.
				randomInt = Random.Range(0,ninjaTaunts.Length);
				string str = ninjaTaunts[randomInt];

				//Load from Resources Folder
				LoadAndPlayTheSound (str, 1, 1.2f);
			} else {
				if (debug == true) {
					print ("Play Anime: Talk2");
				}
				anim[animationTalk2].wrapMode = WrapMode.Loop;
				anim.Rewind(animationTalk2);
				anim.Play(animationTalk2, PlayMode.StopAll);
				anim[animationTalk2].speed = 0.3f;
				lookAtCamera = true; 
				GlobalAudioSFX.HitPlay();
				randomInt = Random.Range(0,ninjaTaunts.Length);
				string str2 = ninjaTaunts[randomInt];
				LoadAndPlayTheSound (str2, 1, 1.2f);
			}
		}
	}


	/// <summary>
	/// Stops the source and clears its clip before unloading unused assets, so the previous clip is
	/// no longer referenced when the unload runs.
	/// </summary>
	public virtual void PlayTheSound (AudioClip theClip, float theVolume, float thePitch) {
		if (theClip != null) {
			theSource.Stop();
			theSource.clip = null; //<<memory leak fix
			Resources.UnloadUnusedAssets(); ////<<memory leak fix            
			theSource.clip = theClip;
			theSource.pitch = thePitch;
			theSource.Play();
		}
	}
	
	public virtual void LoadAndPlayTheSound (string theClip, float theVolume, float thePitch) {
		if (theClip != null) {
			theSource.Stop();
			// Loads the clip by Resources path on each call; a path that is missing or does not
			// point to an AudioClip leaves the clip null.
			theSource.clip = Resources.Load(theClip) as AudioClip;
			theSource.pitch = thePitch;
			theSource.Play();
		}
	}
	
	public virtual void GetCurrentAnimation () {
		// Picks the state with the largest weight; ties keep the first one found, and if no weight
		// is above zero, animState keeps its previous value.
		float weightLargest = 0;
		foreach (AnimationState state in anim) {
			if (state.weight > weightLargest) {
				weightLargest = state.weight;
				animState = state;
			}
		}
		currentAnimation = animState.name;
	}

	
	//Update is called once per frame
	public virtual void Update () 
	{
		if (ScreenController.currentScreen == 0) {
			isActive = true;
		} else {
			isActive = false;
		}
		
		if (isActive == true && ImmunityEngine.pauseGame == false) {
			
			
			if (lookAtCamera == true) {
				// Euler y runs from 0 to 360. At 100 degrees a second and 60 frames a second, the
				// parent turns about 1.7 degrees a frame, toward 334 while taunting and back to
				// 300 afterwards.
				if (theParent.eulerAngles.y < 334) {
					float lookAtRotation1 = theParent.eulerAngles.y + Time.deltaTime * 100;
					Vector3 angles = theParent.eulerAngles;
					angles.y = lookAtRotation1;
					theParent.eulerAngles = angles;
				}
			}
			if (lookAtCamera == false) {
				if (theParent.eulerAngles.y > 300) {
					float lookAtRotation2 = theParent.eulerAngles.y - Time.deltaTime * 100;
					Vector3 angles2 = theParent.eulerAngles;
					angles2.y = lookAtRotation2;
					theParent.eulerAngles = angles2;
				}
			}

			GetCurrentAnimation ();
			
			//Fix Idle state if we are done with our hit animation.
			if (isInteracting == true) {
				// Either hit clip reaching its end ends the hit. Both hit clips clamp, so only a
				// clip that is still playing counts; a taunt is not ended by an old hit.
				if (anim.IsPlaying(animationHit1) && anim[animationHit1].normalizedTime >= 1.0f || anim.IsPlaying(animationHit2) && anim[animationHit2].normalizedTime >= 1.0f) {
					if (debug == true) {
						print ("Play Anime: Idle");
					}
					anim[animationIdle].wrapMode = WrapMode.Loop;
					anim.CrossFade(animationIdle);
					anim[animationIdle].speed = 1;
					isInteracting = false;
				}
			}
			
			//Fix Idle state if we are done with our talking animation.
			if (isInteracting == true && theSource.isPlaying == false) {
				if (currentAnimation == animationTalk || currentAnimation == animationTalk2) {
					if (debug == true) {
						print ("Play Anime: Idle");
					}
					anim[animationIdle].wrapMode = WrapMode.Loop;
					anim.CrossFade(animationIdle);
					anim[animationIdle].speed = 1;
					isInteracting = false;
					lookAtCamera = false;
					howManyTouches = 0;
				}
			}
		} else {
			// Off screen 0 or while paused, the character is forced back to idle once and the poke
			// count is cleared, so the next poke plays a hit reaction again.
			if (currentAnimation != animationIdle) {
				if (debug == true) {
					print ("Play Anime: Idle");
				}
				anim[animationIdle].wrapMode = WrapMode.Loop;
				anim.CrossFade(animationIdle);
				anim[animationIdle].speed = 1;
				currentAnimation = animationIdle;
				isInteracting = false;
				lookAtCamera = false;
				howManyTouches = 0;
			}
			
			if (lookAtCamera == false) {
				if (theParent.eulerAngles.y > 300) {
					float lookAtRotation2 = theParent.eulerAngles.y - Time.deltaTime * 100;
					Vector3 angles2 = theParent.eulerAngles;
					angles2.y = lookAtRotation2;
					theParent.eulerAngles = angles2;
				}
			}
		}
	}

}
