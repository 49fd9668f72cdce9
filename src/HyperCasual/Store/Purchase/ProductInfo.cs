namespace HyperCasual.Store.Purchase
{
    /// <summary>
    /// A store product, as the purchase adapter reports it.
    /// </summary>
    public class ProductInfo
    {
    }
}
