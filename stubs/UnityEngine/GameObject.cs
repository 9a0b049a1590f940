// Stand-in for Unity's GameObject: its components, tag and active state. Switching it on wakes its
// scripts as the engine does.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component> ();

		public bool activeSelf { get; private set; } = true;

		public Transform transform {
			get { return GetComponent<Transform> (); }
		}

		public GameObject (string name)
		{
			this.name = name;
			SceneManager.objects.Add (this);
			AddComponent<Transform> ();
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			Attach (component);
			return component;
		}

		internal void Attach (Component component)
		{
			component.gameObject = this;
			components.Add (component);
			if (component is MonoBehaviour behaviour) {
				behaviour.awoken = false;
				if (activeSelf)
					SceneManager.Enable (behaviour);
			}
		}

		public T GetComponent<T> ()
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return default (T);
		}

		/// <summary>
		/// Switching off runs nothing here, while Unity calls OnDisable on the object's enabled
		/// scripts.
		/// </summary>
		public void SetActive (bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			if (value)
				foreach (Component component in components.ToArray ())
					if (component is MonoBehaviour behaviour)
						SceneManager.Enable (behaviour);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return SceneManager.objects.Find (found => found.activeSelf && found.tag == tag);
		}
	}
}
