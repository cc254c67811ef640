/*
 * Serializable data holders that PlayerController groups its state into, so they appear and are
 * saved as nested sections on that component. They contain no logic. PlayerController's Update
 * reads and writes most of these fields every frame, PlayerAudio reads the animation names, and
 * the defaults here are overwritten by Start, changePlayerMesh or the inspector.
 */
using UnityEngine;

[System.Serializable]
public class PlayerReferencesClass
{
	public Transform spawn;
	public CharacterController theCharacter;
	public CameraRelativeControl crc;
    /// <summary>
    /// Legacy Animation whose states Update plays and whose heaviest state names currentAnimation;
    /// changePlayerMesh replaces it.
    /// </summary>
    public Animation animationTarget;
	public Renderer playerRenderer;
	public Renderer stealthUI;
	public Renderer ninjaSenseUI;
	/// <summary>
	/// Special attack effect. Its GameObject must also carry the AudioSource that Start stores in
	/// specialAudio.
	/// </summary>
	public Renderer specialRenderer;
	public Kunai kunai;
	public Transform thisTransform;
	public GameObject dazedObject;
	public Transform playerAttackHelper;
	public Material normalPlayerMaterial;
	public Material stealthPlayerMaterial;
	public NinjaSpeech theNinjaSpeech;
	public Controls moveJoystick;
	public AudioSource specialAudio;
	/// <summary>
	/// attackedEnemy, theEnemy, theForward and toOther are per-sweep scratch values, cleared after
	/// each attack sweep.
	/// </summary>
	public Transform attackedEnemy;
	public DamageReciever theEnemy;
	public Vector3 theForward;
	public Vector3 toOther;
	public SpawnManager theSpawnManager;
	public Camera theCamera;
	public Light specialLight;
	public MotionBlur cameraMotionBlur;
	public Transform jumpEnemy;
	/// <summary>
	/// Helper moved to 1.5 units below the jump attack target on each frame of the charge.
	/// </summary>
	public Transform jumpAttackTarget;
	public GameObject jumpAttackSFX;
}


[System.Serializable]
public class PlayerAnimationNames
{
	/// <summary>
	/// Name of the highest-weight animation state, recalculated in Update; PlayerAudio watches it
	/// for changes.
	/// </summary>
	public string currentAnimation;
	public float largestWeight;
	public AnimationState animState;
	
	//-------------------------------------------------------------------------
	
	public string animationIdle =						"Idle 01";
	public string animationRun =						"Running 02";
	public string animationJump =						"Jump 3 Spins";
	public string animationJumpLand =					"Jump Landing";
	public string animationJumpAttack =					"Jump Attack";
	public string animationFalling =					"Death 03 Falling";
	public string animationStartedFalling =				"Start Fall";
	public string animationHit =						"Hit 1";
	public string animationHit2 =						"Hit 2";
	public string animationAttack1 =					"Attack Stab";
	public string animationAttack2 =					"Attack Front Slash";
	public string animationAttack3 =					"Attack Side Slash 1";
	public string animationAttack4 =					"Attack Side Slash 2";
	public string animationAttack5 =					"Attack Side Slash 3";
	public string animationAttack6 =					"Attack DoubleChop Fast";
	public string animationAttack7 =					"Attack Double Chop Slow";
    public string animationAttack8 =					"Attack Slash Spin";
	public string animationAttack9 =					"Attack Ground Slam";
	public string animationAttack10 =					"Attack Front Slash";
	public string animationAttack11 =					"Attack Side Slash 3";
    public string animationAttack12 =					"Attack Right Kick";
    public string animationAttack13 =					"Attack Left Kick";
    public string animationAttack14 =					"Attack Ground Slam";
    public string animationAttack15 =					"Attack Butterfly Kick";
    public string animationAttack16 =					"Attack Ground Slam";
    public string animationAttackRun =					"Attack Kamikaze Spin";
	public string animationAttackKunai =				"Attack Kunai Throw";
	public string animationAttackSpecial =				"Attack Air Spin Loop";
	public string animationDazed =						"Dazed";
	public string animationDeath =						"Death 01";
}

