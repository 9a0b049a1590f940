using UnityEngine;

public class MainMenuManager : MonoBehaviour {
	// Read by the menu scene when it starts: set on leaving a round to open the garage.
	public static bool isGoToGrage;
}
