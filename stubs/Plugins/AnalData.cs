// Stand-in for the analytics wrapper's saved state (kept through PlayerPrefsController as the
// string form GlobalHelper.AnalDataToString / StringToAnalData give it).
public class AnalData
{
	/// <summary>Number of launches counted by AnalGooglePlug.RegisterPlay.</summary>
	public int plays;
}
