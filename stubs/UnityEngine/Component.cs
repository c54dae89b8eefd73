// Stand-in for UnityEngine.Component (Unity 4): the object it sits on, lookups, the legacy shortcuts.
namespace UnityEngine
{
	public class Component : Object
	{
		GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
			internal set { owner = value; }
		}

		public Transform transform { get { return owner.transform; } }

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public bool CompareTag(string tag)
		{
			return owner.tag == tag;
		}

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}

		public Component GetComponent(System.Type type)
		{
			return owner.GetComponent(type);
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return owner.GetComponentInChildren<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			owner.SendMessage(methodName, value);
		}

		// Called once the component sits on its GameObject.
		internal virtual void Added()
		{
		}

		// Brings the messages (Awake, OnEnable, OnDisable) in line with the active/enabled state.
		internal virtual void Refresh()
		{
		}
	}
}
