using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Beträge und Budget einer Kostenstelle je Konto zwischen zwei Daten (CMD_CC_AMOUNTS_GET, 024 TzClientManager.GetCCAmounts),
    /// aus TzNetClientAccountFunctions.cs hierher verschoben; die Beträge und Budgets rechnet TzReportCalculator.CostCenter.cs.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllGetCCAmounts()
        {
            TzCommandError hRes = TzCommandError.TZ_OK;
            hRes = CheckOnInputValues(ds_in, "CC", 1, "clientGUID", "System.Guid", "ccCode", "System.String", -1, "dateFrom", "System.DateTime", "dateUntil", "System.DateTime");
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            DataTable inTable = ds_in.Tables["CC"];
            Guid guidClientID = (Guid)inTable.Rows[0]["clientGUID"];
            string strCCCode = (string)inTable.Rows[0]["ccCode"];
            DateTime dtFrom = (DateTime)inTable.Rows[0]["dateFrom"];
            DateTime dtUntil = (DateTime)inTable.Rows[0]["dateUntil"];
            int iClientID = -1;
            DradeRen db = sqlHelper.FindDB(guidClientID, out iClientID);
            hRes = sqlHelper.InitSQL(db, null, true, null, false, false, true, null, true, false, null, false, null, true);
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            DataTable ccAmountTable = null;
            hRes = TzReportCalculator.GetCostCenterAmount(this, null, strCCCode, strCCCode, dtFrom, dtUntil, iClientID, ref ccAmountTable);
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            DataTable ccBudgetTable = null;
            hRes = TzReportCalculator.GetCostCenterBudget(this, null, strCCCode, strCCCode, -1, dtFrom, dtUntil, iClientID, ref ccBudgetTable);
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            ccAmountTable.Columns["amount"].ColumnName = "balAmount";
            ccAmountTable.Columns["balAmount"].DefaultValue = 0;
            ccAmountTable.Columns["fcAmount"].ColumnName = "balFcAmount";
            ccAmountTable.Columns["balFcAmount"].DefaultValue = 0;
            ccAmountTable.Columns.Add("budgetAmount", typeof(decimal)).DefaultValue = 0;
            Dictionary<int, DataRow> accWithAmountHash = new Dictionary<int, DataRow>();
            foreach (DataRow ccAmountRow in ccAmountTable.Rows)
            {
                accWithAmountHash.Add((int)ccAmountRow["accountFID"], ccAmountRow);
                decimal accAmount = (decimal)ccAmountRow["balAmount"];
                decimal accFCAmount = (decimal)ccAmountRow["balFcAmount"];
                ccAmountRow["balAmount"] = (accAmount == decimal.Zero ? (object)DBNull.Value : (object)accAmount);
                ccAmountRow["balFcAmount"] = (accFCAmount == decimal.Zero ? (object)DBNull.Value : (object)accFCAmount);
            }
            foreach (DataRow ccBudgetRow in ccBudgetTable.Rows)
            {
                int accountId = (int)ccBudgetRow["accountFID"];
                if (!accWithAmountHash.ContainsKey(accountId))
                {
                    DataRow ccAmountrRow = ccAmountTable.NewRow();
                    ccAmountrRow["accountFID"] = ccBudgetRow["accountFID"];
                    ccAmountrRow["code"] = ccBudgetRow["code"];
                    ccAmountrRow["balAmount"] = DBNull.Value;
                    ccAmountrRow["balFcAmount"] = DBNull.Value;
                    ccAmountTable.Rows.Add(ccAmountrRow);
                    accWithAmountHash.Add(accountId, ccAmountrRow);
                }
                decimal accAmount = (decimal)ccBudgetRow["amount"];
                accWithAmountHash[accountId]["budgetAmount"] = (accAmount == decimal.Zero ? (object)DBNull.Value : (object)accAmount);
            }
            ccAmountTable.DefaultView.Sort = "code";
            DataTable outTable = ccAmountTable.DefaultView.ToTable("CCAmounts");
            AddOutTable(outTable, null, true);
            return hRes;
        }
    }
}
