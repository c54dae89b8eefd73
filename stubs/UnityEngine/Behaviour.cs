// Stand-in for UnityEngine.Behaviour (Unity 4): a component that can be enabled or disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool isEnabled = true;

		internal bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				Refresh();
			}
		}
	}
}
