/*
 * Handles a shop item tap according to its group. Group 0 opens an ad or offer wall by item ID,
 * group 1 starts a store purchase, and groups 2 and 3 spend VIP points on water bottles or balls.
 * Every path, failed or not, ends with UpdateAll.
 */
using UnityEngine;

public class ShopBuyButton : AbstractButton
{
    public ShopItem thisItem;
    public static ToShopButton toVipPage;

    public override void OnClick()
    {
        switch (thisItem.group)
        {
            case 0:
                // Only IDs 10 and 9 do anything in group 0; any other ID goes straight to the
                // refresh.
                if (thisItem.ID == 10)
                {
                    AnalGooglePlug.SendEventtoGoogle("Shop_buy", "AdColony", AdColony.GetV4VCAmount().ToString(), 0);
                    PopupHelper.AdColonyConfirm();
                }
                else if (thisItem.ID == 9)
                {
                    Debug.Log("[***]" + TapjoyWrapper.instance.GetConnectionStatus());
                    AnalGooglePlug.SendEventtoGoogle("Shop_buy", "Tapjoy", string.Empty, 0);
                        TapjoyPlugin.ShowOffers();
                }
                break;
            case 1:
                // Completing the purchase is left to StoreManager; nothing is granted here.
                AnalGooglePlug.SendEventtoGoogle("Shop_buy", thisItem.shopIdString.ToString(), string.Empty, 0);
                StoreManager.Purchase(thisItem.shopIdString);
                break;
            case 2:
                {
                    // Shop_buy is sent before the funds check, and Shop_bought only on success.
                    AnalGooglePlug.SendEventtoGoogle("Shop_buy", thisItem.shopIdString.ToString(), string.Empty, 0);

                    // Equal funds pass: with 5 points and a price of 5, the purchase goes through
                    // and leaves 0.
                    if (PlayerDataHolder.instance.premiumPoints < thisItem.price)
                    {
                        PopupHelper.PopupNotEnoughVips();
                    }
                    else
                    {
						AnalGooglePlug.SendEventtoGoogle("Shop_bought", thisItem.shopIdString.ToString(), string.Empty, 0);

                        // For example, with 8 points, price 3 and quantity 10, points drop to 5
                        // and bottles rise by 10. Both values are saved, and the popup reads "10
                        // water bottles".
                        PlayerDataHolder.instance.premiumPoints -= thisItem.price;
	                    PlayerDataHolder.instance.waterBottles += thisItem.quantity;
	                    PlayerDataHolder.instance.SaveVIPWaterScoreData();

                        PopupHelper.SimplePopup(thisItem.quantity + " water bottles\nwere added to your account.");
                    }
                }
                break;
            case 3:
                {
                    AnalGooglePlug.SendEventtoGoogle("Shop_buy", thisItem.shopIdString.ToString(), string.Empty, 0);

                    if (PlayerDataHolder.instance.premiumPoints < thisItem.price)
                    {
                        PopupHelper.PopupNotEnoughVips();
                    }
                    else
                    {
						AnalGooglePlug.SendEventtoGoogle("Shop_bought", thisItem.shopIdString.ToString(), string.Empty, 0);

                        PlayerDataHolder.instance.premiumPoints -= thisItem.price;
	                    // typeID is cast straight to BallType for the stock change.
	                    PlayerDataHolder.instance.ChangeBalls((BallType)thisItem.typeID, thisItem.quantity);
	                    PlayerDataHolder.instance.SaveVIPWaterScoreData();

                        Debug.Log(thisItem.typeID);
                        // Any typeID other than Bonus, Small or Fat is labelled "aliens".
                        PopupHelper.SimplePopup(thisItem.quantity + (thisItem.typeID == (int) BallType.Bonus ? " bonus balls" :
                           thisItem.typeID == (int) BallType.Small ? " small balls" : thisItem.typeID == (int)BallType.Fat ? " fat balls" : " aliens")
		                    + "\nwere added to your account.");
                    }
                }
                break;
            default:
                Debug.LogError("Invalid or unimplemented shop item group: " + thisItem.group);
                break;
        }

        PlayerInfoController.UpdateAll();
    }
}
