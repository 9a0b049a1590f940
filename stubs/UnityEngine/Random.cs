// Stand-in for Unity's Random: Range leaves out max, and equal bounds give min.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random generator = new System.Random ();

		public static int Range (int min, int max)
		{
			return generator.Next (min, max);
		}
	}
}
