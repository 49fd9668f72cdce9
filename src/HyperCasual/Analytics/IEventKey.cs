/*
 * Describes an analytics event key: its name, its parameter count, names and types, and a main
 * parameter index.
 */
using System;

namespace HyperCasual.Analytics
{
    /// <summary>
    /// Adatperに渡すキー型のインターフェース
    /// </summary>
    public interface IEventKey
    {
        string EventName { get; }
        int ParameterCount { get; }
        string[] ParameterNames { get; }
        Type[] ParameterTypes { get; }
        int MainParamIndex { get; }
    }
}
