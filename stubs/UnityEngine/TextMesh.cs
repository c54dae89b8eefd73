// Stand-in for UnityEngine.TextMesh (Unity 4): the text and its anchor, as state only.
namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
		public TextAnchor anchor { get; set; }
	}
}
