// Stand-in for UnityEngine.YieldInstruction (Unity 4): base of what a coroutine can yield.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
