using System;
using UnityEngine;

public enum UIP_EndTrigger
{
	/**
	 * Represents the Character Movement in any direction.
	 */
	Move,
    /**
	 * Represents the Jump Key on gamepad or keyboard.
	 */ 
	Jump,
    /**
	 * Represents the Action Key on gamepad or keyboard.
	 */  
	Attack,
    /**
	 * Represents the Kunai Key on gamepad or keyboard.
	 */  
	Kunai,
    /**
	 * Represents the Special Key on gamepad or keyboard.
	 */  
	Special,
	/// <summary>
	/// Matches any of the five inputs above.
	/// </summary>
	Any // Any Move, Jump, Attack, Kunai, or Special.
}

/// <summary>
/// Left, Middle and Right dim one part; Full dims all; None dims nothing.
/// </summary>
public enum UIP_DimOptions
{
	Left,
	Middle,
	Right,
	Full,
	None
}
