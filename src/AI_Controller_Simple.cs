using UnityEngine;

/// <summary>
/// A plain enemy: it walks at the player once within sightDistance, hits it through
/// PlayerController.InflictDamage within attackDistance every attackCooldown seconds, and takes the
/// player's hits through its DamageReciever: health down, pushed back, stunned for a while. At 0
/// health it dies (deathMode 1, no longer targeted) and is removed deathTime seconds later.
/// </summary>
[System.Serializable]
public class AI_Controller_Simple : AI_Controller
{
	public float health = 3f;
	public float speed = 3f;
	public float sightDistance = 15f;
	public float attackDistance = 1.5f;
	public int attackDamage = 10;
	public float attackCooldown = 1f;
	public float deathTime = 1f;
	public int deathMode;
	public string animationIdle = "Idle";
	public string animationWalk = "Walk";
	public string animationAttack = "Attack";
	public string animationHit = "Hit";
	public string animationDeath = "Death";
	protected PlayerController thePlayer;
	private float stunned;
	private float attackWait;
	private float deathCounter;

	public virtual void Start()
	{
		if (GameObject.Find("Player") != null)
			thePlayer = (PlayerController)GameObject.Find("Player").GetComponent(typeof(PlayerController));
	}

	public virtual void Update()
	{
		if (ImmunityEngine.pauseGame)
			return;
		if (deathMode > 0)
		{
			deathCounter -= Time.deltaTime;
			if (deathCounter <= 0)
				Destroy(gameObject);
			return;
		}
		if (attackWait > 0)
			attackWait -= Time.deltaTime;
		if (stunned > 0)
		{
			stunned -= Time.deltaTime;
			return;
		}
		if (!IsAwake() || thePlayer == null)
			return;
		Vector3 toPlayer = thePlayer.transform.position - transform.position;
		toPlayer.y = 0;
		if (toPlayer.magnitude > sightDistance)
		{
			PlayAnimation(animationIdle);
			return;
		}
		if (toPlayer.sqrMagnitude > 0)
			transform.rotation = Quaternion.LookRotation(toPlayer);
		if (toPlayer.magnitude > attackDistance)
		{
			transform.position += toPlayer.normalized * Mathf.Min(speed * Time.deltaTime, toPlayer.magnitude - attackDistance);
			PlayAnimation(animationWalk);
		}
		else if (attackWait <= 0)
		{
			attackWait = attackCooldown;
			PlayAnimation(animationAttack);
			thePlayer.InflictDamage(attackDamage, transform);
		}
	}

	/// <summary>
	/// Whether the enemy acts at all; a dormant boss waits until it is woken.
	/// </summary>
	public virtual bool IsAwake()
	{
		return true;
	}

	public virtual void TakeHit(float damage, Transform attacker, float knockback, float stun)
	{
		if (deathMode > 0)
			return;
		health -= damage;
		stunned = stun;
		Vector3 away = transform.position - attacker.position;
		away.y = 0;
		if (away.sqrMagnitude > 0)
			transform.position += away.normalized * knockback * 0.02f;
		PlayAnimation(animationHit);
		if (health <= 0)
		{
			health = 0;
			deathMode = 1;
			deathCounter = deathTime;
			PlayAnimation(animationDeath);
			print(gameObject.name + ": defeated");
		}
	}

	public virtual void PlayAnimation(string clip)
	{
		if (animation != null && animation[clip] != null && !animation.IsPlaying(clip))
			animation.CrossFade(clip);
	}
}
