// Not a Unity type: the host-facing part of the engine stand-in (scenes, prefabs, frame stepping, prefs file, reset),
// and the runtime bookkeeping behind the Unity types (messages by reflection, coroutines, Invoke, Destroy, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		/// <summary>
		/// Every frame advances time by exactly 1/30 s, unlike Unity, where deltaTime follows the
		/// real time each frame takes.
		/// </summary>
		internal const float FrameTime = 1f / 30f;

		public static string PrefsFile;
		public static bool QuitRequested;
		public static bool Offline;
		internal static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static bool assetMode;
		internal static int suspend;
		internal static readonly List<MonoBehaviour> waitingForAwake = new List<MonoBehaviour>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static bool inFrame, endPhase;

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		// ---- host API ----

		public static void Reset()
		{
			// Ends the scene's objects with OnDisable and OnDestroy, as Unity does, so game code drops its static
			// registrations of them.
			foreach (GameObject go in objects.ToArray())
				if ((object)go.transform.parent == null)
					DestroyNow(go, true);
			foreach (GameObject go in objects.ToArray())
				MarkDestroyed(go.transform);
			foreach (GameObject go in prefabs.Values)
				MarkDestroyed(go.transform);
			objects.Clear();
			prefabs.Clear();
			scenes.Clear();
			waitingForAwake.Clear();
			toDestroy.Clear();
			coroutines.Clear();
			invocations.Clear();
			loads.Clear();
			suspend = 0;
			assetMode = false;
			inFrame = endPhase = false;
			Time.Reset();
			Random.seed = 0;
			PlayerPrefs.DeleteAll();
			Resources.Clear();
			Physics.Reset();
			Input.Reset();
			Application.loadedLevel = 0;
			QuitRequested = false;
		}

		public static void RegisterScene(int index, Action build)
		{
			scenes[index] = build;
		}

		// Objects made by build are prefab assets (no messages, not in the scene); the root is registered under the
		// Resources path (case-insensitive) unless path is null.
		public static GameObject RegisterPrefab(string path, Func<GameObject> build)
		{
			bool was = assetMode;
			assetMode = true;
			GameObject root;
			try
			{
				root = build();
			}
			finally
			{
				assetMode = was;
			}
			if (path != null)
				prefabs[path] = root;
			return root;
		}

		public static void LoadScene(int index)
		{
			Application.LoadLevel(index);
		}

		public static void LoadPrefs()
		{
			PlayerPrefs.Load(PrefsFile);
		}

		// Every live GameObject (not destroyed, not a prefab asset), in creation order.
		public static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed)
					yield return go;
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 0.001);
			for (int i = 0; i < frames && !QuitRequested; i++)
				Step();
		}

		// One frame of 1/30 s.
		public static void Step()
		{
			inFrame = true;
			endPhase = false;
			Time.BeginFrame();
			try
			{
				Input.BeginFrame();
				Input.SendMouseEvents();
				RunStarts();
				Broadcast("Update");
				RunCoroutines(false);
				RunInvocations();
				Broadcast("LateUpdate");
				endPhase = true;
				RunCoroutines(true);
				// Physics runs once per frame here, after LateUpdate and the end-of-frame
				// coroutines, unlike Unity, whose physics steps run in the fixed-update loop
				// before Update.
				Physics.Simulate(Time.deltaTime);
				ProcessDestroys();
				while (loads.Count > 0)
				{
					AsyncOperation op = loads[0];
					loads.RemoveAt(0);
					Load(op);
				}
				ProcessDestroys();
			}
			finally
			{
				inFrame = endPhase = false;
				Time.EndFrame();
			}
		}

		// ---- scenes ----

		internal static AsyncOperation QueueLoad(int index, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			op.level = index;
			op.additive = additive;
			if (inFrame)
				loads.Add(op);
			else
				Load(op);
			return op;
		}

		static void Load(AsyncOperation op)
		{
			Action build;
			if (!scenes.TryGetValue(op.level, out build))
			{
				Debug.LogError("[Application] Level " + op.level + " couldn't be loaded: no scene builder registered");
				op.isDone = true;
				return;
			}
			if (!op.additive)
			{
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && (object)go.transform.parent == null && !go.keepOnLoad)
						DestroyNow(go, true);
				Application.loadedLevel = op.level;
			}
			suspend++;
			try
			{
				build();
			}
			catch (Exception e)
			{
				Report(e);
			}
			finally
			{
				EndSuspend();
			}
			op.isDone = true;
		}

		// Awake/OnEnable of components added while suspended (scene building, Instantiate) run once all is in place.
		private static void EndSuspend()
		{
			if (--suspend > 0)
				return;
			while (waitingForAwake.Count > 0)
			{
				MonoBehaviour[] batch = waitingForAwake.ToArray();
				waitingForAwake.Clear();
				foreach (MonoBehaviour mb in batch)
					mb.waitingForAwake = false;
				foreach (MonoBehaviour mb in batch)
					mb.Refresh();
			}
		}

		internal static void RefreshTree(Transform t)
		{
			if (t.gameObject.isAsset || t.destroyed)
				return;
			foreach (Component c in t.gameObject.components.ToArray())
				c.Refresh();
			foreach (Transform child in t.children.ToArray())
				RefreshTree(child);
		}

		// ---- messages ----

		static readonly Dictionary<(System.Type, string, bool), MethodInfo> methods = new Dictionary<(System.Type, string, bool), MethodInfo>();

		// The method of that name (public or private, declared on the class or a base class) taking no argument, or,
		// when withArg, preferably one argument.
		static MethodInfo FindMethod(System.Type type, string name, bool withArg)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name, withArg), out found))
				return found;
			MethodInfo none = null, one = null;
			for (System.Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					int n = m.GetParameters().Length;
					if (n == 0 && none == null)
						none = m;
					else if (n == 1 && one == null)
						one = m;
				}
			}
			found = withArg && one != null ? one : none;
			methods[(type, name, withArg)] = found;
			return found;
		}

		internal static object Call(Component target, string name, object arg, bool withArg)
		{
			MethodInfo m = FindMethod(target.GetType(), name, withArg);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Report(e);
			}
			return null;
		}

		// An exception thrown by game code inside a message, coroutine or Invoke is logged, and the frame goes on, as in Unity.
		private static void Report(Exception e)
		{
			MethodBase site = e.TargetSite;
			string where = site != null && site.DeclaringType != null ? " (in " + site.DeclaringType.Name + "." + site.Name + ")" : "";
			Console.WriteLine("EXCEPTION: " + e.GetType().Name + ": " + e.Message.Replace('\n', ' ') + where);
			Console.Error.WriteLine(e);
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (GameObject go in SceneObjects())
				{
					foreach (Component c in go.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb == null || mb.started || !mb.isOn || mb.destroyed)
							continue;
						mb.started = true;
						any = true;
						IEnumerator routine = Call(mb, "Start", null, false) as IEnumerator;
						if (routine != null && !mb.destroyed)
							StartCoroutine(mb, routine);
					}
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (GameObject go in SceneObjects())
			{
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.started && mb.isOn && !mb.destroyed)
						Call(mb, message, null, false);
				}
			}
		}

		static void RunInvocations()
		{
			foreach (Invocation inv in invocations.ToArray())
			{
				if (inv.due > Time.time + 0.0001f)
					continue;
				invocations.Remove(inv);
				if (!inv.target.destroyed)
					Call(inv.target, inv.method, null, false);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				if (c.owner.destroyed)
				{
					c.done = true;
					return;
				}
				bool more;
				try
				{
					more = c.routine.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					more = false;
				}
				if (c.done)
					return;
				if (!more)
				{
					c.done = c.finished = true;
					foreach (Coroutine w in c.waiters)
						if (!w.done && w.wait == c)
							Advance(w);
					return;
				}
				object y = c.routine.Current;
				Coroutine child = y as Coroutine;
				if (child != null)
				{
					if (child.finished)
						continue;
					child.waiters.Add(c);
					c.wait = child;
					return;
				}
				c.wait = y;
				bool next = y is WaitForEndOfFrame ? endPhase : inFrame;
				c.frame = Time.frameCount + (next ? 1 : 0);
				if (y is WaitForSeconds)
					c.until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		static void RunCoroutines(bool end)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done)
					continue;
				if (c.owner.destroyed)
				{
					c.done = true;
					continue;
				}
				if (Time.frameCount < c.frame || c.wait is Coroutine || (c.wait is WaitForEndOfFrame) != end)
					continue;
				if (c.wait is WaitForSeconds && Time.time < c.until - 0.0001f)
					continue;
				if (c.wait is AsyncOperation && !((AsyncOperation)c.wait).isDone)
					continue;
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if ((object)c.owner == owner)
					c.done = true;
		}

		// ---- destroying ----

		static void ProcessDestroys()
		{
			while (toDestroy.Count > 0)
			{
				Object[] batch = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in batch)
					if (!o.destroyed)
						DestroyNow(o, true);
			}
		}

		static readonly HashSet<Object> destroying = new HashSet<Object>(ReferenceEqualityComparer.Instance);

		internal static void DestroyNow(Object obj, bool messages)
		{
			if (obj.destroyed || !destroying.Add(obj))
				return;
			try
			{
				GameObject go = obj as GameObject;
				Component comp = obj as Component;
				if ((object)go != null)
				{
					List<Component> all = new List<Component>();
					CollectComponents(go.transform, all);
					foreach (Component c in all)
						Ending(c as MonoBehaviour, true);
					foreach (Component c in all)
						Ending(c as MonoBehaviour, false);
					Transform parent = go.transform.parent;
					if ((object)parent != null)
						parent.children.Remove(go.transform);
					MarkDestroyed(go.transform);
				}
				else if ((object)comp != null)
				{
					// Destroying a Transform is silently ignored in this stub, unlike Unity, which
					// logs an error that the transform component cannot be destroyed.
					if (comp is Transform)
						return;
					Ending(comp as MonoBehaviour, true);
					Ending(comp as MonoBehaviour, false);
					comp.destroyed = true;
					comp.gameObject.components.Remove(comp);
				}
				else
					obj.destroyed = true;
			}
			finally
			{
				destroying.Remove(obj);
			}
		}

		static void CollectComponents(Transform t, List<Component> all)
		{
			all.AddRange(t.gameObject.components);
			foreach (Transform child in t.children.ToArray())
				CollectComponents(child, all);
		}

		// OnDisable (first pass) or OnDestroy (second pass) of a behaviour that goes away.
		static void Ending(MonoBehaviour mb, bool disable)
		{
			if (mb == null || mb.destroyed || mb.gameObject.isAsset)
				return;
			if (disable && mb.isOn)
			{
				mb.isOn = false;
				Call(mb, "OnDisable", null, false);
			}
			else if (!disable && mb.awoken)
			{
				mb.awoken = false;
				Call(mb, "OnDestroy", null, false);
			}
		}

		static void MarkDestroyed(Transform t)
		{
			GameObject go = t.gameObject;
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in t.children.ToArray())
				MarkDestroyed(child);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			if (!original)
				throw new ArgumentException("The thing you want to instantiate is null.");
			if (original is Material)
				return new Material((Material)original);
			GameObject source = original as GameObject;
			if ((object)source == null)
				source = ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			suspend++;
			try
			{
				GameObject copy = CloneTree(source.transform, null, map);
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = position ?? source.transform.position;
				copy.transform.localRotation = position.HasValue ? rotation : source.transform.rotation;
				foreach (KeyValuePair<object, object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			}
			finally
			{
				EndSuspend();
			}
			return (Object)map[original];
		}

		static GameObject CloneTree(Transform source, Transform parent, Dictionary<object, object> map)
		{
			GameObject from = source.gameObject;
			GameObject go = new GameObject(from.name);
			go.tag = from.tag;
			go.layer = from.layer;
			go.active = from.activeSelf;
			Transform t = go.transform;
			map[from] = go;
			map[source] = t;
			t.localPosition = source.localPosition;
			t.localRotation = source.localRotation;
			t.localScale = source.localScale;
			if ((object)parent != null)
			{
				t.parentTransform = parent;
				parent.children.Add(t);
			}
			foreach (Component c in from.components.ToArray())
			{
				if (c is Transform || c.destroyed)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				if (c is Behaviour)
					((Behaviour)n).enabled = ((Behaviour)c).enabled;
				map[c] = n;
				n.Added();
			}
			foreach (Transform child in source.children.ToArray())
				CloneTree(child, t, map);
			return go;
		}

		static readonly object Skip = new object();

		// Fields as Unity serializes them: for game classes public or [SerializeField] (not readonly, not [NonSerialized]);
		// for the stand-in's own component classes every field not [NonSerialized].
		static void CopyFields(object from, object to, System.Type type, Dictionary<object, object> map, int depth = 0)
		{
			for (System.Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType)))
						continue;
					object v = CopyValue(f.GetValue(from), map, depth);
					if (v != Skip)
						f.SetValue(to, v);
				}
			}
		}

		static bool Serializable(System.Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType)
				return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			if (t.Namespace != null && t.Namespace.StartsWith("System"))
				return false;
			// Any struct outside the System namespaces counts as serializable here, with or
			// without [Serializable], unlike Unity, which serializes a custom struct only when it
			// carries that attribute.
			return t.IsValueType || (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null)
				return null;
			if (v is Object)
			{
				object mapped;
				return map.TryGetValue(v, out mapped) ? mapped : v;
			}
			System.Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType)
				return v;
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				Array a = (Array)v;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = CopyValue(a.GetValue(i), map, depth);
					copy.SetValue(e == Skip ? null : e, i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v)
				{
					object e = CopyValue(item, map, depth);
					list.Add(e == Skip ? null : e);
				}
				return list;
			}
			if (depth < 7 && Serializable(t))
			{
				object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true)
					: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, copy, t, map, depth + 1);
				return copy;
			}
			return Skip;
		}
	}
}
