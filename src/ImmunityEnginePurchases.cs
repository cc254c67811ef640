using System;

/// <summary>
/// currentKey is the unlock key of the purchase under way (empty when none is).
/// </summary>
[Serializable]
public class ImmunityEnginePurchases
{
	public string currentKey;
	public bool useSandbox;
}
