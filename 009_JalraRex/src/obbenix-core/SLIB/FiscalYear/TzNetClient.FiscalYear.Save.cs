using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Geschäftsjahr speichern (CMD_FISCALYEAR_SAVE) und löschen (CMD_FISCALYEAR_DELETE) der Geschäftsjahr-Seite
    /// (015 TzFiscalYearDVManager.SaveRow/DeleteRows, 024 TzClientManager.DeleteFiscalYear); in keinem Teil vorhanden
    /// (Lib/NetClient/Delete.cs löscht mit Tabellen eines anderen Schemas), aus den Aufrufern geschrieben.
    /// </summary>
    public partial class TzNetClient
    {
        #region Fiscal Year Save/Delete
        internal TzCommandError bllSaveFY()
        {
            TzCommandError retValue = CheckOnInputValues(ds_in, "FiscalYear", 1, "fiscalYearID", "System.Int32", "name", "System.String", 24,
                "dateFrom", "System.DateTime", "dateUntil", "System.DateTime", "docdateFrom", "System.DateTime", "docdateUntil", "System.DateTime",
                "closedFlag", "System.Boolean", "resultAccountFID", "System.Int32");
            if (retValue != TzCommandError.Success) return retValue;

            TzDataRow fyRow = new TzDataRow(ds_in.Tables["FiscalYear"].Rows[0]);
            int fiscalYearID = fyRow[TzFiscalYearFilter.FiscalYearID].IntValue;

            TzDBManager DBManager = new TzDBManager(this, TzTable.FiscalYear);
            DBManager.UpdFlt = DBManager.UpdFlt.Empty | TzFiscalYearFilter.Name | TzFiscalYearFilter.DateFrom | TzFiscalYearFilter.DateUntil
                | TzFiscalYearFilter.DocDateFrom | TzFiscalYearFilter.DocDateUntil | TzFiscalYearFilter.ClosedFlag
                | TzFiscalYearFilter.Timestamp | TzFiscalYearFilter.UserFID;
            DBManager.DataRow[TzFiscalYearFilter.Name].Value = fyRow[TzFiscalYearFilter.Name].StringValue;
            DBManager.DataRow[TzFiscalYearFilter.DateFrom].Value = fyRow[TzFiscalYearFilter.DateFrom].DateTimeValue.Date;
            DBManager.DataRow[TzFiscalYearFilter.DateUntil].Value = fyRow[TzFiscalYearFilter.DateUntil].DateTimeValue.Date;
            DBManager.DataRow[TzFiscalYearFilter.DocDateFrom].Value = fyRow[TzFiscalYearFilter.DocDateFrom].DateTimeValue.Date;
            DBManager.DataRow[TzFiscalYearFilter.DocDateUntil].Value = fyRow[TzFiscalYearFilter.DocDateUntil].DateTimeValue.Date;
            DBManager.DataRow[TzFiscalYearFilter.ClosedFlag].Value = fyRow[TzFiscalYearFilter.ClosedFlag].BooleanValue;
            DBManager.DataRow[TzFiscalYearFilter.Timestamp].Value = DateTime.Now;
            DBManager.DataRow[TzFiscalYearFilter.UserFID].Value = this.UserID;
            DBManager.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.IsEqual, this.ClientID);
            DBManager.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.IsEqual, fiscalYearID);
            retValue = DBManager.dbUpdate();
            if (retValue != TzCommandError.Success) return retValue;

            // das Ergebniskonto wie bei bllNewFY über den TzResultManager
            retValue = TzResultManager.SetResultAccount(DBManager.DBInfo, fiscalYearID, fyRow[TzFiscalYearFilter.ResultAccountFID].IntValue);
            if (retValue != TzCommandError.Success) return retValue;

            // die Zeile, wie sie die Seite zurückliest (mit Benutzername), und der Cache des Servers
            DBManager.Table = TzTable.FiscalYear;
            DBManager.SelFlt = DBManager.SelFlt.All;
            DBManager.FrnFlt = DBManager.FrnFlt.Empty | TzFiscalYearFrnFilter.UserID | TzFiscalYearFrnFilter.WithAccounts;
            DBManager.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.IsEqual, fiscalYearID);
            DataTable fyDT;
            retValue = DBManager.dbSelect(out fyDT);
            if (retValue != TzCommandError.Success) return retValue;

            sqlHelper.ClientCache.GetData(ClientGUID)?.RefreshFiscalYears(new TzDataTable(fyDT));

            AddOutTable(fyDT);

            return retValue;
        }

        internal TzCommandError bllDeleteFY()
        {
            TzCommandError retValue = CheckOnInputValues(ds_in, "FiscalYear", -1, "fiscalYearID", "System.Int32");
            if (retValue != TzCommandError.Success) return retValue;

            List<int> fiscalYears = ds_in.Tables["FiscalYear"].Rows.Cast<DataRow>().Select(dr => (int)dr["fiscalYearID"]).ToList();

            TzDBManager DBManager = new TzDBManager(this, TzTable.FiscalYear);
            DBManager.SelFlt = DBManager.SelFlt.Empty | TzFiscalYearFilter.FiscalYearID;
            DBManager.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.IsEqual, this.ClientID);
            DataTable fyDT;
            retValue = DBManager.dbSelect(out fyDT);
            if (retValue != TzCommandError.Success) return retValue;

            // nur Jahre des Mandanten, und eines muss bleiben
            fiscalYears = fiscalYears.Where(id => fyDT.Select("fiscalYearID = " + id).Length > 0).ToList();
            if (fiscalYears.Count == 0) return TzCommandError.FISCAL_YEAR_DELETE;
            if (fyDT.Rows.Count - fiscalYears.Count < 1) return TzCommandError.FISCAL_YEAR_DELETE_ALL_FAILED;

            // ein Jahr mit Belegen wird nicht gelöscht
            DBManager.Table = TzTable.Transaction;
            DBManager.SelFlt = DBManager.SelFlt.Empty | TzTransactionFilter.FiscalYearFID;
            DBManager.Criteria.Add(TzTransactionFilter.FiscalYearFID, TzSQLOperator.In, fiscalYears);
            DataTable trDT;
            retValue = DBManager.dbSelect(out trDT);
            if (retValue != TzCommandError.Success) return retValue;
            if (trDT.Rows.Count > 0) return TzCommandError.FISCAL_YEAR_DELETE;

            return DeleteFiscalYear(fiscalYears);
        }

        /// <summary>
        /// Salden, Nummernkreise, Benutzerangaben und Budgets der Jahre, dann die Jahre (ohne Belege; auch für das Archivieren)
        /// </summary>
        private TzCommandError DeleteFiscalYear(List<int> fiscalYears)
        {
            TzCommandError retValue;
            TzDBManager DBManager = new TzDBManager(this, TzTable.Balance);
            DBManager.Criteria.Add(TzBalanceFilter.FiscalYearFID, TzSQLOperator.In, fiscalYears);
            if ((retValue = DBManager.dbDelete()) != TzCommandError.Success) return retValue;

            DBManager.Table = TzTable.NumRange;
            DBManager.Criteria.Add(TzNumRangeFilter.FiscalYearFID, TzSQLOperator.In, fiscalYears);
            if ((retValue = DBManager.dbDelete()) != TzCommandError.Success) return retValue;

            DBManager.Table = TzTable.UserFiscalYear;
            DBManager.Criteria.Add(TzUserFiscalYearFilter.FiscalYearFID, TzSQLOperator.In, fiscalYears);
            if ((retValue = DBManager.dbDelete()) != TzCommandError.Success) return retValue;

            DBManager.Table = TzTable.Budget;
            DBManager.SelFlt = DBManager.SelFlt.Empty | TzBudgetFilter.BudgetID;
            DBManager.Criteria.Add(TzBudgetFilter.FiscalYearFID, TzSQLOperator.In, fiscalYears);
            DataTable budgetDT;
            retValue = DBManager.dbSelect(out budgetDT);
            if (retValue != TzCommandError.Success) return retValue;
            if (budgetDT.Rows.Count > 0)
            {
                DBManager.Table = TzTable.BudgetPeriod;
                DBManager.Criteria.Add(TzBudgetPeriodFilter.Budget, TzSQLOperator.In, TableColumnToArray(budgetDT, TzBudgetFilter.BudgetID));
                if ((retValue = DBManager.dbDelete()) != TzCommandError.Success) return retValue;

                DBManager.Table = TzTable.Budget;
                DBManager.Criteria.Add(TzBudgetFilter.FiscalYearFID, TzSQLOperator.In, fiscalYears);
                if ((retValue = DBManager.dbDelete()) != TzCommandError.Success) return retValue;
            }

            DBManager.Table = TzTable.FiscalYear;
            DBManager.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.In, fiscalYears);
            if ((retValue = DBManager.dbDelete()) != TzCommandError.Success) return retValue;

            sqlHelper.ClientCache.GetData(ClientGUID)?.DeleteFiscalYears(fiscalYears);

            return retValue;
        }
        #endregion
    }
}
