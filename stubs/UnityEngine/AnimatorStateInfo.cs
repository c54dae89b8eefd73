// Stand-in for UnityEngine.AnimatorStateInfo (Unity 4).
namespace UnityEngine
{
	/// <summary>
	/// This stub has only nameHash and normalizedTime; Unity's struct also has IsName, length and
	/// more.
	/// </summary>
	public struct AnimatorStateInfo
	{
		internal int hash;
		internal float time;

		public int nameHash
		{
			get { return hash; }
		}

		public float normalizedTime
		{
			get { return time; }
		}
	}
}
