// Stand-in for Unity's MonoBehaviour: scripts whose Awake, OnEnable, Start and invoked methods the
// engine calls by name, private ones included.
using System;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		internal bool awoken;

		public void Invoke (string methodName, float time)
		{
			SceneManager.Invoke (this, methodName, Time.time + time);
		}

		internal void Call (string methodName)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
				method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
