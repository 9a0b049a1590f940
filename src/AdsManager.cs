/*
 * Asks the ad service whether an ad is ready, shows one only then, and hides the banner; Awake
 * publishes the instance.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {
	public static AdsManager instance;
	public static bool isRevive;

	void Awake ()
	{
		instance = this;
	}

	public bool isAdReady ()
	{
		return Advertisement.IsReady ();
	}

	public void ShowPlacementAd ()
	{
		if (Advertisement.IsReady ())
			Advertisement.Show ();
	}

	public void RemoveBanner ()
	{
		Advertisement.HideBanner ();
	}
}
