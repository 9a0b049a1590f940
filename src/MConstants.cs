/*
 * Static state shared across scenes: current level and mode, the win and game-over flags, scene
 * names Retry picks by environment, the top level number and the rating address.
 */
using UnityEngine;

public class MConstants : MonoBehaviour {

	public static int CurrentLevelNumber = 1;

	public static bool isPlayerWin = false;
	public static bool isTimeOver = false;
	public static bool isGameOver = false;

	public static string Env_1 = "Zombie_Smash_Env";
	public static string Env_2 = "Zombie_Smash_Env";
	public static string Env_3 = "Zombie_Smash_Env";

	public static string RATE_US = "https://play.google.com/store/apps/details?id=com.teldezo.zombiedrive.drift.smasher";
	public static int MaxLevelNumbers = 15;

	public static GAME_MODES CurrentGameMode = GAME_MODES.LEVEL;

	public enum GAME_MODES
	{
		FREE,
		LEVEL,
	};
}
