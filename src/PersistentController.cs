/*
 * The first Instance access creates a GameObject with this component and keeps it across scene
 * loads. Later calls return the same object.
 */
using UnityEngine;

public class PersistentController : MonoBehaviour
{
	private static PersistentController _instance;

	private MainLoader mainLoader;

	private PersistentController ()
	{
	}

	public static PersistentController Instance {
		get {
			if (_instance == null) {
				_instance = new GameObject ().AddComponent<PersistentController> ();
				_instance.name = "PersistentController";
				_instance.DontDestroy ();
			}
			return _instance;
		}
	}

	private void DontDestroy ()
	{
		DontDestroyOnLoad (transform.gameObject);
	}
}
