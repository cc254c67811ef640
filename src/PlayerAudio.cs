/*
 * Plays the player's one-shot sounds by watching which animation PlayerController reports as
 * dominant each frame. When currentAnimation changes, Update sets changeFlag and picks a clip for
 * the jump, the landing, any of the sixteen attacks, the running attack, the jump attack or the
 * kunai throw. NinjaAudioPlay then stops the single AudioSource, swaps in that clip and clears
 * changeFlag. Footsteps are timed instead off the run animation's position in its loop. Start
 * looks up the objects named Player and The UI, and all sound logic pauses while the UI reports
 * speech.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PlayerAudio : MonoBehaviour
{
	/// <summary>
	/// Last dominant animation name seen here; it is compared each frame with PlayerController's
	/// value to detect a change.
	/// </summary>
	private string currentAnimation;
	/// <summary>
	/// Set when the dominant animation changes. It is cleared only inside NinjaAudioPlay, so it
	/// stays set until some non-null clip plays, whether from the trigger list or from a footstep.
	/// </summary>
	private bool changeFlag;
	/// <summary>
	/// Scratch value for the random clip pick, shared by the attack choice and the footstep choice.
	/// </summary>
	private int theRandomizer;

	public float defaultWalkCooldown =						0.15f;
	private float walkCooldown;

	private UI_Controller uiController;
	private bool audioIsPlaying;
	/// <summary>
	/// Set after any trigger-list sound and cleared in LateUpdate, so it only guards within a
	/// single frame.
	/// </summary>
	private bool audioLimiter;
	private AudioSource theAudio;
	/// <summary>
	/// Which half of the run cycle is next: false waits for the 0.4 to 0.5 window, true waits for
	/// the 0.8 to 0.9 window.
	/// </summary>
	private bool alternateFoot;

	//-----------------------------------------------------------------------------

	private PlayerController theAnimeController;

	/// <summary>
	/// Start overwrites all of these with PlayerController's names, so these literals are not what
	/// gets matched.
	/// </summary>
	private string animationIdle =					"Idle 2";
	private string animationRun =					"Running 3";
	private string animationJump =					"Jump Full";
	private string animationJumpLand =				"Jump Landing";
	private string animationFalling =				"Falling";
	private string animationAttack1 =				"Attack 1";
	private string animationAttack2 =				"Attack 2";
	private string animationAttack3 =				"Attack 3";
	private string animationAttack4 =				"Attack 4";
	private string animationAttack5 =				"Attack 5";
	private string animationAttack6 =				"Attack 6";
	private string animationAttack7 =				"Attack 7";
	private string animationAttack8 =				"Attack 8";
	private string animationAttack9 =				"Attack 9";
	private string animationAttack10 =				"Attack 10";
	private string animationAttack11 =				"Attack 11";
	private string animationAttack12 =				"Attack 12";
	private string animationAttack13 =				"Attack 13";
	private string animationAttack14 =				"Attack 14";
	private string animationAttack15 =				"Attack 15";
	private string animationAttack16 =				"Attack 16";
	private string animationAttackRun =				"Kamikaze";
	private string animationAttackKunai =			"Kunai";
	private string animationJumpAttack =			"Jump Attack";

	//-----------------------------------------------------------------------------

	public AudioClip audioJump;
	public AudioClip audioLand;
	public AudioClip audioAttack1;
	public AudioClip audioAttack2;
	public AudioClip audioAttack3;
	public AudioClip audioMoveAttack;
	public AudioClip audioJumpAttack;
	public AudioClip audioKunai;

	/// <summary>
	/// Four footstep clips; one is chosen at random for each foot.
	/// </summary>
	public AudioClip audioWalk1;
	public AudioClip audioWalk2;
	public AudioClip audioWalk3;
	public AudioClip audioWalk4;

	/// <summary>
	/// When true, NinjaAudioPlay prints start and end markers. Start forces it off on older
	/// devices.
	/// </summary>
	public bool debug;

	//-----------------------------------------------------------------------------

	public void Start ()
	{
		// The names are copied once here, so names later reassigned on PlayerController, for
		// example by changePlayerMesh, are not seen by this component.
		theAnimeController = GameObject.Find("Player").GetComponent<PlayerController>();
		uiController = GameObject.Find("The UI").GetComponent<UI_Controller>();
		
		// This AudioSource is the only channel. Every clip, footsteps included, replaces whatever
		// it was playing.
		theAudio = GetComponent<AudioSource>();
		
		// Getting all the animation names from the PlayerController
		animationIdle = theAnimeController.animationNames.animationIdle;
		animationRun = theAnimeController.animationNames.animationRun;
		animationJump = theAnimeController.animationNames.animationJump;
		animationJumpLand = theAnimeController.animationNames.animationJumpLand;
		animationFalling = theAnimeController.animationNames.animationFalling;
		animationAttack1 = theAnimeController.animationNames.animationAttack1;
		animationAttack2 = theAnimeController.animationNames.animationAttack2;
		animationAttack3 = theAnimeController.animationNames.animationAttack3;
		animationAttack4 = theAnimeController.animationNames.animationAttack4;
		animationAttack5 = theAnimeController.animationNames.animationAttack5;
		animationAttack6 = theAnimeController.animationNames.animationAttack6;
		animationAttack7 = theAnimeController.animationNames.animationAttack7;
		animationAttack8 = theAnimeController.animationNames.animationAttack8;
		animationAttack9 = theAnimeController.animationNames.animationAttack9;
		animationAttack10 = theAnimeController.animationNames.animationAttack10;
		animationAttack11 = theAnimeController.animationNames.animationAttack11;
	    animationAttack12 = theAnimeController.animationNames.animationAttack12;
	    animationAttack13 = theAnimeController.animationNames.animationAttack13;
	    animationAttack14 = theAnimeController.animationNames.animationAttack14;
	    animationAttack15 = theAnimeController.animationNames.animationAttack15;
	    animationAttack16 = theAnimeController.animationNames.animationAttack16;
	    animationAttackRun = theAnimeController.animationNames.animationAttackRun;
	    animationAttackKunai = theAnimeController.animationNames.animationAttackKunai;
	    animationJumpAttack = theAnimeController.animationNames.animationJumpAttack;

		if (ImmunityEngine.usingOlderDevice)
			debug = false;
	}

	//-----------------------------------------------------------------------------

	// Calling the functions triggers the audioclip.
	public void NinjaAudioPlay (AudioClip theClip, float theVolume)
	{
		if (debug)
			print("START NINJAAUDIOPLAY FUNCTION");

	    // A null clip leaves the current sound playing and changeFlag unchanged.
	    if (theClip != null)
	    {
		    // Stopping first makes the new clip start from its beginning, even if the same clip
		    // was already playing.
		    theAudio.audio.Stop();
		    theAudio.audio.clip = theClip;
		    // Clearing changeFlag here means the trigger list fires once per animation change
		    // rather than every frame.
		    changeFlag = false;
		    
		    theAudio.audio.clip = theClip;
		    theAudio.audio.volume = theVolume;
		    theAudio.audio.Play();
	    }

		if (debug)
			print("END NINJAAUDIOPLAY FUNCTION");
	}

	//-----------------------------------------------------------------------------

	public void Update ()
	{
		// When uiController is null, sounds run normally; otherwise they are skipped while speech
		// is active.
		if (uiController == null || (uiController != null && !uiController.speechActive))
		{
			// Audio checking detector
			if (theAudio.audio.isPlaying)
			    audioIsPlaying = true;
			else
			    audioIsPlaying = false;
			
			if (walkCooldown > 0)
			{    
			    walkCooldown -= Time.deltaTime;
			}
		
			// Detecting for animation change.
			if (theAnimeController != null && theAnimeController.animationNames.currentAnimation != null && theAnimeController.animationNames.currentAnimation != currentAnimation)
			{
			    changeFlag = true;
			    currentAnimation = theAnimeController.animationNames.currentAnimation;
			}
			
			//-------------------------------------------------------------------------
			// Animation Specific Sound Trigger List
			
			
			    if (changeFlag){
			        // Branches are tested in order and at most one plays per frame. Each also
			        // checks audioLimiter, which LateUpdate resets.
			        if (currentAnimation == animationJump && (!audioLimiter)){
			            NinjaAudioPlay(audioJump, 0.8f);
			            audioLimiter = true;
			        }
			        
			        else if (currentAnimation == animationJumpLand && (!audioLimiter)){
			            NinjaAudioPlay(audioLand, 0.8f);
			            audioLimiter = true;
			        }
			        // Attacking audio works with the attack randomizer
			        else if ((currentAnimation == animationAttack1 && (!audioLimiter)) || (currentAnimation == animationAttack2 && (!audioLimiter)) || (currentAnimation == animationAttack3 && (!audioLimiter)) || (currentAnimation == animationAttack4 && (!audioLimiter)) || (currentAnimation == animationAttack5 && (!audioLimiter)) || (currentAnimation == animationAttack6 && (!audioLimiter)) || (currentAnimation == animationAttack7 && (!audioLimiter)) || (currentAnimation == animationAttack8 && (!audioLimiter)) || (currentAnimation == animationAttack9 && (!audioLimiter)) || (currentAnimation == animationAttack10 && (!audioLimiter)) || (currentAnimation == animationAttack11 && (!audioLimiter)) || (currentAnimation == animationAttack12 && (!audioLimiter)) || (currentAnimation == animationAttack13 && (!audioLimiter)) || (currentAnimation == animationAttack14 && (!audioLimiter)) || (currentAnimation == animationAttack15 && (!audioLimiter)) || (currentAnimation == animationAttack16 && (!audioLimiter)))
			        {
			            // The cast truncates Random.Range(1f, 3.4f): [1,2) gives 1, [2,3) gives 2
			            // and [3,3.4) gives 3. So the third clip plays about 17% of the time (0.4
			            // of 2.4) against about 42% for each of the other two.
			            theRandomizer = (int)Random.Range (1f, 3.4f);
			            
			            if (theRandomizer == 1 && (!audioLimiter))
			            {
			                NinjaAudioPlay (audioAttack1, 1f);
			                audioLimiter = true;
			            }
			            
			            else if (theRandomizer == 2 && (!audioLimiter))
			            {
			                NinjaAudioPlay (audioAttack2, 1f);
			                audioLimiter = true;
			            }
			            
			            else if (!audioLimiter)	
			            {
			                NinjaAudioPlay (audioAttack3, 1f);
			                audioLimiter = true;
			            }
			        }
			        
			        else if (currentAnimation == animationAttackRun && (!audioLimiter))
			        {
			            // Run attack and jump attack sounds play at volume 0.6, lower than the
			            // other attack sounds.
			            NinjaAudioPlay (audioMoveAttack, 0.6f);
			            audioLimiter = true;
			        }
			        
			        else if (currentAnimation == animationJumpAttack && (!audioLimiter))
			        {
			            NinjaAudioPlay (audioJumpAttack, 0.6f);
			            audioLimiter = true;
			        }
			        
			        else if (currentAnimation == animationAttackKunai && (!audioLimiter))
			        {
			            NinjaAudioPlay (audioKunai, 1f);
			            audioLimiter = true;
			        }
			    }
			
			//-------------------------------------------------------------------------
			
			// Footsteps & running aren't classified by animation, so their separated.
			if (currentAnimation == animationRun && (!ImmunityEngine.usingOlderDevice) && !ImmunityEngine.pauseGame)
			{
			    // The run state must exist on PlayerController's Animation component.
			    float animTime = theAnimeController.references.animationTarget[currentAnimation].normalizedTime;
			    float animTime2 = Mathf.Floor(animTime);
			    // The fractional part of normalizedTime is the position within the current loop.
			    // For example, 3.45 becomes 0.45, which falls in the first footstep window.
			    float result = animTime - animTime2;
			    
			    // alternateFoot makes each window fire once per loop even when several frames land
			    // inside it. If a frame jumps past the first window, the second window stays
			    // closed until the next loop's first window fires.
			    if (!alternateFoot && result >= 0.4f && result <= 0.5f)
			    {
			        // The range 1 to 4.4 truncates to 1 through 4, with 4 covering only 0.4 of the
			        // 3.4 span (about 12%).
			        theRandomizer = (int)Random.Range (1f, 4.4f);
			        alternateFoot = true;
			        
			        if (theRandomizer == 1)
			            NinjaAudioPlay(audioWalk1, 1f);
			        
			        else if (theRandomizer == 2)
			            NinjaAudioPlay(audioWalk2, 1f);
			        
			        else if (theRandomizer == 3)
			            NinjaAudioPlay(audioWalk3, 1f);
			        
			        else
			            NinjaAudioPlay(audioWalk4, 1f);
			    }
			    
			    // The second window plays the other foot and hands control back to the first
			    // window.
			    if (alternateFoot && result >= 0.8f && result <= 0.9f)
			    {
			        theRandomizer = (int)Random.Range (1f, 4.4f);
			        alternateFoot = false;
			        
			        if (theRandomizer == 1)
			            NinjaAudioPlay(audioWalk1, 1f);
			        
			        else if (theRandomizer == 2)
			            NinjaAudioPlay(audioWalk2, 1f);
			        
			        else if (theRandomizer == 3)
			            NinjaAudioPlay(audioWalk3, 1f);
			        
			        else
			            NinjaAudioPlay(audioWalk4, 1f);
			    }
			}
		}
	}

	//-----------------------------------------------------------------------------

	// Last update, resets the limiter. At this time, all the audioclips have played
	// and changeFlag is no longer set to TRUE.
	public void LateUpdate ()
	{
	    // Since LateUpdate follows every Update of the frame, the limiter is clear again before
	    // the next frame's triggers.
	    if (audioLimiter)
	        audioLimiter = false;
	}

	//-----------------------------------------------------------------------------
}
