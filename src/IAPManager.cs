using UnityEngine;
using Billing;

/// <summary>
/// Buys the no-ads and unlock-levels upgrades; only a paid answer grants anything.
/// </summary>
public class IAPManager : PersistentSingleton<IAPManager>
{
    public const string removeAdsProductID = "removeads";
    public const string unlockLevelsProductID = "unlocklevels";

    // The number of level buttons in the level selection; the unlock purchase opens them all.
    public int levelsCount;

    public void PurchaseRemoveADS()
    {
        Store.Purchase(removeAdsProductID, OnPurchaseResult);
    }

    public void PurchaseUnlockLevels()
    {
        Store.Purchase(unlockLevelsProductID, OnPurchaseResult);
    }

    void OnPurchaseResult(string productID, bool paid)
    {
        if (!paid)
        {
            Debug.LogWarning("Purchase of " + productID + " was not paid; nothing is granted.");
            return;
        }

        if (productID == removeAdsProductID)
        {
            PlayerPrefs.SetInt("ADSUNLOCK", 1);
        }
        else
        {
            PlayerPrefs.SetInt(PP.UnlockedLevelPrefs, levelsCount);
        }
    }
}
