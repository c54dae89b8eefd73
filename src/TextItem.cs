/*
 * GameItem subclass with name and text IDs whose setters write the inherited ID, name and
 * mainText.
 */
using UnityEngine;

public class TextItem : GameItem {

	public int nameID;
	public int textID;

	public TextItem () {
		
	}

	public override void SetID (int i) {
		ID = i;
	}
	
	public override void SetName (string n) {
		name =n;
	}
	
	public override void SetDescription (string n) {
		mainText =n;
	}

}
