namespace HyperCasual.Storages
{
    /// <summary>
    /// データの保存先を示すキー
    /// </summary>
    public interface DataPath
    {
        /// <summary>
        /// Key naming where the data is saved; distinct data needs distinct paths.
        /// </summary>
        string Path { get; }
    }
}
