/// <summary>
/// Steps back through menu pages. With no backTo it closes the current popup; otherwise it shows
/// backTo in page group 0 and moves backTo one step up its PageController.prevPage chain, then
/// refreshes player info.
/// </summary>
public class BackButton : AbstractButton, IClickable
{
    public override void OnClick()
    {
        Back();
    }
    
	public static void Back()
	{
        if (backTo == null)
        {
            PopupHelper.ExitPopup();
            return;
        }

        // Group 0 already shows backTo, so this restores the shop page that ToShopButton saved
        // into group 1.
        if (BasicButton.activePages[0] == backTo)
        {
            BasicButton.activePages[1].SetActive(false);
            backTo = backTo.GetComponent<PageController>().prevPage;

            BasicButton.activePages[1] = ShopUIController.lastShopPage;
            ShopUIController.lastShopPage.SetActive(true);
        }
        else
        {
            BasicButton.activePages[0].SetActive(false);
            BasicButton.activePages[0] = backTo;
            backTo.SetActive(true);

            backTo = backTo.GetComponent<PageController>().prevPage;
        }

        PlayerInfoController.UpdateAll();
	}
}
