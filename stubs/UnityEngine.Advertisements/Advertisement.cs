// Stand-in for the ad service: no ad network is reached. An ad is ready only after the host or a test
// says one has loaded; showing it and hiding the banner are logged and kept.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isLoaded;
		public static List<string> log = new List<string> ();

		public static bool IsReady ()
		{
			return isLoaded;
		}

		public static void Show ()
		{
			Log ("ad shown");
		}

		public static void HideBanner ()
		{
			Log ("banner hidden");
		}

		static void Log (string what)
		{
			log.Add (what);
			Console.WriteLine ("ads: " + what);
		}
	}
}
