/*
 * Contract for a control that fills data from a SyncManager and a DataSet.
 */
using System.Data;

namespace AccountingSynchronization
{
    public interface IDataControl
    {
        void FillData(SyncManager syncManager, DataSet ds);
    }
}
