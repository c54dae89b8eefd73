// Stand-in for UnityEngine.Texture (Unity 4): an image, kept by reference only (no pixels).
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}
}
