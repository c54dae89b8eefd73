/// <summary>
/// Callback contract for sending a TapjoyEvent: success reports whether content is available, and
/// failure passes an error string.
/// </summary>
public interface ITapjoyEvent
{
	void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);

	void SendEventFailed(TapjoyEvent tapjoyEvent, string error);
}
