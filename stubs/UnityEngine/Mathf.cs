// Stand-in for Unity's Mathf.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float Floor (float f)
		{
			return (float)Math.Floor (f);
		}
	}
}
