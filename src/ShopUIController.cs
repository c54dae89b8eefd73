/*
 * Builds the shop pages. Init hides every page except page 2, puts two free-offer items on page 0,
 * and creates every shop item on the page of its group, adding each to that page's swipe panes.
 * Items on one page form a row, 600 units apart along x from the page's position. Start must run
 * before Init, since it sets instance and registers page 0 as an active page.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopUIController : MonoBehaviour {
    private const int itemXOffset = 600;
    private const int SHOP_GROUP_FREE = 0;
    public static GameObject lastShopPage;
    public static ShopUIController instance = null;

    public GameObject shopItemPrefab, freeItemTapjoyPrefab, freeItemAdColonyPrefab;

    public GameObject[] shopPages;
    public GameObject shopMainPage;
    public ToShopButton toVipPage;

    /// <summary>
    /// Index into shopPages of the page left visible by Init.
    /// </summary>
    int shopActivePage = 2;

    void Start()
    {
        instance = this;
        BasicButton.activePages[1] = shopPages[0];
        
    }
    public void Init()
    {
        for (int i = 0; i < shopPages.Length; i++) {
            shopPages[i].SetActive(false);
        }
        shopPages[shopActivePage].SetActive(true);

        ShopBuyButton.toVipPage = toVipPage;

        GameObject go;
        //Free items
        int shopCurrGroup = SHOP_GROUP_FREE;

        Vector3 pos = shopPages[0].transform.position;

        go = Instantiate(freeItemTapjoyPrefab, pos, Quaternion.identity) as GameObject;
        go.GetComponent<ShopItemUI>().SetupItem(GameDataHolder.instance.tapjoySettings);
        // These handlers are added on every Init call and show a simple popup when Tapjoy fails.
        TapjoyPlugin.showOffersFailed += () => { PopupHelper.SimplePopup("Cannot connect to tapjoy"); };
        TapjoyPlugin.connectCallFailed += () => { PopupHelper.SimplePopup("Cannot connect to tapjoy"); };
        go.transform.parent = shopPages[shopCurrGroup].transform;
        shopPages[shopCurrGroup].GetComponent<PaneSwipeNew>().panes.Add(go.transform);
        pos.x += itemXOffset;

        go = Instantiate(freeItemAdColonyPrefab, pos, Quaternion.identity) as GameObject;
        go.GetComponent<ShopItemUI>().SetupItem(GameDataHolder.instance.adColonySettings);
        go.transform.parent = shopPages[shopCurrGroup].transform;
        shopPages[shopCurrGroup].GetComponent<PaneSwipeNew>().panes.Add(go.transform);

        //shop items
        shopCurrGroup++;
        // Shop items start on page 1; the loop below switches page whenever an item's group
        // differs from the current one.
        pos = shopPages[shopCurrGroup].transform.position;

        ShopItem si;
        // Count is the number of items, but keys can have gaps, so each missing key raises the
        // bound by one. For example, with keys 0, 1 and 3 and a Count of 3, index 2 is missing,
        // the bound grows to 4, and index 3 is read.
        int itemCount = GameDataHolder.instance.shopItems.Count;
        for (int i = 0; i < itemCount; i++)
        {
            try
            {
                si = GameDataHolder.instance.shopItems[i];
            }
            catch (KeyNotFoundException)
            {
                si = null;
                itemCount++;
            }
            if (si == null) continue;

            // A change of group restarts x at the origin of that group's page.
            if (si.group != shopCurrGroup)
            {
                shopCurrGroup = si.group;
                pos = shopPages[shopCurrGroup].transform.position;
            }

            go = Instantiate(shopItemPrefab, pos, Quaternion.identity) as GameObject;
            go.GetComponent<ShopItemUI>().SetupItem(si);

            go.transform.parent = shopPages[shopCurrGroup].transform;
            shopPages[shopCurrGroup].GetComponent<PaneSwipeNew>().panes.Add(go.transform);

            pos.x += itemXOffset;
        }
        
    }
}
