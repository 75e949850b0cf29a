/*
 * Holds one database information record keyed by a Guid; all five text properties start as null
 * and DbInfoID starts as Guid.Empty.
 */
using System;

namespace Obbenix.Core.Data.Model
{
    public class DBInfo
    {
        #region Properties

        public Guid DbInfoID { set; get; }
        public string Product { set; get; }
        public string DbVersion { set; get; }
        public string ReportVersion { set; get; }
        public string ReportTreeConfig { set; get; }
        public string Data { set; get; }

        #endregion Properties
    }
}
