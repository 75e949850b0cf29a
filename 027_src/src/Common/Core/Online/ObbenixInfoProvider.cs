/*
 * Reports build and environment facts, computing every property on each read; Version parses
 * TzUtils.GetFileVersion, so an unparsable version string throws there.
 */
using System;
using Obbenix.Core.Common.OnlineServices;
using IxtaVik;

namespace TelbeNix.Core.Online
{
    public class ObbenixInfoProvider : IObbenixInfoProvider
    {
        public Version Version => new Version(TzUtils.GetFileVersion());
        public bool Is64 => Environment.Is64BitProcess;
        public bool IsDebugMode => TzTypesSettings.isDebugMode;
        public string SetupCacheRoot => TzTypesSettings.SetupPath;
        public string WebAppVersion => TzTypesSettings.GetWebAppVersion();
    }
}
