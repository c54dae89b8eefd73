// Stand-in for UnityEngine.TouchScreenKeyboard (Unity 4): the on-screen keyboard. It stays open until the host
// answers it (Engine.KeyboardAnswer: text, done) or cancels it (Engine.KeyboardCancel: wasCanceled, not done).
namespace UnityEngine
{
	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard current;

		string m_Text;
		bool m_Done;
		bool m_Canceled;

		TouchScreenKeyboard(string text)
		{
			m_Text = text ?? string.Empty;
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default,
			bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
		{
			if (current != null && current.active)
				current.m_Canceled = true;
			current = new TouchScreenKeyboard(text);
			Debug.Log("[TouchScreenKeyboard] Open " + keyboardType + " \"" + current.m_Text + "\"");
			return current;
		}

		// True while a keyboard is open and not yet answered or cancelled.
		public static bool visible { get { return current != null && current.active; } }

		public string text { get { return m_Text; } set { m_Text = value; } }
		public bool done { get { return m_Done; } }
		public bool wasCanceled { get { return m_Canceled; } }
		private bool active { get { return !m_Done && !m_Canceled; } }

		internal void Answer(string text)
		{
			m_Text = text ?? string.Empty;
			m_Done = true;
		}

		internal void Cancel()
		{
			m_Canceled = true;
		}
	}
}
