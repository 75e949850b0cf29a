using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Type of tree view item
    /// </summary>
    [Guid("388C2DDC-E80F-4ee2-AA0F-D0ADF7DB4611")]
    public enum COATreeViewType
    {
        /// <summary>
        /// Unknown item
        /// </summary>
        None = 0,
        /// <summary>
        /// Account
        /// </summary>
        Account = 1,
        /// <summary>
        /// Group
        /// </summary>
        AccountGroup = 2,
        /// <summary>
        /// Counter
        /// </summary>
        Counter = 3,
        /// <summary>
        /// Account mirror
        /// </summary>
        AccountMirror = 4,
        /// <summary>
        /// Account copy
        /// </summary>
        AccountCopy = 5,
        /// <summary>
        /// Detailed result
        /// </summary>
        Result = 6,
        /// <summary>
        /// Comment
        /// </summary>
        Comment = 7,
        // Namen der Kontenplan-Migration (COAMigrationTool.MigrationGrid)
        ACCOUNT = Account,
        ACCOUNTGROUP = AccountGroup
    }
}
