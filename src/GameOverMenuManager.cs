/*
 * Runs when the game-over panel is enabled: it stops the car and shows the win or fail panel. It
 * then rolls random rewards, keeps the best star count, unlocks the next level on a frontier win,
 * and saves and logs the result. Star images fill in afterwards through a self-rescheduling Invoke
 * chain. The button handlers either reload gameplay through Retry (retry, next level, paid skip)
 * or load the menu scene, reading and writing MConstants' static level state alongside the saved
 * player data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using System;

public class GameOverMenuManager: MonoBehaviour {

	public GameObject WinUI, FailUI, SkipUI;

	public GameObject skipButton;
	public GameObject RateUsUI;
	public RCC_DashboardInputs currentCarController;

	string winOrLose = string.Empty;
	int starsCount = 0;
	public Text goldReward;
	public Text freeMode;
	public RCC_MobileButtons rcMobileButton;

	public GameObject miniMap;
	public Image[] starsList;
	public Sprite[] starsSpriteList;

	/// <summary>
	/// Saved-data index of the level just played. It is taken before a win can advance
	/// currentSelectLevel, so setStars reads the finished level's stars and not the next level's.
	/// </summary>
	int lastLevelIndex;

	void OnEnable ()
	{
        starsCount = 0;
        HudMenuManager.instance.LapCompleteRemove();
		rcMobileButton.isHandBreakByGameOver = true;
		currentCarController.currentCarController.isHandBreakByGameOver = true;
		currentCarController.currentCarController.canControl = false;
		if (currentCarController.currentCarController.GetComponent<Rigidbody>())
			currentCarController.currentCarController.GetComponent<Rigidbody>().velocity = Vector3.zero;

		// Integer Random.Range excludes its upper bound, so cash is 500 to 999 and experience 200
		// to 299. Gold is rolled again by outcome: 100 to 149 on a win, 20 to 49 on a free-mode
		// loss, and none on a level-mode loss.
		int cashReward = UnityEngine.Random.Range (500, 1000);
		int goldRewardCount = UnityEngine.Random.Range (100, 150);
		int gainXPoint = UnityEngine.Random.Range (200,300);
		if (MConstants.isPlayerWin) {
			FailUI.SetActive (false);
			WinUI.SetActive (true);
			goldRewardCount = UnityEngine.Random.Range (100, 150);
			winOrLose = "Won";
		} else {
			FailUI.SetActive (true);
			WinUI.SetActive (false);
			winOrLose = "Lost";
			if (MConstants.CurrentGameMode == MConstants.GAME_MODES.FREE) {
				goldRewardCount = UnityEngine.Random.Range (20, 50);
			} else {
				goldRewardCount = UnityEngine.Random.Range (0, 0);
			}
		}
		goldReward.text = goldRewardCount.ToString ();
		freeMode.text = goldRewardCount.ToString ();
		if (miniMap) {
			miniMap.SetActive (false);
		}
		// Without player data the panel still shows its reward text, but no stars, unlocks,
		// rewards, save or analytics follow.
		if (PlayerDataController.Instance == null) {
			return;
		}
		int stars = Timer.Instance.getStars ();
		if (PlayerDataController.Instance.playerData.StarsList [PlayerDataController.Instance.playerData.currentSelectLevel - 1] < stars) {
			PlayerDataController.Instance.playerData.StarsList [PlayerDataController.Instance.playerData.currentSelectLevel - 1] = stars;
		}
		lastLevelIndex = PlayerDataController.Instance.playerData.currentSelectLevel - 1;
		Invoke ("setStars", 1);

		// A level unlocks only when the player wins the last unlocked level and it is below
		// MaxLevelNumbers. Example: winning level 2 with 2 unlocked makes 3 unlocked and selected,
		// and since 3 % 3 is 0 the rate prompt opens unless already handled.
		if (MConstants.CurrentLevelNumber == PlayerDataController.Instance.playerData.LastUnlockedLevel && MConstants.isPlayerWin && MConstants.CurrentLevelNumber < MConstants.MaxLevelNumbers) {
			PlayerDataController.Instance.playerData.LastUnlockedLevel++;
			PlayerDataController.Instance.playerData.currentSelectLevel++;
			if (!PlayerDataController.Instance.playerData.isRateUSDone && PlayerDataController.Instance.playerData.currentSelectLevel % 3 == 0) {
				RateUsUI.SetActive (true);
			}
		}

		// The 500-gold check runs before this round's gold is added below, and the offer appears
		// only after losing the last unlocked level.
		if (PlayerDataController.Instance.playerData.PlayerGold >= 500 && !MConstants.isPlayerWin && MConstants.CurrentLevelNumber == PlayerDataController.Instance.playerData.LastUnlockedLevel) {
			skipButton.SetActive (true);
		} else {
			skipButton.SetActive (false);
		}

		PlayerDataController.Instance.playerData.PlayerGold += goldRewardCount;
		PlayerDataController.Instance.playerData.PlayerCash += cashReward;
		PlayerDataController.Instance.playerData.xpoints += gainXPoint;
		if (PlayerDataController.Instance.playerData.xpoints > PlayerDataController.Instance.playerData.Rank * 500) {
		}

		PlayerDataController.Instance.Save ();
		if (AdsManager.instance != null) {
			AdsManager.instance.RemoveBanner ();
		}

		UnityAnalyticsScript.instance.AddUnityEvent ("LevelEnd", new Dictionary<string, object> {
			{ "Level", MConstants.CurrentLevelNumber.ToString () },{ "WinOrLoose", winOrLose }
		});
	}
	/// <summary>
	/// Paints one star image per call, one call every half second: image i gets the first sprite
	/// when i is below the saved star count, else the second. With three images and two stars,
	/// images 0 and 1 get the first sprite, image 2 the second, and the fourth call ends the chain.
	/// </summary>
	void setStars ()
	{
		if (starsCount < starsList.Length) {
			if (starsCount < PlayerDataController.Instance.playerData.StarsList [lastLevelIndex])
				starsList [starsCount].sprite = starsSpriteList [0];
			else
				starsList [starsCount].sprite = starsSpriteList [1];
			starsCount++;
			Invoke ("setStars", 0.5f);
		}
	}
	/// <summary>
	/// Clamps the level number to MaxLevelNumbers, copies it into the saved selection and loads the
	/// scene for CurrentEnvironment. Values other than 1, 2 or 3 match no case, so no load is
	/// requested. NextLevel and skipLevelYesClick set the level number and then call this.
	/// </summary>
	public void Retry ()
	{
		if (MConstants.CurrentLevelNumber > MConstants.MaxLevelNumbers) {
			MConstants.CurrentLevelNumber = MConstants.MaxLevelNumbers;
		}
		PlayerDataController.Instance.playerData.currentSelectLevel = MConstants.CurrentLevelNumber;
		HudMenuManager.instance.loading.SetActive (true);
		switch (PlayerDataController.Instance.playerData.CurrentEnvironment) {
		case 1:
			Application.LoadLevel (MConstants.Env_1);
			break;
		case 2:
			Application.LoadLevel (MConstants.Env_2);
			break;
		case 3:
			Application.LoadLevel (MConstants.Env_3);
			break;
		}
		if (AdsManager.instance != null) {
			AdsManager.instance.ShowPlacementAd ();
		}
		UnityAnalyticsScript.instance.AddUnityEvent ("GameOverRetry", new Dictionary<string, object> {
		});
	}

	/// <summary>
	/// Turns seconds into text for the named layout; layouts without minutes show seconds modulo
	/// 60. Fraction digits come from flooring the scaled value modulo 10, 100 or 1000. Example:
	/// 75.25 with "#0:00.00" gives "1:15.25". An unlisted format returns "error".
	/// </summary>
	public string FloatToTime (float toConvert, string format) { 
		switch (format) {		    
		case "00.0":
			return string.Format ("{0:00}:{1:0}", Mathf.Floor (toConvert) % 60, Mathf.Floor (toConvert * 10 % 10));
		case "#0.0":
			return string.Format ("{0:#0}:{1:0}", Mathf.Floor (toConvert) % 60, Mathf.Floor (toConvert * 10 % 10));
		case "00.00":
			return string.Format ("{0:00}:{1:00}", Mathf.Floor (toConvert) % 60, Mathf.Floor (toConvert * 100 % 100));
		case "00.000":
			return string.Format ("{0:00}:{1:000}", Mathf.Floor (toConvert) % 60, Mathf.Floor (toConvert * 1000 % 1000));
		case "#00.000":
			return string.Format ("{0:#00}:{1:000}", Mathf.Floor (toConvert) % 60, Mathf.Floor (toConvert * 1000 % 1000));
		case "#0:00":
			return string.Format ("{0:#0}:{1:00}", Mathf.Floor (toConvert / 60), Mathf.Floor (toConvert) % 60);
		case "#00:00":
			return string.Format ("{0:#00}:{1:00}", Mathf.Floor (toConvert / 60), Mathf.Floor (toConvert) % 60);
		case "0:00.0":
			return string.Format ("{0:0}:{1:00}.{2:0}", Mathf.Floor (toConvert / 60), Mathf.Floor (toConvert) % 60, Mathf.Floor (toConvert * 10 % 10));
		case "#0:00.0":
			return string.Format ("{0:#0}:{1:00}.{2:0}", Mathf.Floor (toConvert / 60), Mathf.Floor (toConvert) % 60, Mathf.Floor (toConvert * 10 % 10));
		case "0:00.00":
			return string.Format ("{0:0}:{1:00}.{2:00}", Mathf.Floor (toConvert / 60), Mathf.Floor (toConvert) % 60, Mathf.Floor (toConvert * 100 % 100));
		case "#0:00.00":
			return string.Format ("{0:#0}:{1:00}.{2:00}", Mathf.Floor (toConvert / 60), Mathf.Floor (toConvert) % 60, Mathf.Floor (toConvert * 100 % 100));
		case "0:00.000":
			return string.Format ("{0:0}:{1:00}.{2:000}", Mathf.Floor (toConvert / 60), Mathf.Floor (toConvert) % 60, Mathf.Floor (toConvert * 1000 % 1000));
		case "#0:00.000":
			return string.Format ("{0:#0}:{1:00}.{2:000}", Mathf.Floor (toConvert / 60), Mathf.Floor (toConvert) % 60, Mathf.Floor (toConvert * 1000 % 1000));
		}
		return "error";
	}

	public void skipButtonClick ()
	{
		SkipUI.SetActive (true);
	}

	public void Continue ()
	{
		HudMenuManager.instance.loading.SetActive (true);
		MainMenuManager.isGoToGrage = true;
		Application.LoadLevel ("UIScene");
		if (AdsManager.instance != null) {
			AdsManager.instance.ShowPlacementAd ();
		}
		UnityAnalyticsScript.instance.AddUnityEvent ("GameOverExit", new Dictionary<string, object> {
		});
	}

	/// <summary>
	/// Charges 500 gold and unlocks the next level under the same frontier and maximum rules as a
	/// win. It saves, then points CurrentLevelNumber at the selection so Retry loads it.
	/// </summary>
	public void skipLevelYesClick ()
	{
		SkipUI.SetActive (false);
		PlayerDataController.Instance.playerData.PlayerGold -= 500;
		if (MConstants.CurrentLevelNumber == PlayerDataController.Instance.playerData.LastUnlockedLevel && MConstants.CurrentLevelNumber < MConstants.MaxLevelNumbers) {
			PlayerDataController.Instance.playerData.LastUnlockedLevel++;
			PlayerDataController.Instance.playerData.currentSelectLevel++;
		}
		PlayerDataController.Instance.Save ();
		MConstants.CurrentLevelNumber = PlayerDataController.Instance.playerData.currentSelectLevel;
		Retry ();
	}

	public void skipLevelNoClick ()
	{
		SkipUI.SetActive (false);
	}

	/// <summary>
	/// Advances only while below the last unlocked level; otherwise Retry replays the same level.
	/// </summary>
	public void NextLevel ()
	{
		if (MConstants.CurrentLevelNumber < PlayerDataController.Instance.playerData.LastUnlockedLevel) {
			MConstants.CurrentLevelNumber++;
		}
		Retry ();
	}

	public void closeRateUs ()
	{
		RateUsUI.SetActive (false);
	}

	public void RateUSURL ()
	{
		RateUsUI.SetActive (false);
		PlayerDataController.Instance.playerData.isRateUSDone = true;
		Application.OpenURL (MConstants.RATE_US);
	}

	public void NeverShoRateUS ()
	{
		RateUsUI.SetActive (false);
		PlayerDataController.Instance.playerData.isRateUSDone = true;
	}
}
