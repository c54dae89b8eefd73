// Stand-in for UnityEngine.Coroutine (Unity 4): returned by StartCoroutine; yielding it waits until it ends.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done, finished;
		internal object wait;
		internal int frame;
		internal float until;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();

		internal Coroutine()
		{
		}
	}
}
