// Stand-in for the car-controller asset's mobile buttons: only the game-over hand brake.
using UnityEngine;

public class RCC_MobileButtons : MonoBehaviour
{
	public bool isHandBreakByGameOver;
}
