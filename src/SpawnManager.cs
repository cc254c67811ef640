using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps the live enemies (every object tagged "Enemy") in enemies, and the spawn point whose wave
/// is on in currentSpawnPoint until all of that wave are dead.
/// </summary>
[System.Serializable]
public class SpawnManager : MonoBehaviour
{
	public static GameObject[] enemies;
	public SpawnPoint currentSpawnPoint;

	public virtual void Awake()
	{
		enemies = new GameObject[0];
	}

	public virtual void Update()
	{
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		if (currentSpawnPoint != null && currentSpawnPoint.WaveIsOver())
		{
			print(gameObject.name + ": wave of " + currentSpawnPoint.gameObject.name + " is over");
			currentSpawnPoint = null;
		}
	}

	/// <summary>
	/// After the player's death: the wave under way is called off (its enemies go and its spawn
	/// point waits for the player again), then the player goes on from spawn.
	/// </summary>
	public virtual IEnumerator Respawn(Transform spawn)
	{
		if (currentSpawnPoint != null)
		{
			currentSpawnPoint.CallOff();
			currentSpawnPoint = null;
		}
		print(gameObject.name + ": player respawned at " + spawn.name);
		yield return null;
	}
}
