// Stand-in for Unity's UI Image: holds the fill and sprite that would be drawn.
namespace UnityEngine.UI
{
	public class Image : Component
	{
		public float fillAmount = 1;
		public Sprite sprite;
	}
}
