using System.Collections.Generic;

/// <summary>
/// The players shown on the menu's player page; each MenuPlayerInfo adds itself while it exists.
/// </summary>
public class MainMenu
{
	public static List<MenuPlayerInfo> menuPlayerInfos = new List<MenuPlayerInfo>();
}
