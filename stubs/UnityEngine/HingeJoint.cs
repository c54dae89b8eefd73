// Stand-in for UnityEngine.HingeJoint (Unity 4): state only, nothing is simulated.
namespace UnityEngine
{
	public class HingeJoint : Joint
	{
	}
}
