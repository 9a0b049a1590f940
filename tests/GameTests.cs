/*
 * Runs whole rounds through the stubs with xUnit. Begin points the save path at a new temp folder,
 * so each call starts a fresh player. It clears the scene, ad flag and ad log, then opens the menu
 * and lays out a round at the given level and gold. Time moves only inside SceneManager.Run, so
 * tests step the clock past each Invoke deadline by exact amounts.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
	static PlayerData Data => PlayerDataController.Instance.playerData;
	static HudMenuManager Hud => HudMenuManager.instance;
	static LevelsManager Levels => LevelsManager.instance;

	static GameOverMenuManager Begin (bool free = false, int level = 1, int gold = 0)
	{
		Application.persistentDataPath = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
		// An empty scene name empties the objects, pending Starts and Invokes left by the previous
		// test; LayOut then clears the request.
		Application.LoadLevel ("");
		Advertisement.isLoaded = false;
		Advertisement.log.Clear ();
		GameScene.OpenMenu (free);
		Data.LastUnlockedLevel = Data.currentSelectLevel = MConstants.CurrentLevelNumber = level;
		Data.PlayerGold = gold;
		return GameScene.LayOut ();
	}

	static void Win ()
	{
		Hud.GameComplete ();
		SceneManager.Run (4.1f);
	}

	[Fact]
	public void RoundStartSwitchesOnTheLevelAndSpawnsEnemies ()
	{
		Begin (level: 2);
		Assert.Equal (new [] { false, true, false }, Levels.Levels.Take (3).Select (level => level.gameObject.activeSelf));
		Assert.False (Levels.freeModeLevel.activeSelf);
		Assert.Equal (5, HudMenuManager.TotalEnemiesToKill);
		GameObject reserve = Assert.Single (Levels.reserveEnemiesList.Take (1));
		// Spawners 3 and 4 are the reserves and stay off. The first is spawner 3: x = 6·3 − 12 =
		// 6, one unit above its spawner, running since 3 is odd, with speed 2 + 3 = 5.
		Assert.Equal (2, Levels.reserveEnemiesList.Count (enemy => !enemy.activeSelf));
		Assert.Equal (new Vector3 (6, 1, 30), reserve.transform.position);
		Assert.True (reserve.GetComponent<EnemyScript> ().isRunningMode);
		Assert.Equal (5, reserve.GetComponent<EnemyScript> ().SpeedMoveSpeed);
	}

	[Fact]
	public void DamagePlacesOneHealthPackAheadAndLosesAtZero ()
	{
		GameOverMenuManager menu = Begin ();
		GameObject pack = ObjectPool.instance.pooledObjects [0];
		Hud.doDamage ();
		Hud.doDamage (47);
		// The bar moves 0.01 per point (30 damage then 20 healing read 0.9 below), so 0.51 means
		// the default hit took 2: 100 − 2 − 47.
		Assert.Equal (0.51f, Hud.PlayerHealth.fillAmount);
		Assert.False (pack.activeSelf);
		// Dropping from 51 to 49 places the health pack at (0, 0, 20), ahead of the car, which
		// sits at the origin facing +z.
		Hud.doDamage ();
		Assert.True (pack.activeSelf);
		Assert.Equal (new Vector3 (0, 0, 20), pack.transform.position);
		// No ad is loaded, so zero health goes straight to the fail screen without the revive
		// menu, and later hits keep health at 0.
		Hud.doDamage (49);
		Assert.True (menu.FailUI.activeSelf);
		Hud.doDamage ();
		Assert.Equal (0, Hud.currentHealth);
		Assert.False (Hud.reviveMenu.activeSelf);
	}

	[Fact]
	public void HealthPackFallsBackToTheNearestPointWhenNoneIsAhead ()
	{
		Begin ();
		// Facing −z, (−10, −10) is the only spawn point in front of the car; the 60 damage drops
		// health to 40.
		GameObject.FindGameObjectWithTag ("Player").transform.forward = new Vector3 (0, 0, -1);
		Hud.doDamage (60);
		Assert.Equal (new Vector3 (-10, 0, -10), ObjectPool.instance.pooledObjects [0].transform.position);
	}

	[Fact]
	public void HealthPickupRaisesTheBarWithItsSound ()
	{
		Begin ();
		Hud.doDamage (30);
		Hud.AddHealth (20);
		Assert.Equal (0.9f, Hud.PlayerHealth.fillAmount);
		Levels.PlayHealthSound ();
		Assert.Equal ("health", Levels.effectAudioSource.played.Single ().name);
	}

	[Fact]
	public void KillsBringInReserveEnemiesAwayFromThePlayerAndTheLastKillWins ()
	{
		GameOverMenuManager menu = Begin ();
		GameObject first = Levels.reserveEnemiesList [0], second = Levels.reserveEnemiesList [1], effect = Levels.effects [0];
		Hud.EnemyKilled ();
		// After 0.4 s the kill's effect sits at the chosen point, 0.3 below ground, with the enemy
		// still off; by 0.6 s the enemy stands there and is on.
		SceneManager.Run (0.4f);
		Assert.False (first.activeSelf);
		Assert.Equal (new Vector3 (-10, -0.3f, -10), effect.transform.position);
		SceneManager.Run (0.2f);
		Assert.Equal (new Vector3 (-10, 0, -10), first.transform.position);
		Assert.True (first.activeSelf);
		Hud.EnemyKilled ();
		SceneManager.Run (0.6f);
		Assert.Equal (new Vector3 (15, 0, 0), second.transform.position);
		Hud.EnemyKilled ();
		Hud.EnemyKilled ();
		Hud.EnemyKilled ();
		Rigidbody car = GameObject.FindGameObjectWithTag ("Player").GetComponent<Rigidbody> ();
		// The last three kills make 5 of 5. The car turns kinematic between 1.4 and 1.6 s, and the
		// win screen appears between 3.9 and 4.1 s.
		SceneManager.Run (1.4f);
		Assert.False (car.isKinematic);
		SceneManager.Run (0.2f);
		Assert.True (car.isKinematic);
		SceneManager.Run (2.3f);
		Assert.False (menu.gameObject.activeSelf);
		SceneManager.Run (0.2f);
		Assert.True (menu.WinUI.activeSelf);
		Begin ();
		GameObject[] reserve = Levels.reserveEnemiesList.ToArray ();
		Hud.EnemyKilled ();
		Hud.EnemyKilled ();
		SceneManager.Run (0.6f);
		Assert.All (reserve, enemy => Assert.True (enemy.activeSelf));
		Assert.NotEqual (reserve [0].transform.position, reserve [1].transform.position);
	}

	[Fact]
	public void FreeModeStartsTheFreeLevelAndNeverEndsByKills ()
	{
		GameOverMenuManager menu = Begin (free: true);
		Assert.True (Levels.freeModeLevel.activeSelf);
		Assert.False (Levels.Levels [0].gameObject.activeSelf);
		// Six kills, one more than the spawners, and five more seconds never bring the game-over
		// menu in free mode.
		for (int kill = 0; kill < 6; kill++) {
			Hud.EnemyKilled ();
			SceneManager.Run (1);
		}
		SceneManager.Run (5);
		Assert.False (menu.gameObject.activeSelf);
	}

	[Fact]
	public void HitSoundsAreRateLimited ()
	{
		Begin ();
		Levels.PlayZombieHitSound ();
		Levels.PlayZombieHitSound ();
		Levels.PlayPlayerHitSound ();
		SceneManager.Run (0.6f);
		Levels.PlayZombieHitSound ();
		Levels.PlayPlayerHitSound ();
		SceneManager.Run (0.6f);
		Levels.PlayPlayerHitSound ();
		// The second zombie hit at the same moment is dropped, and the player hit has its own
		// limit. The last player hit, 0.6 s on, is expected to stay silent.
		Assert.Equal (new [] { "zombie hit", "player hit", "zombie hit", "player hit" }, Levels.effectAudioSource.played.Select (clip => clip.name));
	}

	[Fact]
	public void ReviveGivesHealthAndTimeBackAndHitsCountAgainAfterTwoSeconds ()
	{
		GameOverMenuManager menu = Begin ();
		SceneManager.Run (50);
		Advertisement.isLoaded = true;
		Hud.doDamage (100);
		// With an ad loaded and 50 s gone, zero health offers the revive menu instead of the
		// game-over screen.
		Assert.True (Hud.reviveMenu.activeSelf);
		Assert.False (menu.gameObject.activeSelf);
		Hud.Revive ();
		MConstants.isPlayerWin = true;
		// Three stars need over 80 of 120 seconds left, which after 50 seconds of play needs
		// Revive to have given time back.
		Assert.Equal (3, Timer.Instance.getStars ());
		SceneManager.Run (1.9f);
		Hud.doDamage ();
		// Revive fills the bar and a hit 1.9 s later does nothing; at 2.1 s a hit counts again.
		Assert.Equal (1, Hud.PlayerHealth.fillAmount);
		SceneManager.Run (0.2f);
		Hud.doDamage (100);
		Assert.Equal (0, Hud.currentHealth);
		Hud.GameOverByNoRevive ();
		Assert.True (menu.FailUI.activeSelf);
	}

	[Fact]
	public void GameOverScreenStopsTheCarRewardsShowsStarsUnlocksAndSaves ()
	{
		GameOverMenuManager menu = Begin ();
		RCC_CarController car = menu.currentCarController.currentCarController;
		car.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 9);
		Win ();
		Assert.False (car.canControl);
		// The game-over screen brakes the car through both flags, takes control away and zeroes
		// its velocity.
		Assert.True (car.isHandBreakByGameOver && menu.rcMobileButton.isHandBreakByGameOver);
		Assert.Equal (Vector3.zero, car.GetComponent<Rigidbody> ().velocity);
		Assert.InRange (int.Parse (menu.goldReward.text), 100, 149);
		Assert.InRange (Data.PlayerCash, 500, 999);
		Assert.InRange (Data.xpoints, 200, 299);
		Assert.False (menu.RateUsUI.activeSelf);
		SceneManager.Run (1);
		// Stars light one per second: one after 1 s, all three after 2 s for a quick win.
		Assert.Equal (new [] { "star", null, null }, menu.starsList.Select (star => star.sprite?.name));
		SceneManager.Run (1);
		Assert.All (menu.starsList, star => Assert.Equal ("star", star.sprite.name));
		Assert.Equal ("banner hidden", Advertisement.log.Single ());
		Assert.Equal ("LevelEnd Level=1 WinOrLoose=Won", Analytics.events.Last ());
		int gold = Data.PlayerGold;
		// OpenMenu adds a new PlayerDataController that reads the file in the same temp folder, so
		// these show the win saved the next selection, three stars and the gold.
		GameScene.OpenMenu (false);
		Assert.Equal (2, MConstants.CurrentLevelNumber);
		Assert.Equal (3, Data.StarsList [0]);
		Assert.Equal (gold, Data.PlayerGold);
	}

	[Fact]
	public void StoredStarsChangeOnlyWhenBeaten ()
	{
		GameOverMenuManager menu = Begin ();
		Data.StarsList [0] = 2;
		// Ninety seconds pass first so the win comes late; the stored 2 is expected to stay and
		// two stars to show.
		SceneManager.Run (90);
		Win ();
		SceneManager.Run (2);
		Assert.Equal (2, Data.StarsList [0]);
		Assert.Equal (new [] { "star", "star", "no star" }, menu.starsList.Select (star => star.sprite.name));
	}

	[Fact]
	public void LossGivesGoldOnlyInFreeMode ()
	{
		GameOverMenuManager menu = Begin (free: true);
		Hud.doDamage (100);
		Assert.InRange (int.Parse (menu.freeMode.text), 20, 49);
		menu = Begin ();
		Hud.doDamage (100);
		Assert.Equal ("0", menu.goldReward.text);
		Assert.Equal (1, Data.LastUnlockedLevel);
	}

	[Fact]
	public void RetryKeepsTheLevelInRangeAndReloadsTheEnvironmentWithAReadyAd ()
	{
		GameOverMenuManager menu = Begin ();
		// A level number past the last is brought back to the last on retry; environment 4 asks
		// for no scene.
		MConstants.CurrentLevelNumber = MConstants.MaxLevelNumbers + 1;
		Data.CurrentEnvironment = 4;
		menu.Retry ();
		Assert.Equal (MConstants.MaxLevelNumbers, MConstants.CurrentLevelNumber);
		Assert.Null (SceneManager.requestedScene);
		Data.CurrentEnvironment = 2;
		Advertisement.isLoaded = true;
		menu.Retry ();
		Assert.Equal (MConstants.Env_2, SceneManager.requestedScene);
		Assert.Equal ("ad shown", Advertisement.log.Single ());
	}

	[Fact]
	public void NextLevelLoadsTheNextUnlockedLevelOrTheSameOne ()
	{
		GameOverMenuManager menu = Begin ();
		Win ();
		menu.NextLevel ();
		Assert.Equal (MConstants.Env_1, SceneManager.requestedScene);
		menu = GameScene.LayOut ();
		Assert.True (Levels.Levels [1].gameObject.activeSelf);
		menu.NextLevel ();
		Assert.Equal (2, MConstants.CurrentLevelNumber);
		menu = Begin (level: 3);
		MConstants.CurrentLevelNumber = Data.currentSelectLevel = 1;
		Win ();
		menu.NextLevel ();
		Assert.Equal (2, Data.currentSelectLevel);
	}

	[Fact]
	public void SkipIsOfferedOnlyAfterLosingTheFurthestLevelWith500Gold ()
	{
		// The skip button needs a loss on the furthest unlocked level, below the last, with at
		// least 500 gold; each of the first three rounds misses one condition.
		GameOverMenuManager menu = Begin (gold: 499);
		Hud.doDamage (100);
		Assert.False (menu.skipButton.activeSelf);
		menu = Begin (level: MConstants.MaxLevelNumbers, gold: 500);
		Win ();
		Assert.False (menu.skipButton.activeSelf);
		menu = Begin (level: 2, gold: 500);
		MConstants.CurrentLevelNumber = 1;
		Hud.doDamage (100);
		Assert.False (menu.skipButton.activeSelf);
		menu = Begin (gold: 500);
		Hud.doDamage (100);
		Assert.True (menu.skipButton.activeSelf);
		menu.skipButtonClick ();
		menu.skipLevelNoClick ();
		Assert.False (menu.SkipUI.activeSelf);
		menu.skipButtonClick ();
		// Yes spends the 500, unlocks and selects level 2 and loads Env_1; OpenMenu rereads the
		// save and still finds 2.
		menu.skipLevelYesClick ();
		Assert.False (menu.SkipUI.activeSelf);
		Assert.Equal (0, Data.PlayerGold);
		Assert.Equal (2, Data.LastUnlockedLevel);
		Assert.Equal (2, MConstants.CurrentLevelNumber);
		Assert.Equal (MConstants.Env_1, SceneManager.requestedScene);
		GameScene.OpenMenu (false);
		Assert.Equal (2, Data.LastUnlockedLevel);
		menu = Begin (level: MConstants.MaxLevelNumbers, gold: 500);
		Hud.doDamage (100);
		menu.skipButtonClick ();
		menu.skipLevelYesClick ();
		Assert.Equal (MConstants.MaxLevelNumbers, Data.LastUnlockedLevel);
	}

	[Fact]
	public void ContinueGoesBackToTheGarage ()
	{
		GameOverMenuManager menu = Begin ();
		MainMenuManager.isGoToGrage = false;
		// Continue asks for the menu scene with the garage flag set, which ends Program's loop.
		menu.Continue ();
		Assert.Equal ("UIScene", SceneManager.requestedScene);
		Assert.True (MainMenuManager.isGoToGrage);
	}

	[Fact]
	public void OnlyAWinOfTheFurthestLevelUnlocksAndEveryThirdAsksForARating ()
	{
		GameOverMenuManager menu = Begin (level: 2);
		// A win unlocks only when the played level is the furthest unlocked one and not the last.
		MConstants.CurrentLevelNumber = 1;
		Win ();
		Assert.Equal (2, Data.LastUnlockedLevel);
		menu = Begin (level: MConstants.MaxLevelNumbers);
		Win ();
		Assert.Equal (MConstants.MaxLevelNumbers, Data.LastUnlockedLevel);
		menu = Begin (level: 2);
		Win ();
		Assert.Equal (3, Data.LastUnlockedLevel);
		menu.closeRateUs ();
		Assert.False (menu.RateUsUI.activeSelf);
		// Begin's fresh save clears the never-ask choice, so the win at level 5, unlocking 6, asks
		// again.
		menu.NeverShoRateUS ();
		Assert.True (Data.isRateUSDone);
		menu = Begin (level: 5);
		Win ();
		Assert.True (menu.RateUsUI.activeSelf);
		menu.RateUSURL ();
		Assert.Equal (MConstants.RATE_US, Application.openedURL);
		Data.LastUnlockedLevel = Data.currentSelectLevel = MConstants.CurrentLevelNumber = 8;
		// Retry then a new layout replays level 8; after rating, the win unlocking 9 is expected
		// not to ask.
		menu.Retry ();
		menu = GameScene.LayOut ();
		Win ();
		Assert.Equal (9, Data.LastUnlockedLevel);
		Assert.False (menu.RateUsUI.activeSelf);
	}

	[Fact]
	public void RoundTimeIsRecordedAndFormatted ()
	{
		GameOverMenuManager menu = Begin ();
		SceneManager.Run (75.25f);
		Levels.SetEndTime ();
		Assert.Equal (75.25f, Levels.endTime - Levels.startTime, 2);
		// 75.25 s is 1 min 15.25 s. The "00.00" pattern gives seconds and hundredths, 15:25, and
		// an unknown pattern gives "error".
		Assert.Equal ("1:15.25", menu.FloatToTime (75.25f, "0:00.00"));
		Assert.Equal ("15:25", menu.FloatToTime (75.25f, "00.00"));
		Assert.Equal ("error", menu.FloatToTime (75.25f, "0:00"));
	}
}
