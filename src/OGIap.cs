using System.Collections.Generic;

/// <summary>
/// Reports the product id with a success flag for both purchase and restore.
/// </summary>
public delegate void OGIapDelegate(string productId, bool isSuccess);

public class OGIap : Singleton<OGIap>, IOGIap
{
    public void Init(string inAppBillingBase64EncodedRSAPublicKey, List<OGIapProductData> productDataList) { }
    public void PurchaseProduct(string productId, bool isConsumable) { }
    public void RestoreProduct(string productId, bool isConsumable = false) { }
    public bool LogEnabled { get; set; }
    public List<OGIapProductData> ProductDataList { get; private set; }
    public OGIapDelegate OnPurchaseProductComplete { get; set; }
    public OGIapDelegate OnRestoreProductComplete { get; set; }
}
