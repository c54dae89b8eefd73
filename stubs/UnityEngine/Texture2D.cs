// Stand-in for UnityEngine.Texture2D (Unity 4): an image made by size or loaded by Resources (.png/.jpg), kept by
// reference only (no pixels).
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		internal Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}
}
