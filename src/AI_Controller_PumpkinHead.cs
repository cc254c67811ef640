/// <summary>
/// The Pumpkin Head boss: dormant until isActive is set (ActivatePumpkinHead), then an enemy like
/// the others.
/// </summary>
[System.Serializable]
public class AI_Controller_PumpkinHead : AI_Controller_Simple
{
	public bool isActive;

	public AI_Controller_PumpkinHead()
	{
		health = 60f;
		attackDamage = 15;
	}

	public override bool IsAwake()
	{
		return isActive;
	}
}
