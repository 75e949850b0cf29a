using System;

namespace Obbenix.Core.Common.OnlineServices
{
    public interface IObbenixInfoProvider
    {
        Version Version { get; }
        bool Is64 { get; }
        bool IsDebugMode { get; }
        string SetupCacheRoot { get; }
        string WebAppVersion { get; }
    }
}
