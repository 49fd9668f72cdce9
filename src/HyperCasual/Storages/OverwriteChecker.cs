namespace HyperCasual.Storages
{
    /// <summary>
    /// keyValueStoreを上書きするかどうかを確認するクラスの親
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface OverwriteChecker<T>
    {
        /// <summary>
        /// 上書きする場合はtrueを返す
        /// </summary>
        bool NeedOverwrite(T onStorage, T passed);
    }
}
