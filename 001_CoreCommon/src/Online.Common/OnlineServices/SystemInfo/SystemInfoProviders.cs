using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Obbenix.Core.Common.OnlineServices.SystemInfo
{
    public interface ILicenseInfoProvider
    {
        string CompanyName { get; }
        string InstallCode { get; }
        string LicenseId { get; }
    }

    public interface ISessionInfoProvider
    {
        string SessionId { get; }
        string UserId { get; }
    }

    public interface IFrameworkVersionsProvider
    {
        IList<string> GetFrameworkVersions();
    }

    public interface IEnvironmentVersionProvider
    {
        string GetWindowsVersion();
    }

    public class FrameworkVersionsProvider : IFrameworkVersionsProvider
    {
        public IList<string> GetFrameworkVersions()
        {
            var versions = new List<string>();
            using (var ndp = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full"))
            {
                var version = ndp?.GetValue("Version") as string;
                if (version != null)
                    versions.Add(version);
            }
            if (versions.Count == 0)
                versions.Add(Environment.Version.ToString());
            return versions;
        }
    }

    public class EnvironmentVersionProvider : IEnvironmentVersionProvider
    {
        public string GetWindowsVersion() => Environment.OSVersion.VersionString;
    }

    public class SqlServerInfoProvider : ISqlServerInfoProvider
    {
        private readonly IList<string> _sqlVersions;

        public SqlServerInfoProvider(IList<string> sqlVersions)
        {
            _sqlVersions = sqlVersions;
        }

        public IList<string> GetSqlServersInfo() => _sqlVersions;
    }
}
