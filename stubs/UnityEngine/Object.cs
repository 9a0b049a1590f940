// Stand-in for Unity's UnityEngine.Object: a name, the existence test and Instantiate.
namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only null is false here; Unity also treats destroyed objects as false.
		/// </summary>
		public static implicit operator bool (Object exists)
		{
			return exists != null;
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			copy.SetActive (false);
			copy.components.Clear ();
			foreach (Component component in source.components)
				copy.Attach ((Component)component.MemberwiseClone ());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive (source.activeSelf);
			return copy as T;
		}
	}
}
