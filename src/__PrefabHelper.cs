/*
 * Exposes player prefabs and a fade plane through a static instance that is set in Start and
 * survives scene loads.
 */
using UnityEngine;

public class __PrefabHelper : MonoBehaviour
{
	public static __PrefabHelper instance;
	
	public GameObject[] playerPrefabs; 
	public GameObject fadePlane;
	
	void Start()
	{
		DontDestroyOnLoad(this);	
		instance = this;
	}
	
	
}
