namespace HyperCasual.Storages
{
    /// <summary>
    /// KeyValueStoreを取得するルート。
    /// </summary>
    public interface IKeyValueStoreRepository
    {
        /// <summary>
        /// 渡されたkeyに対応するKeyValueStoreを取得する。
        /// </summary>
        /// <param name="key">取得したいKeyValueStoreのkey</param>
        KeyValueStore Get(string key);
    }
}
