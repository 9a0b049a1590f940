// Stand-in for the car-controller asset's car controller: only the flags the game sets.
using UnityEngine;

public class RCC_CarController : MonoBehaviour
{
	public bool isHandBreakByGameOver;
	public bool canControl = true;
}
