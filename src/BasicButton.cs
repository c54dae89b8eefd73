/*
 * Switches pages within numbered page groups. The static activePages maps each group ID to the
 * page it currently shows, and ListButton, ToShopButton and BackButton use it too. A click sets
 * backTo for BackButton, hides the group's current page, shows targetPage and records it as the
 * group's page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Screen = UnityEngine.Screen;

public class BasicButton : AbstractButton, IClickable
{
    private static Dictionary<int, GameObject> actPages;
    public GameObject targetPage;

    public int pageGroupID;
    public GameObject prevPage;
    public bool firstPage;

    public static Dictionary<int, GameObject> activePages
    {
        get { return actPages; }
        set { actPages = value; }
    }

    public void Awake()
    {
        Init();
    }

    private void Init()
    {
        Debug.Log("[BasicButton] setting up button, page " + pageGroupID + ", firstPage:" + firstPage);
        if (activePages == null)
        {
            activePages = new Dictionary<int, GameObject>();
        }

        // The group's starting page is registered only while lastResults is null and targetPage is
        // set; otherwise any existing entry stands.
        if (firstPage && GameDataHolder.instance.lastResults == null && targetPage != null)
        {
            activePages[pageGroupID] = targetPage;
        }
    }

    public override void OnClick()
    {
        if (targetPage == null)
        {
            Debug.LogWarning("[BasicButton] target page not set!");
            return;
        }

        Debug.Log("[BasicButton] basic button clicked, target page: " + targetPage.name + ", group:" + pageGroupID);

        if (prevPage != null)
        {
            backTo = prevPage;
        }

        // HomeImage clears backTo. Any other group 0 click points backTo at the page being left,
        // overriding prevPage.
        if (targetPage.name == "HomeImage")
        {
            backTo = null;
        }
        else if (pageGroupID == 0)
        {
            backTo = activePages[pageGroupID];
        }
        
        // The indexer needs an entry for this group already, from a firstPage button or an earlier
        // click, or it throws.
        if (activePages[pageGroupID] != null)
        {
            activePages[pageGroupID].SetActive(false);
        }
        else
        {
            Debug.LogError("[BasicButton] active page in group " + pageGroupID + " is null!");
        }

        targetPage.SetActive(true);

        if (targetPage != null)
        {
            activePages[pageGroupID] = targetPage;
        }

        AdColonyManager.lastV4VCAmount = AdColony.GetV4VCAmount();
        PlayerInfoController.UpdateAll();
    }
}
