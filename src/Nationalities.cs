using UnityEngine;

/// <summary>
/// Sits on the MainLoader object and serves the nationalities loaded from XML, by type.
/// </summary>
public class Nationalities : MonoBehaviour
{
	public static Nationalities instance;

	void Awake()
	{
		// A second MainLoader from a scene reload destroys itself; the first one's stays.
		if (instance == null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// Nationalities are keyed by their type's int value; null when none is loaded.
	/// </summary>
	public Nationality GetNationality(ENationalityType type)
	{
		Nationality n = null;
		GameDataHolder.instance.nationalities.TryGetValue((int)type, out n);
		return n;
	}
}
