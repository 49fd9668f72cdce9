/// <summary>
/// Purchases in the store; its Error is what the purchase adapter's failures report.
/// </summary>
public class PurchaseManager
{
    public class Error
    {
    }
}
