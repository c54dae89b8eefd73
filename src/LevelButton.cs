/*
 * Base for level buttons, holding the LevelHelper each one acts on.
 */
using UnityEngine;

public abstract class LevelButton : AbstractButton
{
	public LevelHelper thisLevelHelper;

}
