/*
 * Abstracts a store backend that looks up, loads, purchases and restores products by Unity product
 * ID.
 */
using System;

namespace HyperCasual.Store.Purchase
{
    public interface IPurchaseAdapter
    {
        /// <summary>
        /// Returns a result directly, whereas the other members report through success and failure
        /// callbacks.
        /// </summary>
        ProductInfo GetProductInfo(string unityProductId);
        void LoadProductInfo(string unityProductId, Action<ProductInfo> onSuccess, Action<ProductInfo, PurchaseManager.Error> onFailure);
        void LoadProductsInfo(Action<ProductInfo[]> onSuccess, Action<PurchaseManager.Error> onFailure);
        void Purchase(string unityProductId, Action<ProductInfo> onSuccess, Action<ProductInfo, PurchaseManager.Error> onFailure);
        void RestorePurchases(Action onSuccess, Action<PurchaseManager.Error> onFailure);
    }
}
