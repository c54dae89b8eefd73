// Stand-in for UnityEngine.WaitForEndOfFrame (Unity 4): resumes a coroutine after LateUpdate of the frame.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
