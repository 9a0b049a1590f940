/*
 * Tracks the player's health in a gameplay scene and decides how a run ends. Damage lowers health
 * and redraws the bar, and reaching zero marks a loss and calls GameOver. GameOver offers a revive
 * when an ad is ready, otherwise it shows the game-over panel. Kill counts lead to GameComplete
 * for the win path.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HudMenuManager: MonoBehaviour {
	[HideInInspector]
	public float currentHealth = MAX_HEALTH;
	public GameObject gameOverMenu;


	public GameObject loading;
	public GameObject BlackCurtain;
	public GameObject reviveMenu;

	public const float MAX_HEALTH = 100;
	public static HudMenuManager instance;
	public static float Damage = 20;
	public static int TotalEnemiesToKill;
	[HideInInspector]
	public int TotalEnemiesKilled;
	public Image PlayerHealth;
	public Canvas canvas;

	bool isDamageEnabled = true;
   
	bool isHealthKitShown;

	void Awake ()
	{
		TotalEnemiesToKill = 0;
		instance = this;
		MConstants.isGameOver = false;
		refreshHealth ();
        updatePos(1);
		isDamageEnabled = true;
	}

	/// <summary>
	/// Below 50 health each refresh asks LevelsManager for a kit. At full health, as in Awake, this
	/// branch is skipped.
	/// </summary>
	void refreshHealth ()
	{
        PlayerHealth.fillAmount = currentHealth / MAX_HEALTH;
		//when health is lessthan 50 spawn first aid kits
		if (currentHealth < 50)
			LevelsManager.instance.SpawnHealthKit ();
	}

	/// <summary>
	/// Damage is disabled before GameOver, so later hits cannot trigger it again until Revive
	/// re-enables damage.
	/// </summary>
	public void doDamage ()
	{
		if (isDamageEnabled) {
			currentHealth -= 2f;
			refreshHealth ();
			if (currentHealth <= 0) {
				isDamageEnabled = false;
				MConstants.isPlayerWin = false;
				instance.GameOver ();
			}
		}
	}

	public void AddHealth (float health)
	{
		currentHealth += health;
		refreshHealth ();
	}

	public void doDamage (float pDamage)
	{
		if (isDamageEnabled) {
			currentHealth -= pDamage;
			refreshHealth ();
			if (currentHealth <= 0) {
				isDamageEnabled = false;
				MConstants.isPlayerWin = false;
				instance.GameOver ();
			}
		}
	}

	public void GameOver ()
	{
		if (!MConstants.isPlayerWin && AdsManager.instance != null && AdsManager.instance.isAdReady ()) {
			reviveMenu.SetActive (true);
		} else {
			MConstants.isGameOver = true;
			AdsManager.isRevive = false;
			gameOverMenu.SetActive (true);
		}
	}

	public void GameOverByNoRevive ()
	{
		MConstants.isGameOver = true;
		gameOverMenu.SetActive (true);
	}

	public void WrongWay ()
	{
	}

	public void RightWay ()
	{
	}

	public void LapComplete ()
	{
	}

	public void LapCompleteRemove ()
	{
	}

    public void updatePos (int pos)
    {
    }

	public void EnemyKilled ()
	{
		TotalEnemiesKilled++;

		// Level mode completes once kills reach the target; free mode never completes here and
		// always spawns a replacement.
		if (TotalEnemiesKilled >= TotalEnemiesToKill && MConstants.CurrentGameMode != MConstants.GAME_MODES.FREE) {
			GameComplete ();
		} else {
			LevelsManager.instance.SpawnEnemy ();
		}

	}

	void FreezeVehicle ()
	{
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		if (player) {
			player.GetComponent<Rigidbody>().isKinematic = true;
		}
	}

	/// <summary>
	/// The win flag is set first, so the delayed GameOver skips the revive offer. The vehicle turns
	/// kinematic at 1.5 seconds and the panel opens at 4.
	/// </summary>
	public void GameComplete ()
	{
		MConstants.isPlayerWin = true;
		MConstants.isGameOver = true;
		Invoke ("FreezeVehicle", 1.5f);
		Invoke ("GameOver", 4f);
	}

	/// <summary>
	/// Damage returns two seconds after revival, so the revived player takes no hits at first.
	/// </summary>
	public void Revive ()
	{
		AdsManager.isRevive = false;
		currentHealth = MAX_HEALTH;
		refreshHealth ();
		Timer.Instance.resetTime ();
		MConstants.isGameOver = false;

		Time.timeScale = 1f;
		Invoke ("EnableDamage", 2f);
	}

	void EnableDamage ()
	{
		isDamageEnabled = true;
	}
}
