// Stand-in for Unity's Time: the clock moves only when SceneManager.Run runs frames.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}
}
