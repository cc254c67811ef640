/*
 * Declares enums only: shader and preset choices for material setup, constraint axes, speech
 * kinds, publishers, bar choices and two nine-cell screen anchor grids.
 */
using UnityEngine;

public enum MaterialSetupSelectShader {
	
	iPhone_Vertex_Colored,
	iPhone_Transparent_Vertex_Color,
	iPhone_Transparent_Vertex_Color_UI,
	iPhone_Lightmapped,
	iPhone_Sky,
	
	Transparent_Vertex_Color,
	Transparent_Cutout_VertexLit,
	Transparent_Cutout_Diffuse,
	Diffuse
}

public enum MaterialSetupPresets {
	NONE,
	SCENE_FLAT,
	SCENE_LIGHTMAPPED,
	SCENE_TRANSPARENT
}

public enum ConstraintAxis {
	X,
	Y,
	Z
}

public enum NinjaSpeechEnum {
	Taunt,
	Victory
}

public enum Publishers {
	IMMUNITY,
	CHINA_RENNETIX,
	KOREA_ELVITEC
}

public enum barLetter
{
	A,
	B,
	C
}

public enum UI_Bar_Choice {
	NONE, 
	BAR_A, 
	BAR_B, 
	BAR_C
}

/// <summary>
/// Nine positions in reading order, a three-by-three grid from top-left to bottom-right.
/// </summary>
public enum tjPos{
	Top_Left,
	Top,
	Top_Right,
	Left,
	Middle,
	Right,
	Bottom_Left,
	Bottom,
	Bottom_Right
}

public enum dguiLocations {
	Top_Left,
	Top,
	Top_Right,
	Left,
	Middle,
	Right,
	Bottom_Left,
	Bottom,
	Bottom_Right
}
