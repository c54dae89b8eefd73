// The host's small building kit for scenes and prefabs: plain objects placed in pixels under
// orthographic cameras, boxes for colliders, text meshes for labels.
using UnityEngine;

public static class Build
{
	public const int UILayer = 14;
	// Each camera looks at its own region, so rays from one never reach the objects of another.
	public static readonly Vector3 UIRegion = new Vector3(0, 10000, 0);
	public static readonly Vector3 PopupRegion = new Vector3(0, 20000, 0);

	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
			go.layer = parent.gameObject.layer;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A tappable box of w x h pixels with a renderer, on the parent's layer.</summary>
	public static GameObject Box(string name, Transform parent, float x, float y, float w = 100, float h = 60, string tag = null)
	{
		GameObject go = Obj(name, parent, x, y);
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = new Vector3(w, h, 1);
		go.AddComponent<Renderer>().material = new Material(Shader.Find("Unlit/Texture"));
		if (tag != null) go.tag = tag;
		return go;
	}

	public static TextMesh Text(string name, Transform parent, string text = "", float x = 0, float y = 0)
	{
		TextMesh t = Obj(name, parent, x, y, -1).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	public static Camera Camera(string name, string tag, Vector3 region, bool orthographic = true, float depth = 0)
	{
		GameObject go = Obj(name, null, region.x, region.y, region.z - 5);
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = orthographic;
		cam.orthographicSize = Screen.height / 2f;
		cam.depth = depth;
		if (tag != null) go.tag = tag;
		return cam;
	}

	public static Renderer Quad(string name, Transform parent, float x = 0, float y = 0)
	{
		Renderer r = Obj(name, parent, x, y).AddComponent<Renderer>();
		r.material = new Material(Shader.Find("Unlit/Texture"));
		return r;
	}
}
