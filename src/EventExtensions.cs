namespace EventExtensions
{
	public delegate void EventDelegate();

	public delegate void EventDelegate<T>(T arg);

	/// <summary>
	/// Raises an event only when it has subscribers.
	/// </summary>
	public static class EventDelegateExtensions
	{
		public static void Fire(this EventDelegate d)
		{
			if (d != null)
			{
				d();
			}
		}

		public static void Fire<T>(this EventDelegate<T> d, T arg)
		{
			if (d != null)
			{
				d(arg);
			}
		}
	}
}
