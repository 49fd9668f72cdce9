/*
 * Objects initialized through Init, which report whether Init has been called.
 */
namespace HyperCasual
{
    public interface IInitializable
    {
        void Init();

        // Init()が呼ばれた事があるかどうかを返す
        bool IsInitialized { get; }
    }
}
