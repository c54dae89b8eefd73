// Stand-in for UnityEngine.TextAsset (Unity 4): a .xml/.txt file loaded by Resources.Load.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;

		internal TextAsset(string name, byte[] data)
		{
			this.name = name;
			this.data = data;
		}

		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); }
		}

		public override string ToString()
		{
			return text;
		}
	}
}
