// Stand-in for Unity's Rigidbody: no physics runs here.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}
}
