// Stand-in for the car-controller asset's dashboard inputs: the car they show.
using UnityEngine;

public class RCC_DashboardInputs : MonoBehaviour
{
	public RCC_CarController currentCarController;
}
