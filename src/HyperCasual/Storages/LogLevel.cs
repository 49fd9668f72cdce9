/*
 * Two logging levels; Vorbose is zero, so it is the default.
 */
namespace HyperCasual.Storages
{
    public enum LogLevel
    {
        Vorbose,    // 冗長(Info+)
        Info,       // 情報(Info以上)
    }
}
