// Stand-in for Unity's AudioClip: an asset known by its name.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
