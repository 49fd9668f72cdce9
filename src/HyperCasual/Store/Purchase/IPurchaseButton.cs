/*
 * A purchase button that can refresh itself and toggle whether it is enabled.
 */
namespace HyperCasual.Store.Purchase
{
    public interface IPurchaseButton
    {
        void UpdateButton();
        void EnableButton(bool enable);
    }
}
