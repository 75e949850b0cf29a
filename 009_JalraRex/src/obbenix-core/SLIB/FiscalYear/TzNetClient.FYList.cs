using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Liste der Geschäftsjahre des Mandanten der Sitzung (CMD_FISCALYEAR_LOAD) über die Datenansicht der Geschäftsjahre,
    /// aus TzNetClient.FiscalYear.cs hierher geteilt; der Rest jener Datei braucht OnBudget, TzResultManager und
    /// Budgetfelder eines anderen Schemas und ist nicht im Build.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllGetFYList()
        {
            TzCommandError retValue = TzCommandError.NoError;

            TzDBManager dbManager = new TzDBManager(this, TzTable.FiscalYear);

            dbManager.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.IsEqual, this.ClientID);

            TzDBDataViewManager dataViewManager = null;
            retValue = TzDBDataViewManager.GetInstance(this, TzDataViewEnum.FiscalYear, ref dataViewManager);
            if (retValue != TzCommandError.Success) return retValue;

            dataViewManager.FillDBManager(dbManager, true);

            DataTable DT = null;
            retValue = dataViewManager.FillDBTable(dbManager, ref DT);
            if (retValue != TzCommandError.Success) return retValue;

            AddOutTable(DT);

            return retValue;
        }
    }
}
