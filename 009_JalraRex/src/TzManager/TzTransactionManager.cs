using System;
using System.Data;
using System.Collections;
using IxtaVik;
using System.Collections.Generic;

namespace JalraRex
{
    internal partial class TzTransactionManager : TzBaseManager
    {
        #region import

        #region PreImport

        internal override TzCommandError PostImport()
        {
            // clear the complete cache finishing transaction importing to enable full recalculation
            parent.TZ_CI.QueueClearClientCache( true, false );

            return base.PostImport();
        }

        #endregion PreImport

        #endregion import

    }
}