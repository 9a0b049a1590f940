// Stand-in for Unity's Application: a scene load is handed to SceneManager, and an opened URL is only
// recorded.
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "CarGame");
		public static string openedURL;

		public static void LoadLevel (string name)
		{
			SceneManager.Load (name);
		}

		public static void OpenURL (string url)
		{
			openedURL = url;
		}
	}
}
