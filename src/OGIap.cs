/// <summary>
/// Reports the product id with a success flag for both purchase and restore.
/// </summary>
public delegate void OGIapDelegate(string productId, bool isSuccess);
