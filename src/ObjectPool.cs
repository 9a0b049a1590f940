using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out the inactive objects laid out in pooledObjects, each named after its type.
/// </summary>
public class ObjectPool : MonoBehaviour {
	public static ObjectPool instance;
	public List<GameObject> pooledObjects;

	void Awake ()
	{
		instance = this;
	}

	public GameObject GetObjectForType (string objectType, bool onlyPooled)
	{
		foreach (GameObject pooled in pooledObjects) {
			if (pooled.name == objectType && !pooled.activeSelf) {
				pooled.SetActive (true);
				return pooled;
			}
		}
		GameObject original = pooledObjects.Find (pooled => pooled.name == objectType);
		if (onlyPooled || original == null)
			return null;
		GameObject copy = Instantiate (original, original.transform.position, original.transform.rotation);
		copy.name = objectType;
		pooledObjects.Add (copy);
		return copy;
	}
}
