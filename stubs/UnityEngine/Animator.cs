// Stand-in for UnityEngine.Animator (Unity 4) without a state machine: integer parameters are kept; the current state
// is always "Base Layer.idle", a clip of 1 s whose normalizedTime grows with the scaled time since the last parameter
// change (no wrap).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		[System.NonSerialized] readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		[System.NonSerialized] float changedAt = Time.time;

		// CRC-32 of the name, as Unity hashes state and parameter names.
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}

		public void SetInteger(string name, int value)
		{
			if (GetInteger(name) == value)
				return;
			integers[name] = value;
			changedAt = Time.time;
		}

		private int GetInteger(string name)
		{
			int value;
			integers.TryGetValue(name, out value);
			return value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.hash = StringToHash("Base Layer.idle");
			info.time = Time.time - changedAt;
			return info;
		}
	}
}
