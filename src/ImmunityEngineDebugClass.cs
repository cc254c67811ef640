/*
 * Plain serializable data with only public fields and no methods, so Unity stores each field with
 * the component that holds it and shows it in the inspector.
 */
using System;

/// <summary>
/// The inspector mirror of the Engine's statics, written in the editor.
/// </summary>
[Serializable]
public class ImmunityEngineDebugClass
{
	public bool guiShowLanguage;
	public bool usingOlderDevice;
	public bool pauseGame;
	public bool pauseScreenVisible;
	public bool applicationGenuine;
	public bool useAds;
	public bool buildForHD;
	public bool buildForDesktops;
	public bool debugiPad;
	public bool debugiPhone4;
	public bool debugiPhone3;
	public bool sandboxPurchases;
	public string currentiPhoneGeneration;
	public string language;
	public float timeNow;
	public float globalRotate;
	public float originalRuntimeSpeed;
	public float BlockDoubleClick;
	public int count;
	/// <summary>
	/// Same DeviceClass type that UI_Controller tests against HiRes when choosing the iPad or
	/// retina HUD set.
	/// </summary>
	public DeviceClass deviceClass;
}
