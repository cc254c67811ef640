/// <summary>
/// The Hog King boss: a tougher, harder-hitting enemy whose health HogKingEnemyBar shows.
/// </summary>
[System.Serializable]
public class AI_Controller_HogKing : AI_Controller_Simple
{
	public AI_Controller_HogKing()
	{
		health = 100f;
		attackDamage = 20;
		attackDistance = 3f;
	}
}
