// Stand-in for UnityEngine.Texture (Unity 4): an image, kept by reference only (no pixels).
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int width { get; set; }
		internal int height { get; set; }
	}
}
