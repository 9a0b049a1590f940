// Stand-in for Unity's Vector3.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public static readonly Vector3 zero = new Vector3 (0, 0, 0);
		public static readonly Vector3 up = new Vector3 (0, 1, 0);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float sqrMagnitude {
			get { return x * x + y * y + z * z; }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		/// <summary>
		/// Only zero lengths give 0 here; Unity also returns 0 when lengths are near zero.
		/// </summary>
		public static float Angle (Vector3 from, Vector3 to)
		{
			double lengths = Math.Sqrt ((double)from.sqrMagnitude * to.sqrMagnitude);
			if (lengths == 0)
				return 0;
			double cosine = (from.x * to.x + from.y * to.y + from.z * to.z) / lengths;
			return (float)(Math.Acos (Math.Clamp (cosine, -1, 1)) * 180 / Math.PI);
		}
	}
}
