/*
 * In-app purchase contract: Init with a billing public key and product list, then purchase or
 * restore by product id, with outcomes reported through two delegates.
 */
using System.Collections.Generic;

public interface IOGIap
{
  void Init(string inAppBillingBase64EncodedRSAPublicKey, List<OGIapProductData> productDataList);
  void PurchaseProduct(string productId, bool isConsumable);
  void RestoreProduct(string productId, bool isConsumable = false);
  bool LogEnabled { get; set; }
  List<OGIapProductData> ProductDataList { get; }
  OGIapDelegate OnPurchaseProductComplete { get; set; }
  OGIapDelegate OnRestoreProductComplete { get; set; }
}
