/*
 * Serializable base for named game items, holding ID, panel, text and texture path fields behind
 * virtual accessors. The getters return the fields, but the base setters do nothing, so a subclass
 * must override a setter, as Level does, for it to store anything.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GameItem
{
	public string name;
	
	public int ID;
	
	public string mainText;
	
	public int panelID;
	
	public string texturePath;

	public virtual void SetID(int i)
	{
		
	}

	public virtual void SetPanelID(int i)
	{

	}

	public virtual void SetName(string n)
	{
		
	}

	public virtual void SetIsBought(bool b)
	{
		
	}

	public virtual void SetDescription(string n)
	{
		
	}

	public virtual int GetID()
	{
		return ID;
	}
	
	public virtual int GetPanelID()
	{
		return panelID;
	}
	
	public virtual string GetName()
	{
		return name;
	}
	public virtual string GetDescription()
	{
		return mainText;
	}
}
