using UnityEngine;

/// <summary>
/// Takes the player's hits for the enemy or breakable it is on. An enemy (an AI_Controller_Simple
/// on the same object) gets the hit with its knockback and stun; a breakable loses health itself
/// and breaks at 0. HitBufferDistance widens the player's reach for this object.
/// </summary>
[System.Serializable]
public class DamageReciever : MonoBehaviour
{
	public float HitBufferDistance;
	public float health = 1f;

	public virtual void transferDamage(float damage, Transform attacker, bool b, float knockback, float stun)
	{
		AI_Controller_Simple enemy = (AI_Controller_Simple)GetComponent(typeof(AI_Controller_Simple));
		if (enemy != null)
		{
			enemy.TakeHit(damage, attacker, knockback, stun);
			return;
		}
		health -= damage;
		if (health <= 0)
		{
			print(gameObject.name + ": broken");
			Destroy(gameObject);
		}
	}
}
