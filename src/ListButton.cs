/*
 * A tab-style BasicButton whose icon shows one half of its texture when its page is the group's
 * active page, and the other half otherwise. Awake shows or hides targetPage according to
 * firstPage, and every UpdateAll call redraws the state.
 */
using System.Collections;
using UnityEngine;

public class ListButton : BasicButton, IUIUpdatable
{
    public Texture icon;

    void Awake()
    {
        renderer.material.mainTexture = icon;
        // A v scale of 0.5 shows half the texture, and the y offset below picks which half. The
        // 1.25 width is re-centred by the -0.125 u offset.
        renderer.material.SetTextureScale("_MainTex", new Vector2(1.25f, 0.5f));
        PlayerInfoController.RegisterUpdatable(this);

        if (firstPage)
        {
            if (targetPage != null)
            {
                activePages[pageGroupID] = targetPage;
            }

            targetPage.SetActive(true);
        }
        else
        {
            targetPage.SetActive(false);
        }

        SetActiveState();
    }

	void OnDestroy()
	{
        PlayerInfoController.UnregisterUpdatable(this);
	}

	public override void OnClick()
	{
	    base.OnClick();
	}

    public void SetActiveState()
    {
        GameDataHolder.instance.StartCoroutine(SetActiveStateC());
    }

    IEnumerator SetActiveStateC()
    {
        // Waits until the end of the frame so activePages reflects the Awake calls made this
        // frame.
        yield return new WaitForEndOfFrame();
        // The button may be gone by then, e.g. after a scene change.
        if (this == null) yield break;

        Debug.Log("pageGroupID:" + pageGroupID + " name:" + activePages[pageGroupID].name + " target:" + targetPage);

        if (activePages[pageGroupID] == targetPage)
        {
            renderer.material.SetTextureOffset("_MainTex", new Vector2(-0.125f, 0f));
        }
        else
        {
            renderer.material.SetTextureOffset("_MainTex", new Vector2(-0.125f, 0.5f));
        }
    }

	public void UpdateUI()
	{
		SetActiveState();
	}
}
