// Stand-in for UnityEngine.SerializeField (Unity 4): a private field marked with it is copied by Instantiate.
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute
	{
	}
}
