using UnityEngine;

/// <summary>
/// 
/// This class deals with buying items in the shop.
/// 
/// </summary>
public class ShopControl : MonoBehaviour
{
    /// <summary>
    /// Only water is handled, and CheckResources always returns false, so no purchase happens.
    /// </summary>
    public void Buy(EItemType itemToBuy)
    {
        switch (itemToBuy)
        {
            case EItemType.water:
                if (CheckResources(EItemType.water, 0))
                { };
                break;
            default:
                break;
        }
    }

    public void BuyBall()
    { }


    /// <summary>
    /// check if player have enough resources for this transaction
    /// </summary>
    /// <param name="resourceNeeded">type of resource to check for</param>
    /// <param name="neededCount">amount of resource needed</param>
    /// <returns></returns>
    bool CheckResources(EItemType resourceNeeded, int neededCount)
    {
        // Always false for every resource and amount.
        return false;
    }
}
