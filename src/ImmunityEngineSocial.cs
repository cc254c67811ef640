/*
 * Holds one public serializable flag and no logic; other code sets it.
 */
using System;

[Serializable]
public class ImmunityEngineSocial
{
	public bool allowSocialNetworkingOnThisLevel;
}
