using UnityEngine;

public class ToShopButton : BasicButton, IClickable
{
    public GameObject shopPage;

    public override void OnClick()
    {
        // Suppresses the analytics that fire on enable during the page switch; it is cleared
        // before the shop page is shown, so only the shop page is counted.
        AnalyticsOnEnable.dontSendFlag = true;
        base.OnClick();
        Debug.Log("click");
        // Replaces the group 1 page with this button's shop page after the base switch; Back
        // returns to the page left here.
        ShopUIController.lastShopPage = activePages[1];
        activePages[1].SetActive(false);

        activePages[1] = shopPage;
        AnalyticsOnEnable.dontSendFlag = false;
        shopPage.SetActive(true);

        PlayerInfoController.UpdateAll();
    }
}
