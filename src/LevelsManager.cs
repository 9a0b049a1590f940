/*
 * Activates the level for the chosen mode and places enemies, spawn effects and health kits around
 * the player. Spawn points come from one shared array, compared by squared distance, and points
 * nearer than about 8.9 units are skipped. SpawnEnemy places an enemy at once but activates it
 * half a second later through a queue. Hit sounds are throttled by time.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelsManager : MonoBehaviour {
	public static LevelsManager instance;
	public Level[] Levels;

	public int totalVehicleReachedBeforePlayer;

	public int PlayerPosition;
	public int PlayerLaps;
	[HideInInspector]
	public float startTime;
	[HideInInspector]
	public float endTime;
	public int currentLevelsNumbersOfLaps = 2;
	public int currentLevel;
	public List<int> ranksList;

	public GameObject freeModeLevel;
	public List<GameObject> reserveEnemiesList;

	public Transform[] survivalModeSpwanPoints;

	[HideInInspector]
	public Transform player;
	public List<GameObject> effects;
	private GameObject particle;

	Transform lastSpawnPoint;
	GameObject enemy;
	Queue<GameObject> spawningEnemies = new Queue<GameObject> ();
	public AudioSource effectAudioSource;
	public AudioClip zombieHitSound;
	public AudioClip playerHitSound;
	public AudioClip healthAudioClip;

	bool isHealthKitShown;
	float hitTime;
	float playerHitTime;

	void Awake ()
	{
		// The reserve starts empty on each load, so SpawnEnemy does nothing until enemies are
		// added.
		reserveEnemiesList = new List<GameObject> ();
		instance = this;
		if (MConstants.CurrentGameMode == MConstants.GAME_MODES.FREE) {
			freeModeLevel.SetActive (true);
		} else {
			// Level numbers count from one, so level 1 activates Levels[0].
			Levels [MConstants.CurrentLevelNumber - 1].gameObject.SetActive (true);
		}
		// Starting at this object's own transform means the first search excludes no spawn point.
		lastSpawnPoint = transform;
	}
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	public void SetStartTime ()
	{
		startTime = Time.time;
	}

	public void SetEndTime ()
	{
		endTime = Time.time;
	}

	public void PlayZombieHitSound ()
	{
		// Plays at most one zombie hit sound per half second, and one player hit sound per 0.8
		// seconds below.
		if (Time.time > hitTime + 0.5f) {
			hitTime = Time.time;
			effectAudioSource.PlayOneShot (zombieHitSound);
		}
	}

	public void PlayPlayerHitSound ()
	{
		if (Time.time > playerHitTime + 0.8f) {
			playerHitTime = Time.time;
			effectAudioSource.PlayOneShot (playerHitSound);
		}
	}

	public void PlayHealthSound ()
	{
		effectAudioSource.PlayOneShot (healthAudioClip);
	}

	public void SpawnEnemy ()
	{
		lastSpawnPoint = GetClosestSpawnPoint (survivalModeSpwanPoints);
		if (lastSpawnPoint && reserveEnemiesList.Count > 0) {
			// The enemy leaves the reserve list and takes the spawn point now, and ActiveEnemy shows
			// it 0.5 seconds later, after the spawn effect has shown.
			Invoke ("ActiveEnemy", 0.5f);
			enemy = reserveEnemiesList [0];
			reserveEnemiesList.Remove (enemy);
			enemy.transform.position = lastSpawnPoint.position;
			spawningEnemies.Enqueue (enemy);

			// Each spawn takes the front effect out of the list, so the list needs an entry for
			// every spawn.
			particle = effects [0];
			effects.Remove (particle);
			particle.transform.position = new Vector3 (lastSpawnPoint.position.x, -0.3f, lastSpawnPoint.position.z);
			particle.SetActive (true);
		}
	}

	/// <summary>
	/// The queue pairs each delayed call with its own enemy, because the enemy field is overwritten
	/// by every SpawnEnemy call in between.
	/// </summary>
	void ActiveEnemy ()
	{
		enemy = spawningEnemies.Dequeue ();
		enemy.SetActive (true);
	}

	/// <summary>
	/// Returns the nearest point whose squared distance exceeds 80 and which is not the last spawn
	/// point, or null if none qualifies. Example: points 5, 12 and 20 units away give 25, 144 and
	/// 400; 25 is too close, so the 12-unit point wins.
	/// </summary>
	Transform GetClosestSpawnPoint (Transform[] spawnPoints)
	{
		Transform closestTarget = null;
		float closestDistanceSqr = Mathf.Infinity;
		Vector3 currentPosition = player.position;
		foreach (Transform potentialTarget in spawnPoints) {
			Vector3 directionToTarget = potentialTarget.position - currentPosition;
			float dSqrToTarget = directionToTarget.sqrMagnitude;
			if (potentialTarget.Equals (lastSpawnPoint) == false && dSqrToTarget < closestDistanceSqr && dSqrToTarget > 80) {
				closestDistanceSqr = dSqrToTarget;
				closestTarget = potentialTarget;
			}
		}
		return closestTarget;
	}

	Transform GetSpawnPointInFront (Transform[] spawnPoints)
	{
		Transform target = null;
		float closestDistanceSqr = Mathf.Infinity;
		Vector3 currentPosition = player.position;
		foreach (Transform spawnPoint in spawnPoints) {
			Vector3 directionToTarget = spawnPoint.position - currentPosition;
			float dSqrToTarget = directionToTarget.sqrMagnitude;
			if (dSqrToTarget < closestDistanceSqr && dSqrToTarget > 80) {
				Vector3 targetDir = spawnPoint.position - player.position;
				float angle = Vector3.Angle (targetDir, player.forward);
				// Only points within 40 degrees of the player's forward direction count.
				if (angle < 40) {
					closestDistanceSqr = dSqrToTarget;
					target = spawnPoint;
				}
			}
		}
		return target;
	}

	public void SpawnHealthKit ()
	{
		// Nothing in this class clears the flag, so this places at most one kit per scene load.
		if (!isHealthKitShown) {
			Transform bestHealthPointTarget = GetSpawnPointInFront (survivalModeSpwanPoints);
			if (bestHealthPointTarget == null) {
				bestHealthPointTarget = GetClosestSpawnPoint (survivalModeSpwanPoints);
			}
			if (bestHealthPointTarget) {
				isHealthKitShown = true;
				GameObject healthPack = ObjectPool.instance.GetObjectForType ("HealthPack", true);
				healthPack.transform.position = new Vector3 (bestHealthPointTarget.position.x, 0, bestHealthPointTarget.position.z);
			}
		}
	}
}
