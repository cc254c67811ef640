using UnityEngine;

/// <summary>
/// The extra bars and their subtitle texts, found by Extra_UI_Controller under its prefix.
/// </summary>
[System.Serializable]
public class extraUIReferences
{
	public GUITexture extraBarA;
	public GUITexture extraBarB;
	public GUITexture extraBarC;
	public GUITexture extraBarBG_A;
	public GUITexture extraBarBG_B;
	public GUITexture extraBarBG_C;
	public GUIText extraBar_Text;
	public GUIText extraBar_TextShadow;
}
