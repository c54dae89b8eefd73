// Stand-in for UnityEngine.Material (Unity 4), state only: shader, render queue, and named colors, textures, texture
// scales and offsets ("_Color" is color, "_MainTex" is mainTexture).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		int queue = -1;

		public Shader shader { get; set; }

		public Material(Shader shader)
		{
			this.shader = shader;
			name = "";
		}

		internal Material(Material source)
		{
			name = source.name + " (Instance)";
			shader = source.shader;
			queue = source.queue;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			scales = new Dictionary<string, Vector2>(source.scales);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		// -1 until set: the shader's queue (2000, geometry).
		public int renderQueue
		{
			// The shader is never consulted here, so every shader reads 2000 until the queue is
			// set; Unity returns the shader's own queue.
			get { return queue < 0 ? 2000 : queue; }
			set { queue = value; }
		}

		// White until set.
		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}

		private Texture GetTexture(string propertyName)
		{
			Texture t;
			textures.TryGetValue(propertyName, out t);
			return t;
		}

		private void SetTexture(string propertyName, Texture texture)
		{
			textures[propertyName] = texture;
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			scales[propertyName] = scale;
		}

		private Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			offsets.TryGetValue(propertyName, out v);
			return v;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}
	}
}
