/*
 * Publishes its instance on Awake and passes each named event with its data to the analytics
 * service.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class UnityAnalyticsScript : MonoBehaviour {
	public static UnityAnalyticsScript instance;

	void Awake ()
	{
		instance = this;
	}

	public void AddUnityEvent (string eventName, Dictionary<string, object> eventData)
	{
		Analytics.CustomEvent (eventName, eventData);
	}
}
