using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pop-out ball picker. The opener button is built only when doBallsMenu is set, and menuState
/// drives open and close so that only one transition runs at a time.
/// </summary>
public class BallBallsMenu : MonoBehaviour
{

	public bool doBallsMenu;
	List<Ball> allBalls = new List<Ball>();

	public int choosedBallIndex;
	private int ballMenuButtonKey;
	private int bM1;
	public Vector3 selectorPosition;
	public int selectedBall;
	public Transform[] iconsTransforms;	// A1 - A7
	public TextMesh[] iconsNumbers;		// A1 - A7
	public Vector3[] points;			// Where icons get placed
	private Vector3 oldPoint;
	private bool inTransition = false;
	private Texture2D defaultTexture;

	public EballMenuState menuState;

	void Start () 
	{
		CreateBallObjects();

		// With the menu off, no opener button is created and no textures are loaded, so
		// MoveSelector later falls back to a null defaultTexture.
		if(!doBallsMenu)
		{
			return;
		}

		// Our button to open menu
		UIItem ballMenuButton = new UIItem(
			//UIItem
			-900, //ID
			string.Empty, //name
			-1, //panel id
			true, //isVisible
			-1, //imgConfig
			default(EsnapType), default(EsnapType), //snap
			new Vector3(74, (Screen.height-64)-10 ,1), //position	
            0,//actionChanger
			//texture button (at the moment everything is the same here)
			new Vector2(0,0),
			//UIItemImg
			"64,64", //Size
			0, //Type 0 - mainActionImg, 1-mainImg
			false, //doPlainColor
			"UISystem/icons/icon_ball_2",	//Texture
			null, //objTexture
			ETextureStyle.none,
			ELayuotChildren.none, // enum layout children
			null, //UIBorder
			//UITextItem
			null,
			new UIAction(EMainActionType.openBallMenu, 0, 0, string.Empty, 0, transform),
			//-------------
            null, //StateActions
			false, // isLocked,
			ElistType.vertical,
            true //doLayout
			);

		
		// The returned key indexes uiItemsDict, so the lookup on the next line relies on
		// CreateUIItem having registered the item under that key.
		ballMenuButtonKey = UIItemsController.Instance.CreateUIItem(ballMenuButton);
		UIItemsController.Instance.uiItemsDict[ballMenuButtonKey].GetTransform().gameObject.SetActive(true);

		// Texture for missing ball
		defaultTexture = Resources.Load("Textures/UISystem/balls/normal_ball", typeof(Texture2D)) as Texture2D;

		// Load textures on balls
		LoadTexturesToBalls();
	}

	/// <summary>
	/// Fills objTexture for each ball only when a MainLoader exists; if allBalls is empty nothing
	/// is loaded.
	/// </summary>
	private void LoadTexturesToBalls()
	{
		MainLoader mainLoader = MainLoader.Instance;

		if(mainLoader != null)
		{
			for(int i = 0; i < allBalls.Count; i++)
			{
				allBalls[i].objTexture = Resources.Load("Textures/UISystem/" + allBalls[i].objTextureName, typeof(Texture2D)) as Texture2D;
			}
		}
	}

	/// <summary>
	/// Builds the seven built-in ball types when no MainLoader exists, else takes the loaded ones.
	/// The order of adds sets the index used by MoveSelector and iconsNumbers.
	/// </summary>
	private void CreateBallObjects()
	{
		MainLoader mainLoader = MainLoader.Instance;

		if(mainLoader == null)
		{
			//                  | Quanity | Score modificator | Effect | ReflectEffect |   Icon texture | Ball texture
			Ball bitmapBall_1 = new Ball(2, 1f, 0, 0, "UISystem/icons/icon_ball_normal", "balls/normal_ball");
			Ball bitmapBall_2 = new Ball(3, 1f,	0,	0, "UISystem/icons/icon_ball_fat", "balls/fat_ball");
			Ball bitmapBall_3 = new Ball(2, 1f,	1,	0, "UISystem/icons/icon_ball_fire", "balls/fire_ball");
			Ball bitmapBall_4 = new Ball(2, 2f,	0,	0, "UISystem/icons/icon_ball_quick", "balls/quick_ball");
			Ball bitmapBall_5 = new Ball(2, 1f,	0,	1, "UISystem/icons/icon_ball_rocket", "balls/rocket_ball");
			Ball bitmapBall_6 = new Ball(1, 1f,	0,	0, "UISystem/icons/icon_ball_small", "balls/small_ball");
			Ball bitmapBall_7 = new Ball(2, 1f,	0,	0, "UISystem/icons/icon_ball_turbo", "balls/turbo_ball");

			allBalls.Add(bitmapBall_1);
			allBalls.Add(bitmapBall_2);
			allBalls.Add(bitmapBall_3);
			allBalls.Add(bitmapBall_4);
			allBalls.Add(bitmapBall_5);
			allBalls.Add(bitmapBall_6);
			allBalls.Add(bitmapBall_7);
		}
		else
		{
			// The loaded ball data, in the same order of IDs.
			allBalls.AddRange(GameDataHolder.instance.allBalls.Values);
		}

	}	

