// Stand-in for UnityEngine.AsyncOperation (Unity 4): an additive level load; yielding it waits until the level is built.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal int level;
		internal bool additive;

		internal bool isDone { get; set; }
	}
}
