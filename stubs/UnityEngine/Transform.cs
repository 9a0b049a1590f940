// Stand-in for Unity's Transform: a place, a carried rotation and the facing direction.
namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 forward = new Vector3 (0, 0, 1);
	}
}
