// Stand-in for Unity's UI Text: holds the text that would be drawn.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
