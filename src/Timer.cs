using UnityEngine;

/// <summary>
/// The round's clock. Stars are given for the time left of levelTime when the round is won.
/// </summary>
public class Timer : MonoBehaviour {
	public static Timer Instance;
	public float levelTime;

	float startTime;

	void Awake ()
	{
		Instance = this;
		resetTime ();
	}

	public void resetTime ()
	{
		startTime = Time.time;
	}

	public int getStars ()
	{
		if (!MConstants.isPlayerWin)
			return 0;
		float timeLeft = levelTime - (Time.time - startTime);
		if (timeLeft > levelTime * 2 / 3)
			return 3;
		if (timeLeft > levelTime / 3)
			return 2;
		return 1;
	}
}
