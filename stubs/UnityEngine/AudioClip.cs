// Stand-in for UnityEngine.AudioClip (Unity 4): a .wav file loaded by Resources; no sound is played, only its length
// (from the WAV header) is known.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		internal AudioClip(string name, byte[] wav)
		{
			this.name = name;
			length = WavLength(wav);
		}

		// data chunk size / byte rate from the "fmt " chunk; 0 when the header cannot be read.
		static float WavLength(byte[] b)
		{
			if (b.Length < 12 || b[0] != 'R' || b[1] != 'I' || b[2] != 'F' || b[3] != 'F')
				return 0f;
			int byteRate = 0;
			int pos = 12;
			while (pos + 8 <= b.Length)
			{
				string id = System.Text.Encoding.ASCII.GetString(b, pos, 4);
				int size = BitConverter.ToInt32(b, pos + 4);
				if (id == "fmt " && pos + 16 <= b.Length)
					byteRate = BitConverter.ToInt32(b, pos + 16);
				else if (id == "data")
					return byteRate > 0 ? (float)((uint)size / (double)byteRate) : 0f;
				pos += 8 + size + (size & 1);
			}
			return 0f;
		}
	}
}
