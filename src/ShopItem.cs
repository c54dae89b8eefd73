/*
 * Serializable GameItem subclass holding a shop entry's group, reward type, quantity and price;
 * its setters write fields directly and its getters read them back.
 */
using UnityEngine;

[System.Serializable]
public class ShopItem : GameItem {
	
	public int group;
	public int typeID;
	public int quantity;
	public int price;
	public int nameID;
	public int textID;
	public string description;
	public ERewardType itemShopType;
	
	public string shopIdString;
	
	public ShopItem () {
		
	}
	
	public override void SetID (int i) {
		ID = i;
	}
	
	public override void SetName (string n) {
		name =n;
	}
	
	/// <summary>
	/// The text goes into the inherited mainText field; the public description field is left
	/// untouched.
	/// </summary>
	public override void SetDescription (string n) {
		mainText =n;
	}
	
	public void SetGroupNumber (int i) {
		group = i;
	}
	
	public void SetMyType ( ERewardType i ) {
		itemShopType = i;
	}
	
	public void SetPrice (int p) {
		price = p;
	}
	
	/// <summary>
	/// Only a non-empty path replaces texturePath; an empty one, including the default argument,
	/// keeps the current value.
	/// </summary>
	public void SetMainTextureFromPath (string p="") {
		Debug.Log("setting texture as : " + p);
		if (p!=string.Empty) {
			texturePath = p;
		}
	}
	

    public string GetLevelTextureAsString()
    {
        return texturePath;
    }
	

	public ERewardType GetThisItemType () {
		return itemShopType;
	}
	
	public int GetPrice () {
		return price;
	}
	
	
}
