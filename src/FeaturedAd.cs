/*
 * Serializable data holder for one featured ad's details, such as its name, cost, links, display
 * limit and readiness flag.
 */
using System;
[Serializable]
public class FeaturedAd
{
	public bool ready;

	public string fullScreenAdURL;

	public int maxTimesToDisplayThisApp;

	public string iconURL;

	public string name;

	public string largeIconURL;

	public string cost;

	public string storeID;

	public string redirectURL;

	public int amount;

	public string description;

	public int tapPointsReceived;

	public FeaturedAd()
	{
	}
}
