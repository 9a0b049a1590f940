/*
 * Plays a round from standard input: each line becomes the call a hit, pickup or button press
 * would make. After it the program prints the state, lays out a fresh round if a scene load was
 * asked for, or stops when the menu scene is asked for. Buttons act only while their panel is on
 * screen.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: lays out the game scene, runs its frames and turns each typed line into
/// what the player or a button does, then prints the state.
/// </summary>
public static class Program
{
	const string Commands = "commands: hit [AMOUNT], heal AMOUNT, kill, ad, wait SECONDS, revive, norevive, retry, next, skip, skipyes, skipno, continue, rate, ratenever, rateclose";

	static GameOverMenuManager menu;
	static bool roundTimeShown;

	public static void Main (string[] args)
	{
		GameScene.OpenMenu (args.Contains ("free"));
		StartRound ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				// Empty entries are dropped so extra spaces shift no argument; a blank line gives
				// no words, FirstOrDefault gives null and the command list is printed.
				Do (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
			if (SceneManager.requestedScene == "UIScene") {
				Console.WriteLine (MainMenuManager.isGoToGrage ? "UIScene: the garage opens" : "UIScene");
				return;
			}
			// Any other scene, such as the environment Retry or NextLevel asks for, gets a fresh
			// layout, and LayOut clears the request.
			if (SceneManager.requestedScene != null)
				StartRound ();
			else
				Console.WriteLine (Status ());
		}
	}

	static void StartRound ()
	{
		menu = GameScene.LayOut ();
		roundTimeShown = false;
		Console.WriteLine (MConstants.CurrentGameMode == MConstants.GAME_MODES.FREE ? "free mode" : "level " + MConstants.CurrentLevelNumber);
		Console.WriteLine (Status ());
	}

	static void Do (string[] words)
	{
		HudMenuManager hud = HudMenuManager.instance;
		LevelsManager levels = LevelsManager.instance;
		switch (words.FirstOrDefault ()) {
		case "hit":
			levels.PlayPlayerHitSound ();
			if (words.Length > 1)
				hud.doDamage (Number (words [1]));
			else
				hud.doDamage ();
			break;
		case "heal":
			hud.AddHealth (Number (words [1]));
			levels.PlayHealthSound ();
			break;
		case "kill":
			levels.PlayZombieHitSound ();
			hud.EnemyKilled ();
			break;
		case "ad":
			// Makes the next IsReady check on the ad service give true.
			Advertisement.isLoaded = true;
			break;
		case "wait":
			// Frames run in steps of at most 0.1 s so the round time is caught soon after the menu
			// shows: wait 0.25 runs 0.1, 0.1 and 0.05. Zero or negative seconds run nothing.
			float end = Time.time + Number (words [1]);
			while (Time.time < end) {
				SceneManager.Run (Math.Min (0.1f, end - Time.time));
				ShowRoundTime ();
			}
			break;
		case "revive":
			Click (hud.reviveMenu, () => {
				hud.reviveMenu.SetActive (false);
				hud.Revive ();
			});
			break;
		case "norevive":
			Click (hud.reviveMenu, () => {
				hud.reviveMenu.SetActive (false);
				hud.GameOverByNoRevive ();
			});
			break;
		case "retry":
			Click (hud.gameOverMenu, menu.Retry);
			break;
		case "next":
			Click (hud.gameOverMenu, menu.NextLevel);
			break;
		case "continue":
			Click (hud.gameOverMenu, menu.Continue);
			break;
		case "skip":
			Click (menu.skipButton, menu.skipButtonClick);
			break;
		case "skipyes":
			Click (menu.SkipUI, menu.skipLevelYesClick);
			break;
		case "skipno":
			Click (menu.SkipUI, menu.skipLevelNoClick);
			break;
		case "rate":
			Click (menu.RateUsUI, menu.RateUSURL);
			break;
		case "ratenever":
			Click (menu.RateUsUI, menu.NeverShoRateUS);
			break;
		case "rateclose":
			Click (menu.RateUsUI, menu.closeRateUs);
			break;
		default:
			Console.WriteLine (Commands);
			break;
		}
		// Checked after every command so one that ends the round prints its time at once.
		ShowRoundTime ();
	}

	static float Number (string word)
	{
		// Invariant culture, so 2.5 parses with a dot on any machine.
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static void Click (GameObject panel, Action button)
	{
		if (panel.activeSelf)
			button ();
		else
			Console.WriteLine ("not on screen: " + panel.name);
	}

	static void ShowRoundTime ()
	{
		LevelsManager levels = LevelsManager.instance;
		// roundTimeShown, reset in StartRound, keeps this to one print per round; 75.25 seconds
		// print as 1:15.25.
		if (menu.gameObject.activeSelf && !roundTimeShown) {
			roundTimeShown = true;
			levels.SetEndTime ();
			Console.WriteLine ("round time " + menu.FloatToTime (levels.endTime - levels.startTime, "0:00.00"));
		}
	}

	static string Status ()
	{
		HudMenuManager hud = HudMenuManager.instance;
		PlayerData data = PlayerDataController.Instance.playerData;
		GameObject[] panels = { hud.reviveMenu, hud.gameOverMenu, menu.WinUI, menu.FailUI, menu.skipButton, menu.SkipUI, menu.RateUsUI, hud.loading, ObjectPool.instance.pooledObjects [0] };
		string open = string.Join (", ", panels.Where (panel => panel.activeSelf).Select (panel => panel.name));
		// One mark per star: "." with no sprite, "*" for the lit sprite at index 0, "-" otherwise,
		// so two of three stars read "**-".
		string stars = string.Concat (menu.starsList.Select (star => star.sprite == null ? "." : star.sprite == menu.starsSpriteList [0] ? "*" : "-"));
		return $"health {hud.currentHealth} | kills {hud.TotalEnemiesKilled}/{HudMenuManager.TotalEnemiesToKill} | reserve {LevelsManager.instance.reserveEnemiesList.Count} | on screen: {open} | stars {stars} | gold {data.PlayerGold} cash {data.PlayerCash} xp {data.xpoints} | unlocked {data.LastUnlockedLevel} selected {data.currentSelectLevel}";
	}
}
