/*
 * Serializable settings for posting to social networks, with a completion text and a key string.
 */
using System;

[Serializable]
public class setSocialNetworkingActions
{
	public bool postToSocialNetworks;

	public string completedText;

	public string exceptionKey;

	public setSocialNetworkingActions()
	{
		completedText = string.Empty;
		exceptionKey = string.Empty;
	}
}
