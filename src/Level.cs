/*
 * An empty script whose object stands for one level.
 */
using UnityEngine;

public class Level : MonoBehaviour {
}
