/*
 * An enemy's settings: whether it runs, and its speed.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {
	public bool isRunningMode;
	public float SpeedMoveSpeed;
}
