using System;
using UnityEngine;

/// <summary>
/// Takes the store buttons to the IAP plug-in and raises its success and restore answers as a
/// product's name and id.
/// </summary>
public class PurchaseHandler : MonoBehaviour
{
    public static Action<string, string> ItemPurchasedSuccessFully;
    public static Action<string, string> ItemRestoredSuccessFully;

    public Sdkbox.IAP iap;
    public SoundManager sound;

    void OnEnable()
    {
        iap.onSuccess += onSuccess;
        iap.onRestored += onRestored;
    }

    void OnDisable()
    {
        iap.onSuccess -= onSuccess;
        iap.onRestored -= onRestored;
    }

    public void BuyProduct(string productName)
    {
        sound.ButtonClickSound();
        iap.purchase(productName);
    }

    public void RestorePurchases()
    {
        sound.ButtonClickSound();
        iap.restore();
    }

    void onSuccess(Sdkbox.ProductDescription product)
    {
        if (ItemPurchasedSuccessFully != null)
        {
            ItemPurchasedSuccessFully(product.name, product.id);
        }
    }

    void onRestored(Sdkbox.ProductDescription product)
    {
        if (ItemRestoredSuccessFully != null)
        {
            ItemRestoredSuccessFully(product.name, product.id);
        }
    }
}
