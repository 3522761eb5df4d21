/// <summary>
/// Declares no fields or methods, so instances carry no data.
/// </summary>
public class FacebookDb
{
}
