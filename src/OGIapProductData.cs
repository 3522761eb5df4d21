/// <summary>
/// A product's id, whether it is consumable, and its price as text.
/// </summary>
public class OGIapProductData
{
    public string productId;
    public bool isConsumable;
    public string price;
}
