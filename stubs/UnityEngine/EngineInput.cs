// Part of the engine stand-in's own host-facing class (no Unity counterpart): input from the host. Pointer and key
// events take effect at the next frame (Engine.Step); keyboard answers take effect at once.
namespace UnityEngine
{
	public static partial class Engine
	{
		public static void PointerDown(Vector2 screen) { Queue(Input.EventKind.Down, screen, KeyCode.None); }
		public static void PointerMove(Vector2 screen) { Queue(Input.EventKind.Move, screen, KeyCode.None); }
		public static void PointerUp(Vector2 screen) { Queue(Input.EventKind.Up, screen, KeyCode.None); }
		public static void KeyDown(KeyCode key) { Queue(Input.EventKind.Key, Vector2.zero, key); }

		static void Queue(Input.EventKind kind, Vector2 screen, KeyCode key)
		{
			Input.HostEvent e = new Input.HostEvent();
			e.kind = kind;
			e.position = screen;
			e.key = key;
			Input.queue.Enqueue(e);
		}

		// Answers the open on-screen keyboard: text set, done. Nothing happens if none is open.
		public static void KeyboardAnswer(string text)
		{
			if (TouchScreenKeyboard.visible)
				TouchScreenKeyboard.current.Answer(text);
			else
				Debug.Log("[Engine] KeyboardAnswer: no keyboard is open");
		}

		// Cancels the open on-screen keyboard: wasCanceled, not done.
		public static void KeyboardCancel()
		{
			if (TouchScreenKeyboard.visible)
				TouchScreenKeyboard.current.Cancel();
			else
				Debug.Log("[Engine] KeyboardCancel: no keyboard is open");
		}

		// The enabled camera (highest depth first) that shows go's layer and whose ray through the screen point of one
		// of the colliders of go (or of its children) hits that hierarchy first; null if none does.
		public static Camera CameraShowing(GameObject go)
		{
			if (go == null || !go.activeInHierarchy)
				return null;
			System.Collections.Generic.List<Collider> own = new System.Collections.Generic.List<Collider>();
			foreach (Collider c in Physics.LiveColliders())
			{
				if (IsUnder(c.transform, go.transform))
					own.Add(c);
			}
			foreach (Camera cam in Camera.ByDepth())
			{
				if ((cam.cullingMask & (1 << go.layer)) == 0)
					continue;
				foreach (Collider c in own)
				{
					Vector3 sp = cam.WorldToScreenPoint(c.WorldShape().center);
					if (sp.z < cam.nearClipPlane || sp.z > cam.farClipPlane || sp.x < 0f || sp.y < 0f || sp.x > Screen.width || sp.y > Screen.height)
						continue;
					RaycastHit hit;
					if (Physics.Raycast(cam.ScreenPointToRay(sp), out hit, cam.farClipPlane - cam.nearClipPlane, cam.cullingMask & Physics.DefaultRaycastLayers)
						&& IsUnder(hit.collider.transform, go.transform))
						return cam;
				}
			}
			return null;
		}

		static bool IsUnder(Transform t, Transform root)
		{
			for (; t != null; t = t.parent)
			{
				if (t == root)
					return true;
			}
			return false;
		}
	}
}
