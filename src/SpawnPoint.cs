using UnityEngine;

/// <summary>
/// A spawn zone: once the player comes within triggerDistance, it creates its wave of enemies
/// around itself and is the SpawnManager's current spawn point until they are all dead.
/// </summary>
[System.Serializable]
public class SpawnPoint : MonoBehaviour
{
	public GameObject[] enemyPrefabs;
	public float triggerDistance = 10f;
	public float spread = 2f;
	public bool hasSpawned;
	private GameObject[] wave = new GameObject[0];
	private Transform thePlayer;
	private SpawnManager theSpawnManager;

	public virtual void Start()
	{
		if (GameObject.Find("Player") != null)
			thePlayer = GameObject.Find("Player").transform;
		theSpawnManager = (SpawnManager)GameObject.Find("SpawnManager").GetComponent(typeof(SpawnManager));
	}

	public virtual void Update()
	{
		if (hasSpawned || thePlayer == null || theSpawnManager.currentSpawnPoint != null)
			return;
		if (Vector3.Distance(thePlayer.position, transform.position) <= triggerDistance)
			Spawn();
	}

	public virtual void Spawn()
	{
		hasSpawned = true;
		wave = new GameObject[enemyPrefabs.Length];
		for (int i = 0; i < enemyPrefabs.Length; i++)
		{
			float angle = i * Mathf.PI * 2f / enemyPrefabs.Length;
			Vector3 place = transform.position + new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * spread;
			wave[i] = (GameObject)Instantiate(enemyPrefabs[i], place, transform.rotation);
		}
		theSpawnManager.currentSpawnPoint = this;
		print(gameObject.name + ": spawned " + wave.Length + " enemies");
	}

	public virtual bool WaveIsOver()
	{
		foreach (GameObject enemy in wave)
			if (enemy != null)
				return false;
		return true;
	}

	/// <summary>
	/// Removes what is left of the wave and waits for the player to come near again.
	/// </summary>
	public virtual void CallOff()
	{
		foreach (GameObject enemy in wave)
			if (enemy != null)
				Destroy(enemy);
		wave = new GameObject[0];
		hasSpawned = false;
	}
}
