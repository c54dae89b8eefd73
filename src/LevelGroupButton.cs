/*
 * Passes its id to CountrySelectionController.SelectLevelGroup on tap.
 */
using UnityEngine;

public class LevelGroupButton : AbstractButton
{
	public int id;

    public override void OnClick()
	{
        Debug.Log("Selecting level group " + id);
        CountrySelectionController.SelectLevelGroup(id);
	}
}
