// Stand-in for the engine's scene and frame loop: the objects of the loaded scene, the Starts and
// Invokes that wait for a frame, and the scene that a load asked for, which the host lays out.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static string requestedScene;
		internal static List<GameObject> objects = new List<GameObject> ();
		static List<MonoBehaviour> starting = new List<MonoBehaviour> ();
		static List<(float time, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)> ();

		internal static void Enable (MonoBehaviour behaviour)
		{
			if (!behaviour.awoken) {
				behaviour.awoken = true;
				behaviour.Call ("Awake");
				starting.Add (behaviour);
			}
			behaviour.Call ("OnEnable");
		}

		internal static void Invoke (MonoBehaviour target, string method, float time)
		{
			invokes.Add ((time, target, method));
		}

		internal static void Load (string name)
		{
			objects.Clear ();
			starting.Clear ();
			invokes.Clear ();
			requestedScene = name;
		}

		public static void Run (float seconds)
		{
			float end = Time.time + seconds;
			RunStarts ();
			while (invokes.Count > 0) {
				var due = invokes.OrderBy (invoke => invoke.time).First ();
				if (due.time > end)
					break;
				invokes.Remove (due);
				Time.time = System.Math.Max (Time.time, due.time);
				due.target.Call (due.method);
				RunStarts ();
			}
			Time.time = end;
		}

		static void RunStarts ()
		{
			MonoBehaviour next;
			while ((next = starting.Find (behaviour => behaviour.gameObject.activeSelf)) != null) {
				starting.Remove (next);
				next.Call ("Start");
			}
		}
	}
}
