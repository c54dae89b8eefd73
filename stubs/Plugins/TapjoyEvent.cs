// Stand-in for the Tapjoy plugin's TapjoyEvent (only named by ITapjoyEvent).
public class TapjoyEvent
{
}
