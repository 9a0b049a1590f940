// Stand-in for Unity's Quaternion: only carried from one place to another.
namespace UnityEngine
{
	public struct Quaternion
	{
	}
}
