// Stand-in for UnityEngine.MonoBehaviour (Unity 4): engine messages by name (Awake, OnEnable, Start, Update, LateUpdate,
// OnDisable, OnDestroy), coroutines and Invoke. The frame loop itself is in Engine.cs.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, isOn, started, waitingForAwake;

		internal override void Added()
		{
			if (gameObject.isAsset)
				return;
			if (Engine.suspend > 0)
			{
				waitingForAwake = true;
				Engine.waitingForAwake.Add(this);
			}
			else
				Refresh();
		}

		internal override void Refresh()
		{
			if (destroyed || gameObject.isAsset || waitingForAwake)
				return;
			if (!awoken && gameObject.activeInHierarchy)
			{
				awoken = true;
				Engine.Call(this, "Awake", null, false);
				if (destroyed)
					return;
			}
			bool active = gameObject.activeInHierarchy;
			bool on = awoken && active && enabled;
			if (on && !isOn)
			{
				isOn = true;
				Engine.Call(this, "OnEnable", null, false);
			}
			else if (!on && isOn)
			{
				isOn = false;
				Engine.Call(this, "OnDisable", null, false);
			}
			// Coroutines end when the object is deactivated (not when only the behaviour is disabled).
			if (!active)
				Engine.StopCoroutines(this);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		// In Unity this stops only coroutines started by method name (StartCoroutine(string)), which the game never does:
		// coroutines started from an IEnumerator go on, so here it stops nothing.
		public void StopCoroutine(string methodName)
		{
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}

		// Calls the method (public or private) after `time` seconds of scaled time.
		public void Invoke(string methodName, float time)
		{
			Engine.invocations.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time });
		}
	}
}
