// Stand-in for UnityEngine.Input (Unity 4): one pointer (mouse button 0) fed by the host through Engine.PointerDown/
// PointerMove/PointerUp, one touch that mirrors it, and keys from Engine.KeyDown. Events queued by the host take
// effect at the next frame (Engine.Step calls BeginFrame); a frame takes at most one press or release, so a press
// and a release queued together land in two frames. SendMouseEvents sends OnMouseDown/OnMouseDrag/OnMouseUp.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal enum EventKind { Down, Move, Up, Key }

		internal struct HostEvent
		{
			public EventKind kind;
			public Vector2 position;
			public KeyCode key;
		}

		internal static Queue<HostEvent> queue = new Queue<HostEvent>();

		static Vector2 pointer;
		static bool held, pressedThisFrame, releasedThisFrame;
		static Touch touch;
		static int count;
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static GameObject mouseDownTarget;

		public static bool multiTouchEnabled { get; set; } = true;

		public static Vector3 mousePosition { get { return new Vector3(pointer.x, pointer.y, 0f); } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && pressedThisFrame; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && releasedThisFrame; }

		public static int touchCount { get { return count; } }

		public static Touch GetTouch(int index)
		{
			if (index >= count)
				throw new System.IndexOutOfRangeException("Index out of bounds.");
			return touch;
		}

		// A key the host pressed is down for one frame.
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		internal static void BeginFrame()
		{
			Vector2 before = pointer;
			pressedThisFrame = false;
			releasedThisFrame = false;
			keysDown = new HashSet<KeyCode>();
			while (queue.Count > 0)
			{
				HostEvent e = queue.Peek();
				if ((e.kind == EventKind.Down && !held || e.kind == EventKind.Up && held) && (pressedThisFrame || releasedThisFrame))
					break;
				queue.Dequeue();
				if (e.kind == EventKind.Key)
				{
					keysDown.Add(e.key);
					continue;
				}
				pointer = e.position;
				if (e.kind == EventKind.Down && !held)
				{
					held = true;
					pressedThisFrame = true;
				}
				else if (e.kind == EventKind.Up && held)
				{
					held = false;
					releasedThisFrame = true;
				}
			}

			touch = new Touch();
			touch.m_Position = pointer;
			touch.m_PositionDelta = pointer - before;
			if (pressedThisFrame)
			{
				touch.m_Phase = TouchPhase.Began;
				touch.m_PositionDelta = Vector2.zero;
			}
			else if (releasedThisFrame)
				touch.m_Phase = TouchPhase.Ended;
			else
				touch.m_Phase = pointer != before ? TouchPhase.Moved : TouchPhase.Stationary;
			count = held || pressedThisFrame || releasedThisFrame ? 1 : 0;
		}

		// The object whose collider is under the pointer: cameras from the highest depth down, each casting within
		// its clip range against the layers it shows; the first camera that hits anything wins.
		private static GameObject ObjectUnderPointer()
		{
			foreach (Camera cam in Camera.ByDepth())
			{
				RaycastHit hit;
				Ray ray = cam.ScreenPointToRay(mousePosition);
				if (Physics.Raycast(ray, out hit, cam.farClipPlane - cam.nearClipPlane, cam.cullingMask & Physics.DefaultRaycastLayers))
					return hit.collider.gameObject;
			}
			return null;
		}

		internal static void SendMouseEvents()
		{
			if (pressedThisFrame)
			{
				mouseDownTarget = ObjectUnderPointer();
				if (mouseDownTarget != null)
					mouseDownTarget.SendMessage("OnMouseDown");
			}
			else if (releasedThisFrame)
			{
				GameObject target = mouseDownTarget;
				mouseDownTarget = null;
				if (target != null)
					target.SendMessage("OnMouseUp");
			}
			else if (held && mouseDownTarget != null)
				mouseDownTarget.SendMessage("OnMouseDrag");
		}

		// For Engine.Reset: forget queued input, the pointer, the keys and the open keyboard.
		internal static void Reset()
		{
			queue.Clear();
			pointer = Vector2.zero;
			held = pressedThisFrame = releasedThisFrame = false;
			touch = new Touch();
			count = 0;
			keysDown.Clear();
			mouseDownTarget = null;
			TouchScreenKeyboard.current = null;
		}
	}
}
