// Stand-in for the analytics service: an event is logged with its data and kept for a caller to read.
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static List<string> events = new List<string> ();

		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData)
		{
			string line = customEventName;
			foreach (KeyValuePair<string, object> pair in eventData)
				line += " " + pair.Key + "=" + pair.Value;
			events.Add (line);
			Console.WriteLine ("analytics: " + line);
		}
	}
}
