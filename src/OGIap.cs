/// <summary>
/// Reports the product id with a success flag for both purchase and restore.
/// </summary>
public delegate void OGIapDelegate(string productId, bool isSuccess);

public class OGIap : Singleton<OGIap>
{
    public void PurchaseProduct(string productId, bool isConsumable) { }
    public void RestoreProduct(string productId, bool isConsumable = false) { }
}
