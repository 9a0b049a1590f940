/*
 * Builds in code the objects a round needs, in place of scene files. OpenMenu adds the three
 * long-lived singletons, PlayerDataController first because its Awake loads the save that the next
 * lines read. It then copies the selected level and mode into MConstants. LayOut wires each
 * component through Add, which sets the fields while the object is switched off and only then
 * switches it on, so every Awake, OnEnable and Start already sees its references. It ends with a
 * zero-length run so pending Starts fire, then records the round's start time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Lays out what the editor would: the objects that the menu scene keeps alive, then the game scene
/// with its fields set before each object is switched on.
/// </summary>
public static class GameScene
{
	public static void OpenMenu (bool freeMode)
	{
		new GameObject ("PlayerDataController").AddComponent<PlayerDataController> ();
		new GameObject ("AdsManager").AddComponent<AdsManager> ();
		new GameObject ("UnityAnalytics").AddComponent<UnityAnalyticsScript> ();
		MConstants.CurrentLevelNumber = PlayerDataController.Instance.playerData.currentSelectLevel;
		MConstants.CurrentGameMode = freeMode ? MConstants.GAME_MODES.FREE : MConstants.GAME_MODES.LEVEL;
		// The time the player spends in the menu before the round.
		SceneManager.Run (1);
	}

	public static GameOverMenuManager LayOut ()
	{
		// Program lays out a new round whenever this is non-null after a command, so a request
		// left from the last load must not survive the layout.
		SceneManager.requestedScene = null;
		RCC_CarController car = Add<RCC_CarController> ("car", c => {
			c.gameObject.tag = "Player";
			c.gameObject.AddComponent<Rigidbody> ();
		});
		// Created switched off (last argument), so its scripts stay asleep until the game-over
		// screen is shown.
		GameOverMenuManager menu = Add<GameOverMenuManager> ("game over", m => {
			m.WinUI = Panel ("win");
			m.FailUI = Panel ("fail");
			m.SkipUI = Panel ("skip panel");
			m.skipButton = Panel ("skip button");
			m.RateUsUI = Panel ("rate us");
			m.miniMap = new GameObject ("mini map");
			m.currentCarController = Add<RCC_DashboardInputs> ("dashboard", d => d.currentCarController = car);
			m.rcMobileButton = Add<RCC_MobileButtons> ("mobile buttons");
			m.goldReward = Add<Text> ("gold reward");
			m.freeMode = Add<Text> ("free mode gold");
			m.starsList = new [] { Add<Image> ("star 1"), Add<Image> ("star 2"), Add<Image> ("star 3") };
			m.starsSpriteList = new [] { new Sprite { name = "star" }, new Sprite { name = "no star" } };
		}, false);
		Add<HudMenuManager> ("HUD", h => {
			h.gameOverMenu = menu.gameObject;
			h.PlayerHealth = Add<Image> ("health bar");
			h.loading = Panel ("loading");
			h.BlackCurtain = Panel ("curtain");
			h.reviveMenu = Panel ("revive");
			h.canvas = h.gameObject.AddComponent<Canvas> ();
		});
		Level[] levels = new Level [MConstants.MaxLevelNumbers];
		for (int i = 0; i < levels.Length; i++)
			levels [i] = Add<Level> ("level " + (i + 1), null, false);
		Add<LevelsManager> ("LevelsManager", l => {
			l.Levels = levels;
			l.freeModeLevel = Panel ("free mode level");
			l.survivalModeSpwanPoints = new [] { Place (0, 5), Place (0, 20), Place (15, 0), Place (-10, -10), Place (30, 30) };
			l.effects = new List<GameObject> { Panel ("spawn effect"), Panel ("spawn effect") };
			l.effectAudioSource = l.gameObject.AddComponent<AudioSource> ();
			l.zombieHitSound = new AudioClip { name = "zombie hit" };
			l.playerHitSound = new AudioClip { name = "player hit" };
			l.healthAudioClip = new AudioClip { name = "health" };
		});
		Add<ObjectPool> ("ObjectPool", p => p.pooledObjects = new List<GameObject> { Panel ("HealthPack") });
		// With 120 seconds, Timer gives 3 stars if more than 80 are left at the win, 2 if more
		// than 40, else 1.
		Add<Timer> ("Timer", t => t.levelTime = 120);
		GameObject zombie = new GameObject ("zombie");
		zombie.AddComponent<EnemyScript> ();
		// Spawner i sits at x = 6i − 12, z = 30, so x runs from −12 to 12. Spawners 3 and 4 are
		// reserves, 1 and 3 run, and speed is 2 + i, so spawner 3 is a running reserve at x 6 with
		// speed 5. The lambda runs inside Add before i moves on, so each spawner sees its own i.
		for (int i = 0; i < 5; i++)
			Add<EnemySelfCreater> ("enemy spawn " + (i + 1), e => {
				e.enemy = zombie;
				e.isReserveEnemy = i >= 3;
				e.isRunningMode = i % 2 == 1;
				e.SpeedMoveSpeed = 2 + i;
				e.transform.position = new Vector3 (6 * i - 12, 0, 30);
			});
		SceneManager.Run (0);
		LevelsManager.instance.SetStartTime ();
		return menu;
	}

	static T Add<T> (string name, Action<T> wire = null, bool active = true) where T : Component, new ()
	{
		GameObject holder = Panel (name);
		T component = holder.AddComponent<T> ();
		wire?.Invoke (component);
		holder.SetActive (active);
		return component;
	}

	static GameObject Panel (string name)
	{
		GameObject panel = new GameObject (name);
		panel.SetActive (false);
		return panel;
	}

	static Transform Place (float x, float z)
	{
		Transform point = new GameObject ("spawn point").transform;
		point.position = new Vector3 (x, 0, z);
		return point;
	}
}
