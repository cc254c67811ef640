using UnityEngine;

/// <summary>
/// The HUD on "The UI". It shows the HUD set of the running device (iPad, retina, desktop, Android
/// or iPhone) and hides the others, writes the player's lives and coins into the set's texts, and
/// turns taps on the four action buttons (and keys on desktop builds) into the player's requests:
/// jump, and the attack flags that PlayerController plays (attacking, moveAttacking while running,
/// jumpAttacking while jumping, kunaiAttacking, specialAttacking). speechActive is true while the
/// ninja speaks.
/// </summary>
[System.Serializable]
public class UI_Controller : MonoBehaviour
{
	public GUITexture attackButton;
	public GUITexture jumpButton;
	public GUITexture kunaiButton;
	public GUITexture specialButton;
	public GUITexture controls;

	public GUITexture ipadFocusBar;
	public GUITexture ipadHealthBar;
	public GUITexture ipadHudImage;
	public GUITexture ipadJoystickRing;
	public GUIText ipadLivesAndCoins;
	public GUIText ipadLivesAndCoinsShadow;

	public GUITexture retinaFocusBar;
	public GUITexture retinaHealthBar;
	public GUITexture retinaHudImage;
	public GUITexture retinaJoystickRing;
	public GUIText retinaLivesAndCoins;
	public GUIText retinaLivesAndCoinsShadow;

	public GUITexture desktopFocusBar;
	public GUITexture desktopHealthBar;
	public GUITexture desktopHudImage;
	public GUITexture desktopJoystickRing;
	public GUIText desktopLivesAndCoins;
	public GUIText desktopLivesAndCoinsShadow;
	public GUITexture desktopNinjaStarBG;
	public GUITexture desktopNinjaStar;
	public GUITexture desktopSpecialAttackBG;
	public GUITexture desktopSpecialAttack;

	public GUITexture androidFocusBar;
	public GUITexture androidHealthBar;
	public GUITexture androidHudImage;
	public GUITexture androidJoystickRing;
	public GUIText androidLivesAndCoins;
	public GUIText androidLivesAndCoinsShadow;

	public GUITexture iphoneFocusBar;
	public GUITexture iphoneHealthBar;
	public GUITexture iphoneHudImage;
	public GUIText iphoneLivesAndCoins;
	public GUIText iphoneLivesAndCoinsShadow;

	public bool speechActive;

	private PlayerController thePlayer;
	private Controls theControls;
	private bool setupDone;
	private GUIText livesAndCoins;
	private GUIText livesAndCoinsShadow;

	public virtual void Start()
	{
		thePlayer = (PlayerController)GameObject.Find("Player").GetComponent(typeof(PlayerController));
		theControls = (Controls)GameObject.Find("Controls").GetComponent(typeof(Controls));
	}

	/// <summary>
	/// The set is chosen on the first Update, after AndroidUISetup has handed its set over in Start.
	/// </summary>
	public virtual void SetupDevice()
	{
		string set = "iphone";
		if (ImmunityEngine.buildForDesktops) set = "desktop";
		else if (ImmunityEngine.buildForAndroid) set = "android";
		else if (ImmunityEngine.deviceClass == DeviceClass.HiRes) set = Screen.width >= 1024 ? "ipad" : "retina";
		Show("ipad", set, ipadLivesAndCoins, ipadLivesAndCoinsShadow, ipadFocusBar, ipadHealthBar, ipadHudImage, ipadJoystickRing);
		Show("retina", set, retinaLivesAndCoins, retinaLivesAndCoinsShadow, retinaFocusBar, retinaHealthBar, retinaHudImage, retinaJoystickRing);
		Show("desktop", set, desktopLivesAndCoins, desktopLivesAndCoinsShadow, desktopFocusBar, desktopHealthBar, desktopHudImage, desktopJoystickRing,
			desktopNinjaStarBG, desktopNinjaStar, desktopSpecialAttackBG, desktopSpecialAttack);
		Show("android", set, androidLivesAndCoins, androidLivesAndCoinsShadow, androidFocusBar, androidHealthBar, androidHudImage, androidJoystickRing);
		Show("iphone", set, iphoneLivesAndCoins, iphoneLivesAndCoinsShadow, iphoneFocusBar, iphoneHealthBar, iphoneHudImage);
	}

	private void Show(string name, string set, GUIText lives, GUIText livesShadow, params GUITexture[] elements)
	{
		bool shown = name == set;
		foreach (Component element in new Component[] { lives, livesShadow })
			if (element != null)
				element.gameObject.active = shown;
		foreach (GUITexture element in elements)
			if (element != null)
				element.gameObject.active = shown;
		if (shown)
		{
			livesAndCoins = lives;
			livesAndCoinsShadow = livesShadow;
		}
	}

	public virtual void Update()
	{
		if (!setupDone)
		{
			setupDone = true;
			SetupDevice();
		}
		string text = "x" + thePlayer.playerStats.lives + "   " + thePlayer.playerStats.coins;
		if (livesAndCoins != null) livesAndCoins.text = text;
		if (livesAndCoinsShadow != null) livesAndCoinsShadow.text = text;

		if (ImmunityEngine.pauseGame || thePlayer.flags.isDead || thePlayer.dazed.isDazed)
			return;
		bool desktop = ImmunityEngine.buildForDesktops;
		if (Pressed(jumpButton) || desktop && Input.GetKeyDown(KeyCode.Space))
			Jump();
		if (Pressed(attackButton) || desktop && Input.GetKeyDown(KeyCode.LeftControl))
			Attack();
		if (Pressed(kunaiButton) || desktop && Input.GetKeyDown(KeyCode.Q))
			if (!thePlayer.flags.jumping) thePlayer.flags.kunaiAttacking = true;
		if (Pressed(specialButton) || desktop && Input.GetKeyDown(KeyCode.E))
			if (!thePlayer.flags.jumping) thePlayer.flags.specialAttacking = true;
	}

	/// <summary>
	/// True when a touch begins, or the mouse goes down, on the button.
	/// </summary>
	public virtual bool Pressed(GUITexture button)
	{
		if (button == null || !button.enabled || !button.gameObject.active)
			return false;
		foreach (Touch touch in Input.touches)
			if (touch.phase == TouchPhase.Began && button.HitTest(touch.position))
				return true;
		return Input.GetMouseButtonDown(0) && button.HitTest(Input.mousePosition);
	}

	public virtual void Jump()
	{
		if (thePlayer.references.theCharacter.isGrounded && !thePlayer.flags.attacking)
			thePlayer.references.crc.Jump();
	}

	public virtual void Attack()
	{
		if (thePlayer.flags.jumping)
			thePlayer.flags.jumpAttacking = true;
		else if (theControls.joystickIsMoving)
			thePlayer.flags.moveAttacking = true;
		else
		{
			thePlayer.flags.attacking = true;
			theControls.tempMoveIgnore = true;
		}
	}
}
