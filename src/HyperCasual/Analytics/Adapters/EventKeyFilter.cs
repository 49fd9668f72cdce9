/*
 * Lets analytics adapters handle only the event keys a filter accepts.
 */
namespace HyperCasual.Analytics.Adapters
{
    /// <summary>
    /// ターゲットのEventKeyのみ処理したい場合に使用
    /// </summary>
    public interface EventKeyFilter
    {
        bool IsTargetEventKey(IEventKey eventKey);
    }
}
