/*
 * Contract for getting information about SQL servers as a list of strings.
 */
using System.Collections.Generic;

namespace Obbenix.Core.Common.OnlineServices.SystemInfo
{
    public interface ISqlServerInfoProvider
    {
        IList<string> GetSqlServersInfo();
    }
}
