/*
 * Xunit tests that check the saved player data round trip, the timer's star rating and the object
 * pool's lookup, with parallel runs turned off because the tests write shared static state.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class ProgressTests
{
	[Fact]
	public void SavedProgressIsWhatTheNextAwakeLoads ()
	{
		// A fresh random folder means no earlier save exists, so the first controller must come up
		// with the defaults asserted below.
		Application.persistentDataPath = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
		PlayerData data = new GameObject ("data").AddComponent<PlayerDataController> ().playerData;
		Assert.Equal (new int [MConstants.MaxLevelNumbers], data.StarsList);
		Assert.Equal (1, data.currentSelectLevel);
		Assert.Equal (1, data.LastUnlockedLevel);
		data.StarsList [2] = 3;
		data.PlayerGold = 700;
		// Save goes through Instance, so this relies on Instance being the controller just added.
		PlayerDataController.Instance.Save ();
		// A second controller must read back the values written by Save.
		data = new GameObject ("data").AddComponent<PlayerDataController> ().playerData;
		Assert.Equal (3, data.StarsList [2]);
		Assert.Equal (700, data.PlayerGold);
	}

	[Fact]
	public void TimerGivesStarsForTheTimeLeftOfAWin ()
	{
		Timer timer = new GameObject ("timer").AddComponent<Timer> ();
		timer.levelTime = 90;
		MConstants.isPlayerWin = false;
		// A loss yields zero stars whatever time remains.
		Assert.Equal (0, timer.getStars ());
		MConstants.isPlayerWin = true;
		Assert.Equal (3, timer.getStars ());
		// The test expects two stars after Run(31), one after Run(30), and three again after
		// resetTime.
		SceneManager.Run (31);
		Assert.Equal (2, timer.getStars ());
		SceneManager.Run (30);
		Assert.Equal (1, timer.getStars ());
		timer.resetTime ();
		Assert.Equal (3, timer.getStars ());
	}

	[Fact]
	public void PoolHandsOutOnlyFreeObjectsOfTheType ()
	{
		GameObject pack = new GameObject ("HealthPack");
		GameObject other = new GameObject ("Other");
		pack.SetActive (false);
		other.SetActive (false);
		ObjectPool pool = new GameObject ("pool").AddComponent<ObjectPool> ();
		// The non-matching object comes first, so a match must be found by name, not by position.
		pool.pooledObjects = new List<GameObject> { other, pack };
		Assert.Same (pack, pool.GetObjectForType ("HealthPack", true));
		Assert.True (pack.activeSelf);
		// The pack is now active and no other free HealthPack exists, so the second request gets
		// null.
		Assert.Null (pool.GetObjectForType ("HealthPack", true));
	}
}
