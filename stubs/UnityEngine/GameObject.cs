// Stand-in for UnityEngine.GameObject (Unity 4): components, active state, tag, layer, Find/FindWithTag, SendMessage.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool isAsset;
		internal bool keepOnLoad;
		internal bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			isAsset = Engine.assetMode;
			if (!isAsset)
				Engine.objects.Add(this);
			AddComponent(typeof(Transform));
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return active && ((object)parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			Engine.RefreshTree(transform);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		private Component AddComponent(System.Type type)
		{
			Component c = (Component)System.Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			c.Added();
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		internal Component GetComponent(System.Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		private T[] GetComponents<T>() where T : Component
		{
			List<T> result = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T)
					result.Add((T)c);
			return result.ToArray();
		}

		// Self first, then the children depth first; active objects only (Unity 4).
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		private T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> result = new List<T>();
			Collect(transform, includeInactive, result);
			return result.ToArray();
		}

		static void Collect<T>(Transform t, bool includeInactive, List<T> result) where T : Component
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy)
				return;
			result.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform child in t.children.ToArray())
				Collect(child, includeInactive, result);
		}

		// Calls the method (public or private) on every MonoBehaviour of this object; no error if none has it.
		public void SendMessage(string methodName, object value = null)
		{
			if (destroyed || isAsset || !activeInHierarchy)
				return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Engine.Call(c, methodName, value, true);
		}

		/// <summary>
		/// This stub compares the whole name only, so a name with '/' never matches here; Unity's
		/// GameObject.Find treats such a name as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy && go.name == name)
					return go;
			return null;
		}

		/// <summary>
		/// A tag that is not defined just finds nothing in this stub, unlike Unity, which throws
		/// for an undefined tag.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy && go.tag == tag)
					return go;
			return null;
		}
	}
}
