/*
 * Drives a tappable GUITexture button that starts a store purchase, loads a level, or switches the
 * ScreenController screen. A press tints the button brighter for rolloverCooldown seconds. While
 * this button's purchase is pending, the buyInfo overlay fades in, then fades out once
 * ImmunityEngine.purchaseInProgress clears. The button destroys itself as soon as the PlayerPrefs
 * key named by destroyIfThisKeyExists exists.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class IAP_Button : MonoBehaviour
{
	public string productID = "APPSTORE PRODUCTID";
	public string destroyIfThisKeyExists;
	public bool canPurchase = true;
	private float purchaseDelay;
	public bool thisPurchaseInProgress;
	public GUITexture buyInfo;
	/// <summary>
	/// Presses are ignored while the button's alpha is below this value.
	/// </summary>
	public float buttonVisibility = 0.4f;
	private GUITexture gui;
	private int count;
	private Touch touch;
	public string loadThisLevel;
	/// <summary>
	/// The default of -1 means no screen is switched to.
	/// </summary>
	public int screenToLoad = -1;
	public float cooldown;
	private float rolloverCooldown = 0.5f;
	public AudioClip theSound;
	private GUILayer test;

	public virtual void Start()
	{
		bool _bool3 = true;
		// Destroy takes effect at the end of the frame, so the lines after it still run.
		if (destroyIfThisKeyExists != string.Empty && PlayerPrefs.HasKey(destroyIfThisKeyExists) == _bool3)
		{
			print(RuntimeServices.op_Addition(gameObject.name, ": Deleted because a key already exists .."));
			UnityEngine.Object.Destroy(gameObject);
		}
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		test = (GUILayer)Camera.main.GetComponent(typeof(GUILayer));
	}

	public virtual void Update()
	{
		bool _hasKey = true;
		// No input is handled until two seconds of game time have passed.
		if (Time.time > 2f)
		{
			if (!(gui.color.a < buttonVisibility) && !ImmunityEngine.pauseGame && !ImmunityEngine.purchaseInProgress)
			{
				count = Input.touchCount;
				if (count >= 1 && ScreenController.fadeIn)
				{
					touch = Input.GetTouch(0);
					if (Input.GetTouch(0).phase == TouchPhase.Began && gui.HitTest(touch.position) && !ImmunityEngine.pauseGame)
					{
						cooldown = rolloverCooldown;
						if (theSound != null)
							GlobalAudioSFX.playSound(theSound, 1);
						// productID wins over loadThisLevel, which wins over screenToLoad. The
						// default productID is not empty, so a navigation button must have
						// productID cleared in the inspector.
						if (productID != string.Empty)
							BuyButton();
						else if (loadThisLevel != string.Empty)
							Application.LoadLevel(loadThisLevel);
						else if (screenToLoad > -1)
						{
							ScreenController.currentScreen = screenToLoad;
							// Both press paths require ScreenController.fadeIn, so clearing it
							// also stops further presses here.
							ScreenController.fadeIn = false;
						}
					}
				}
			}
			// Mouse clicks run the same action as touches, under the same alpha, pause and
			// purchase checks.
			if (!(gui.color.a < buttonVisibility))
				if (Input.GetMouseButtonDown(0) && ScreenController.fadeIn && gui.HitTest(Input.mousePosition) && !ImmunityEngine.pauseGame)
					if (!ImmunityEngine.purchaseInProgress)
					{
						cooldown = rolloverCooldown;
						if (theSound != null)
							GlobalAudioSFX.playSound(theSound, 1);
						if (productID != string.Empty)
							BuyButton();
						else if (loadThisLevel != string.Empty)
							Application.LoadLevel(loadThisLevel);
						else if (screenToLoad > -1)
						{
							ScreenController.currentScreen = screenToLoad;
							ScreenController.fadeIn = false;
						}
					}
			// While cooldown is positive the button is tinted 0.8 grey and counts down; after that
			// it rests at 0.5. At 60 frames per second, a press stays highlighted for about 30
			// frames.
			if (!(gui.color.a <= 0f))
				if (!(cooldown <= 0f))
				{
					Color color = gui.color;
					color.r = 0.8f;
					color.g = 0.8f;
					color.b = 0.8f;
					gui.color = color;
					cooldown -= Time.deltaTime;
				}
				else
				{
					Color color = gui.color;
					color.r = 0.5f;
					color.g = 0.5f;
					color.b = 0.5f;
					gui.color = color;
					cooldown = 0f;
				}
			if (!(purchaseDelay <= 0f))
				purchaseDelay -= Time.deltaTime;
			else
				purchaseDelay = 0f;
			// This button's own flag follows the global flag down, so the overlay fades out once
			// the engine clears the purchase.
			if (!ImmunityEngine.purchaseInProgress)
				thisPurchaseInProgress = false;
			// The overlay fades in at 1 alpha per second up to about 0.4, and it can overshoot by
			// one frame's delta. It fades out at the same rate, and it is hidden and reset to 0
			// whenever the button is hidden or transparent.
			if (gui.enabled && !(gui.color.a <= 0f))
			{
				buyInfo.enabled = true;
				if (thisPurchaseInProgress)
					if (!(buyInfo.color.a >= 0.4f))
					{
						Color color = buyInfo.color;
						color.a = buyInfo.color.a + Time.deltaTime;
						buyInfo.color = color;
					}
				if (!thisPurchaseInProgress)
					if (!(buyInfo.color.a <= 0f))
					{
						Color color = buyInfo.color;
						color.a = buyInfo.color.a - Time.deltaTime;
						buyInfo.color = color;
					}
			}
			else
			{
				buyInfo.enabled = false;
				Color color = buyInfo.color;
				color.a = 0f;
				buyInfo.color = color;
			}
			// Checked every frame so the button disappears as soon as the key shows up in
			// PlayerPrefs.
			if (destroyIfThisKeyExists != string.Empty && PlayerPrefs.HasKey(destroyIfThisKeyExists) == _hasKey)
			{
				print(RuntimeServices.op_Addition(gameObject.name, ": Deleted because a key already exists .."));
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// Starts this button's purchase through the store; its answer reaches the Engine's
	/// ValidateIAP, CancelIAP or FailedIAP. The purchase unlocks destroyIfThisKeyExists.
	/// </summary>
	public virtual void BuyButton()
	{
		// A scene with no object named Engine makes this line throw.
		ImmunityEngine engine = (ImmunityEngine)GameObject.Find("Engine").GetComponent(typeof(ImmunityEngine));
		thisPurchaseInProgress = true;
		// Setting the global flag before the store call blocks presses on every IAP_Button until
		// the purchase is resolved.
		ImmunityEngine.purchaseInProgress = true;
		engine.purchases.currentKey = destroyIfThisKeyExists;
		print(RuntimeServices.op_Addition(gameObject.name, RuntimeServices.op_Addition(": Buying ", productID)));
		AppStore.purchaseProduct(productID, engine);
	}

	public virtual void Main()
	{
	}
}
