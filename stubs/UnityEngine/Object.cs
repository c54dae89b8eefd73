// Stand-in for UnityEngine.Object (Unity 4): base of every engine object, "destroyed == null" semantics,
// Destroy/DestroyImmediate/DontDestroyOnLoad, Instantiate (copies a GameObject hierarchy) and FindObject(s)OfType.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Objects take increasing instance ids from one shared counter, and these ids are their hash
	/// codes; a destroyed object compares equal to null and converts to false. Destroy only queues
	/// the object in Engine.toDestroy, and the type lookups walk Engine.SceneObjects, skipping
	/// inactive objects and destroyed components.
	/// </summary>
	public class Object
	{
		static int lastId;
		readonly int instanceId = ++lastId;
		string objectName = "";
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null && c.gameObject != null ? c.gameObject.name : objectName; }
			set { Component c = this as Component; if (c != null && c.gameObject != null) c.gameObject.name = value; else objectName = value; }
		}

		public int GetInstanceID()
		{
			return instanceId;
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (other != null && o == null)
				return false;
			return this == o;
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if ((object)obj != null)
				Engine.toDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj))
				Engine.DestroyNow(obj, true);
		}

		// Keeps the object through Application.LoadLevel; as in Unity, this only matters for a root object.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
				go = ((Component)target).gameObject;
			if ((object)go != null)
				go.keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original, null, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		private static Object FindObjectOfType(System.Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++)
				result[i] = (T)all[i];
			return result;
		}

		// Live objects (active GameObjects, and their components) of the type, in creation order.
		internal static Object[] FindObjectsOfType(System.Type type)
		{
			List<Object> result = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					result.Add(go);
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c))
						result.Add(c);
			}
			return result.ToArray();
		}
	}
}
