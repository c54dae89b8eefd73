/*
 * Serializable GameItem subclass for a nationality. It keeps the nationality's type, display name,
 * flag and male and female suit textures in private serialized fields, reached only through paired
 * setters and getters. It overrides none of GameItem's virtual setters, so SetID or SetName on it
 * leave ID and name unchanged.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Nationality :  GameItem 
{
    [SerializeField]
    private ENationalityType nationalityType;

    [SerializeField]
    private string nationaltyName;

    [SerializeField]
    private Texture2D flag;

    [SerializeField]
    private Texture2D suitMale;

    [SerializeField]
    private Texture2D suitFemale;

    private Texture2D texture;

    public void SetNationalityType(ENationalityType e)
    {
        nationalityType = e;
    }
    public ENationalityType GetNationalityType()
    {
        return nationalityType;
    }
    public void SetNationalityName(string s)
    {
        nationaltyName = s;
    }
    public string GetNationalityName()
    {
        return nationaltyName;
    }
    public void SetFlag(Texture2D f)
    {
        flag = f;
    }
    public Texture2D GetFlag()
    {
        return flag;
    }
    public void SetSuitForMale(Texture2D f)
    {
        suitMale = f;
    }
    public Texture2D GetSuitForMale()
    {
        return suitMale;
    }
    public void SetSuitForFemale(Texture2D f)
    {
        suitFemale = f;
    }
    public Texture2D GetSuitForFemale()
    {
        return suitFemale;
    }
}
