namespace HyperCasual.Storages
{
    /// <summary>
    /// A store of values by key, handed out by IKeyValueStoreRepository.
    /// </summary>
    public class KeyValueStore
    {
    }
}
