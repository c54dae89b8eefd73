/*
 * Holds one player's profile, match totals and ball stock. Ball counts in myBalls are stored XORed
 * with PlayerDataHolder.xorKey: each read decodes with the key and each write encodes again, so
 * code that reads the dictionary directly sees encoded numbers. The nationality setters look up
 * the Nationality in a Nationalities source and keep nationalityType in step. PreparePlayerObject
 * builds the visible model, swapping in the female model when needed, and textures its suits from
 * that nationality.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class Player
{
	public string playerName = "Player Name" ;
	public bool isHumanPlayer; //false=simple, true=human
	public ENationalityType nationalityType;
	public Nationality nationality;
	public int sex;


	/// <summary>
	/// Reads 0 while nationality is unset. Writing casts the int to ENationalityType and looks it
	/// up in Nationalities.instance.
	/// </summary>
	public int nationalityID{ //used in playerselection
		
		get{
			if(nationality != null){
				return nationality.ID;
			}
			else {
				return 0;
			}
		}
		set{
			ChangeNationality(Nationalities.instance, (ENationalityType)value);
		}
	}
	
	
	public int shirt;
	public int hair;
	
	
	public int tPlayedMatches  = 0;
	public	int tWon   = 0;
	public	int tLost   = 0;
	public	int tAllShots  = 0;
	public	int tAllGoals  = 0;
	public	int tPoints  = 0;
	public int cLastLevelPlayed = 0;
	

	
	/// <summary>
	/// Values are encoded counts, not raw ones; go through AddBall, RemoveBall and GetBallAmount.
	/// </summary>
	public Dictionary<BallType,int> myBalls = new Dictionary<BallType, int>();
	
	public void PrepareNationality(Nationalities source){
		nationality = source.GetNationality(nationalityType);
	}
	

		/// <summary>
		/// Creates the dictionary if it is null. Example: with 3 balls stored as 3^key,
		/// AddBall(type, 2) decodes 3, adds it to get 5 and stores 5^key. A new type is stored as
		/// quantity^key, so the default quantity of 0 registers the type with zero balls.
		/// </summary>
		public void AddBall (BallType ballID, int quantity = 0)
		{	Debug.Log ("Adding "+quantity  + " ball(s)(type:"+ballID+") to player ");
			if(myBalls == null){
				myBalls = new Dictionary<BallType, int>();
			}
			if(myBalls.ContainsKey(ballID)) //if was added earlier
			{//add quantity to the total
				
				quantity += myBalls[ballID] ^ PlayerDataHolder.xorKey;
				myBalls[ballID] = quantity ^ PlayerDataHolder.xorKey;
			}
			else//no quantity added before
			{//set the added quantity
				myBalls[ballID] = quantity ^ PlayerDataHolder.xorKey;
			}			
		}
		
		/// <summary>
		/// Does nothing when the dictionary or the type is missing. Otherwise the decoded count
		/// minus quantity is floored at 0, so removing 5 from 3 stores 0^key.
		/// </summary>
		public void RemoveBall (BallType ballID, int quantity = 0)
		{
		if(myBalls == null){
				return;
			}
			if(myBalls.ContainsKey(ballID)) //if was added earlier
			{
				quantity = (myBalls[ballID] ^ PlayerDataHolder.xorKey) - quantity ;
				
				if(quantity<0){quantity =0;}
				myBalls[ballID] = quantity ^ PlayerDataHolder.xorKey;
			}
		}
	/// <summary>
	/// Returns 0 when myBalls is null or lacks the type, because both exceptions are caught and
	/// ignored.
	/// </summary>
	public int GetBallAmount  (BallType ballID)
		{	
		int quantity = 0;
			try{
			quantity = myBalls[ballID] ^ PlayerDataHolder.xorKey;
			}
			catch(NullReferenceException){
				}
			catch(KeyNotFoundException){
			}
				return quantity;
		}
	
	
	public void ChangeNationality(Nationalities source, ENationalityType newNationalityType){
		nationality = source.GetNationality(newNationalityType);
		nationalityType = newNationalityType;
	}
	
	
	/// <summary>
	/// Returns without a change when there is no renderer or material. Only the first material gets
	/// the suit, and sex values other than 0 and 1 change nothing.
	/// </summary>
	public void changeNationalitySkin(Transform t, int sex){
		if(t.renderer == null)return;
		if(t.renderer.material == null)return;
		if(sex == (int)Gender.Male){
			t.renderer.materials[0].mainTexture = nationality.GetSuitForMale();
		}
		else if(sex == (int)Gender.Female){
			t.renderer.materials[0].mainTexture = nationality.GetSuitForFemale();
		}
	}
	
	/// <summary>
	/// For a female player the passed object is destroyed and models[2] is spawned with its saved
	/// position and rotation, so callers must use the returned transform rather than playerObject.
	/// </summary>
	public Transform PreparePlayerObject(GameObject playerObject, GameObject[] models){

		Quaternion rotation = playerObject.transform.rotation;
		Vector3 position = playerObject.transform.position;
		GameObject finalGoToReturn = playerObject;
		if (sex == (int)Gender.Female)
		{
			GameObject.DestroyImmediate(playerObject.gameObject);
			finalGoToReturn = GameObject.Instantiate (models[2], position, rotation) as GameObject;
			finalGoToReturn.transform.rotation = rotation;
			finalGoToReturn.transform.position = position;
		}


		// Walks direct children only; only a renderer with exactly two materials gets the
		// nationality suit.
		foreach( Transform child in finalGoToReturn.transform ){
			if(child.renderer != null){
				if(child.renderer.materials.Length == 2){
					changeNationalitySkin(child, sex);
				}
			}
		}
		return  finalGoToReturn.transform ;
	}
}
