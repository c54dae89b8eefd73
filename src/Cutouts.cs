/*
 * On Awake, hides the footer, builds a list of four equipment images for each MainMenu player,
 * stores the lists in a dictionary, and then shows the footer again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cutouts:MonoBehaviour
{

		private Texture2D textureHead;
		
		public GameObject footer;

		private void Awake ()
		{
				footer.SetActive (false);
				Init ();
		}


		private void Init ()
		{
				int n = 0;
				bTest = true;
				foreach (MenuPlayerInfo playerInfo in MainMenu.menuPlayerInfos) {
						textureHead = playerInfo.GetPlayerImage (1, EquipmentSlot.Head);
						
						Texture2D textureHands = playerInfo.GetPlayerImage (0, EquipmentSlot.RightHand);
						
						Texture2D body = playerInfo.GetPlayerImage (2, EquipmentSlot.LeftHand);
						
						Texture2D legs = playerInfo.GetPlayerImage (3, EquipmentSlot.RightHand);
						
						

						// Keys run 1, 2, 3, 4 for the first four players; when n reaches 4 it
						// resets to -1, so the next key is 0 and later keys reuse 1, 2 and onward.
						if (n == 4)
								n = -1;
						// Order is hands, head, body, legs. Assigning through the indexer replaces
						// any earlier entry with the same key.
						textures [n + 1] = new List<Texture2D> (new Texture2D[4]{ textureHands, textureHead , body,legs });
						n++;
				}

			footer.SetActive (true);
		}


		private void OnGUI ()
		{
				TestPlayer ();
		}

		private bool bTest = false;
		
		private Dictionary<int,List<Texture2D>> textures = new Dictionary<int,List<Texture2D>> ();

		public void TestPlayer ()
		{
				if (!bTest)
						return;
		}
}