[System.Serializable]
public class PlayerMovementClass
{
	public float maxForwardSpeed =						10;
    public float runSpeed =								5;
	/// <summary>
	/// Upward speed along the player's up axis above which an airborne player counts as jumping.
	/// </summary>
	public int minUpwardSpeed =							2;
    /// <summary>
    /// A y position below this marks the player as falling; 50 units lower triggers a respawn.
    /// </summary>
    public float fallingCutOff =						-4;
    public float currentSpeed;
	
    [System.NonSerialized]
    public Vector3 horizontalVelocity;
    [System.NonSerialized]
    public float horizontalSpeed;
    [System.NonSerialized]
    public float verticalSpeed;
}

[System.Serializable]
public class PlayerStatsClass
{
	/// <summary>
	/// Lives are spent by Respawn and on final death; every 100 coins add one.
	/// </summary>
	public int lives =									3; 
	public int health =									100;
	/// <summary>
	/// Capped at 100 in LateUpdate; stealth drains it over time and each run attack takes 10.
	/// </summary>
	public float focus =								100;
	public int coins;
	
	//-------------------------------------------------------------------------

	public PlayerStealthAbilityClass stealthAbility;
}

[System.Serializable]
public class PlayerStealthAbilityClass
{
	public bool hasStealthAbility;
	public bool ninjaStealth;
	public bool ninjaStealthFlag;
	public bool ninjaStealthFlag2;
}

[System.Serializable]
public class PlayerSpawnManagerClass
{
	public GameObject[] enemies;
	public GameObject[] breakables;
}
[System.Serializable]
public class PlayerDazed
{
	public bool isDazed;
	/// <summary>
	/// Seconds of daze; dazePlayer and setDazed overwrite it.
	/// </summary>
	public float dazeCounter =							25;
	public bool turnTrigger;
	public GameObject UIPrefab;
	public GameObject theCurrentPrefab;
	public GameObject cameraPrefab;
	public GameObject currentCameraPrefab;
}


[System.Serializable]
public class PlayerFlagsClass 
{
	public bool finishedAttackTest;
	public bool grounded =								true;
	public bool falling;
	public bool jumping;
	public bool startedFalling;
	public float startedFallingCounter;
	public bool idle = 									true;
	public bool attacking;
	public bool attackFlag;
    public bool forceIdleAttack;
	public bool isHit;
	/// <summary>
	/// Counts frames, loaded from isHitDelay on each accepted hit.
	/// </summary>
	public int damageRestrictor;
	public float isHitDelay =							10;
	public bool moveAttacking;
	public bool moveAttackFlag;
    public bool kamikazeFocusFlag;
    public bool kunaiAttacking;
	public bool kunaiAttackFlag;
	public bool specialAttacking;
	public bool specialAttackFlag;
	/// <summary>
	/// Number of loops of the special clip before the special attack ends.
	/// </summary>
	public float specialAttackLoops =					5;
	/// <summary>
	/// Seconds spent idle with an attack flagged; over 0.5 clears the attack.
	/// </summary>
	public float stuckbug;
	public bool isDead;
	public bool deadSoundFlag;
	public bool gameOver;
	public bool jumpAttacking;
	public bool jumpAttackFlag;
	public bool jumpFocusFlag;
	public bool jumpAttackStartSFX;
}

[System.Serializable]
public class PlayerAttackClass 
{
	public float attackBufferDistance;
	/// <summary>
	/// Base melee reach. Each target adds its HitBufferDistance, and jump attacks add 3 for damage
	/// or 8 for targeting.
	/// </summary>
	public float playerAttackDistance =                 2.5f;
	public int randomAttack =							1;
	public string attackAnimeTracker;
	public float attackSpeed =							2f;
	public float moveAttackSpeed =						1.3f;
	public float kunaiAttackSpeed =						2f;
	/// <summary>
	/// attackCooldown counts frames. The other three cooldowns count seconds and are set to 0.05
	/// after a hit.
	/// </summary>
	public float attackCooldown;
	public float kamikazeCooldown;
	public float specialCooldown;
	public float jumpAttackCooldown;
	public float attackDamage =							1;
	public float kamikazeDamage =						2;
	public float specialDamage =						3;
	public float jumpAttackDamage =						2;
}

//--------------------------------------------------------------------------------------------
