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
	public float buttonVisibility = 0.4f;
	private GUITexture gui;
	private int count;
	private Touch touch;
	public string loadThisLevel;
	public int screenToLoad = -1;
	public float cooldown;
	private float rolloverCooldown = 0.5f;
	public AudioClip theSound;
	private GUILayer test;

	public virtual void Start()
	{
		bool _bool3 = true;
		// An existing key removes the button at start. Update checks again each frame, so a key
		// written during the scene removes it too. Destroy is deferred, so the rest of Start still
		// runs.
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
		// Time.time counts from game start, not scene load, and stops while timeScale is 0. Input
		// is ignored for the first 2 seconds.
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
						// Priority: productID, then loadThisLevel, then screenToLoad. Leaving
						// screenToLoad at -1 disables the screen switch.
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
				}
			}
			// The mouse path repeats the touch action with the same guards.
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
			// Same pressed and idle tint as the settings button.
			if (!(gui.color.a <= 0f))
				if (!(cooldown <= 0f))
				{
					float _r3 = 0.8f;
					Color color = gui.color;
					float _r1 = _r3;
					Color _r2 = color;
					_r2.r = _r1;
					gui.color = _r2;
					float _g3 = 0.8f;
					Color color2 = gui.color;
					float _g1 = _g3;
					Color _g2 = color2;
					_g2.g = _g1;
					gui.color = _g2;
					float _b3 = 0.8f;
					Color color3 = gui.color;
					float _b1 = _b3;
					Color _b2 = color3;
					_b2.b = _b1;
					gui.color = _b2;
					cooldown -= Time.deltaTime;
				}
				else
				{
					float _r5 = 0.5f;
					Color color4 = gui.color;
					float _r4 = _r5;
					Color _r6 = color4;
					_r6.r = _r4;
					gui.color = _r6;
					float _g5 = 0.5f;
					Color color5 = gui.color;
					float _g4 = _g5;
					Color _g6 = color5;
					_g6.g = _g4;
					gui.color = _g6;
					float _b5 = 0.5f;
					Color color6 = gui.color;
					float _b4 = _b5;
					Color _b6 = color6;
					_b6.b = _b4;
					gui.color = _b6;
					cooldown = 0f;
				}
			if (!(purchaseDelay <= 0f))
				purchaseDelay -= Time.deltaTime;
			else
				purchaseDelay = 0f;
			// Clears this button's flag once the shared purchase flag drops.
			if (!ImmunityEngine.purchaseInProgress)
				thisPurchaseInProgress = false;
			// buyInfo must be assigned; it is used without a null check. It fades in at 1 alpha
			// per second up to 0.4 while this button's purchase runs and fades out otherwise. It
			// is hidden at alpha 0 whenever the button is hidden.
			if (gui.enabled && !(gui.color.a <= 0f))
			{
				buyInfo.enabled = true;
				if (thisPurchaseInProgress)
					if (!(buyInfo.color.a >= 0.4f))
					{
						float _a3 = buyInfo.color.a + Time.deltaTime;
						Color color7 = buyInfo.color;
						float _a1 = _a3;
						Color _a2 = color7;
						_a2.a = _a1;
						buyInfo.color = _a2;
					}
				if (!thisPurchaseInProgress)
					if (!(buyInfo.color.a <= 0f))
					{
						float _a5 = buyInfo.color.a - Time.deltaTime;
						Color color8 = buyInfo.color;
						float _a4 = _a5;
						Color _a6 = color8;
						_a6.a = _a4;
						buyInfo.color = _a6;
					}
			}
			else
			{
				buyInfo.enabled = false;
				int _a7 = 0;
				Color color9 = buyInfo.color;
				float _a8 = _a7;
				Color _a9 = color9;
				_a9.a = _a8;
				buyInfo.color = _a9;
			}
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
		ImmunityEngine engine = (ImmunityEngine)GameObject.Find("Engine").GetComponent(typeof(ImmunityEngine));
		thisPurchaseInProgress = true;
		ImmunityEngine.purchaseInProgress = true;
		engine.purchases.currentKey = destroyIfThisKeyExists;
		print(RuntimeServices.op_Addition(gameObject.name, RuntimeServices.op_Addition(": Buying ", productID)));
		AppStore.purchaseProduct(productID, engine);
	}

	public virtual void Main()
	{
	}
}