	/// <summary>
	/// Toggles the menu. Calls that arrive during opening or closing are ignored, so a second tap
	/// cannot start another coroutine.
	/// </summary>
	public void ShowBallMenu()
	{
		UnityEngine.Debug.Log("Shownig ball menu. State: " + menuState);
		if(!doBallsMenu)
		{
			return;
		}

		switch(menuState)
		{
			case EballMenuState.notBuilded:

				return;

			case EballMenuState.closed:

				inTransition = true;
				menuState = EballMenuState.opening;
				StartCoroutine(ShowIcons());
				break;

			case EballMenuState.opened:

				inTransition = true;
				menuState = EballMenuState.closing;
				StartCoroutine(HideIcons());
				break;

			case EballMenuState.opening:
				break;

			case EballMenuState.closing:
				break;
		}

		UnityEngine.Debug.Log("END State: " + menuState);
	}
	
	/// <summary>
	/// Index i must be valid for both points and allBalls; Start fills allBalls with every ball type.
	/// </summary>
	public void MoveSelector(int i, int manualPosXOffset = 0)
	{
		choosedBallIndex = i;


		UnityEngine.Debug.Log("Move selector to " + i + " position");

		Vector3 moveNeeded = new Vector3();

		Texture2D newTexture = defaultTexture;

		if( points.Length  > 0 && i < points.Length )
		{	
			selectorPosition = points[i];
			moveNeeded = points[i];
			UnityEngine.Debug.Log("setting texture with index " + i + ": ball:" + allBalls[i] + "(" + GlobalHelper.BallToString(allBalls[i]) + ") texture:" + allBalls[i].objTexture + ", to position: " + points[i]);
			newTexture = allBalls[i].objTexture;
		}
		else
		{
		}	

		// Offsets the selector 8 units left, plus any manual offset, and 8 up. Out of range, it
		// lands at (-8 - offset, 8, 0) with the default texture.
		moveNeeded.x -= 8 + manualPosXOffset;			// move selector to the left
		moveNeeded.y += 8;			// slightly move up since it is too low
		selectorPosition = moveNeeded;

		renderer.material.mainTexture = newTexture;
	}
	


	/// <summary>
	/// numberOfBallsInLevel stays 0 here, so the chosen icon always shows "0". Index 0 is skipped
	/// by both checks.
	/// </summary>
	public void ChangeBallsNumbers(LevelController l)
	{

		MainLoader mainLoader = MainLoader.Instance;
		int numberOfBallsInLevel = 0;

		// Display in menu balls selector and correct number
		if(mainLoader != null)
		{
			if(choosedBallIndex > 0)
			{
				iconsNumbers[choosedBallIndex].text = "" + numberOfBallsInLevel;
			}
		}

		if(numberOfBallsInLevel <= 0 && choosedBallIndex > 0)
		{
			Debug.Log(" removing ball icon, transform: " + choosedBallIndex);
		}
	}
	
	/// <summary>
	/// t rises by 2 per second, so opening takes about half a second. Clearing inTransition aborts
	/// the loop, but the state is still set to opened.
	/// </summary>
	IEnumerator ShowIcons()
	{
		
		float t = 0f;
		Vector3 oldPos = new Vector3(0,0,0);
		
		while(t < 1f)
		{
			t += 2f * Time.deltaTime;

			if(!inTransition)
			{
				break;
			}
			
			Vector3 newPos = new Vector3(0,0,0);
			
			for(int i = 0; i < iconsTransforms.Length; i++)
			{
				newPos = points[i];
				newPos.x = GlobalHelper.CubicEaseOut(t, oldPos.x, points[i].x, 1f);
				iconsTransforms[i].localPosition = newPos;
			}
			
			yield return null;
		}

		menuState = EballMenuState.opened;
	}
	
	/// <summary>
	/// Mirrors ShowIcons: t falls from 1 to 0 in about half a second. Every icon is placed from
	/// oldPoint, not from its own slot.
	/// </summary>
	IEnumerator HideIcons()
	{
		float t = 1f;
		
		
		while(t > 0f)
		{
			t -= 2f * Time.deltaTime;

			if(!inTransition)
			{
				break;
			}
			
			Vector3 newPos = new Vector3(0,0,0);
			
			for(int i = 0; i < iconsTransforms.Length; i++)
			{
				newPos = oldPoint;
				newPos.x = GlobalHelper.CubicEaseOut(t, oldPoint.x, points[i].x, 1f);
				iconsTransforms[i].localPosition = newPos;
			}
			
			yield return null;
		}

		menuState = EballMenuState.closed;
	}

}
