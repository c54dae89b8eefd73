/*
 * Spreads the buttons across the UI camera's width with equal gaps once MainMenuController exists,
 * treating each button's world x scale as its width.
 */
using UnityEngine;
using System.Collections;

public class PositionEvenly : MonoBehaviour {
    public Transform[] buttons;
    public int marginLeft;
    public int marginRight;

	// Use this for initialization
	IEnumerator Start () {
        while (!MainMenuController.instance) { yield return null; }
        float screenWidth = (MainMenuController.instance.UICamera.ScreenToWorldPoint(new Vector3(Screen.width, 0,0))-
            MainMenuController.instance.UICamera.ScreenToWorldPoint(Vector3.zero)).x;
        float totalWidth = 0;
	    for (int i = 0; i<buttons.Length;++i)
        {
            totalWidth += buttons[i].lossyScale.x;
        }
        // For example, a width of 20, margins of 1 and three buttons of width 2 give (20-6-2)/2 =
        // 6, which places them at -8, 0 and 8. With one button the divisor is zero, but the gap is
        // only added after the last button, so it is never used.
        float interMargin = (screenWidth - totalWidth - marginLeft - marginRight)/(buttons.Length - 1);
        // Starts at the left screen edge plus the left margin, centred on zero, e.g. -20/2 + 1 =
        // -9.
        float currentx = -screenWidth / 2 + marginLeft;
        for (int i = 0; i < buttons.Length; ++i)
        {
            Debug.Log(string.Format("[PositionEvenly] interMargin: {0}, currentx: {1}, totalWidth: {2}", interMargin, currentx, totalWidth));
            
            Vector3 tmpPos = buttons[i].position;
            currentx += buttons[i].lossyScale.x/2;
            tmpPos.x = currentx;
            currentx += interMargin+ buttons[i].lossyScale.x / 2;
            
            buttons[i].position = tmpPos;
        }
	}
}
