using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Kontenliste mit Salden (CMD_COA_ACCOUNTS_GET), aus TzNetClientAccountFunctions.cs hierher geteilt; der Rest jener
    /// Datei (Kostenstellenbeträge, Eröffnungssalden, Kontoinfo) ist noch nicht im Build.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllGetAccounts()
        {
            TzCommandError hRes = TzCommandError.TZ_OK;
            DataTable accDT = null;

            if ((hRes = CheckOnInputValues(ds_in, "Account", 1, "clientGUID", "System.Guid", "dateFrom", "System.DateTime", "dateUntil", "System.DateTime")) == TzCommandError.TZ_OK)
            {
                DataTable balDT = null;
                Guid 
                    guidClientID = (Guid)ds_in.Tables["Account"].Rows[0]["clientGUID"];
                DateTime 
                    dtFrom = (DateTime)ds_in.Tables["Account"].Rows[0]["dateFrom"],
                    dtTo = (DateTime)ds_in.Tables["Account"].Rows[0]["dateUntil"];

                int iClientID = -1;
                DradeRen db = sqlHelper.FindDB(guidClientID, out iClientID);
                hRes = sqlHelper.InitSQL(db, null, true, null, false, false, true, null, true, false, null, false, null, true);
                if (hRes != TzCommandError.TZ_OK) return hRes;

                hRes = OnAT.GetAccountTable(this, ref accDT, iClientID);
                if (hRes != TzCommandError.TZ_OK) return hRes;

                hRes = TzReportCalculator.GetAccountsBalancesNoDataView(
                    this,
                    iClientID,
                    false,
                    TableColumnToArray(accDT, TzAccountFilter.ID),
                    dtFrom, dtTo,
                    ref balDT
                );
                if (hRes != TzCommandError.TZ_OK) return hRes;

                // Soll und Haben bringt die Kontentabelle schon mit (Salden des Geschäftsjahrs): sie werden überschrieben
                var columns = accDT.Columns;
                foreach (var column in new[] { "postingsCount", "debitPostingsCount", "creditPostingsCount" })
                    if (!columns.Contains(column))
                        columns.Add(column, typeof(int));
                foreach (var column in new[] { "debitAmount", "creditAmount", "balanceCF", "balanceCFFC" })
                    if (!columns.Contains(column))
                        columns.Add(column, typeof(decimal));

                foreach (DataRow accRow in accDT.Rows)
                {
                    DataRow[] balRows = balDT.Select("accountID =" + accRow["accountID"]);
                    accRow["postingsCount"] = balRows[0]["postingsCount"];
                    accRow["debitPostingsCount"] = balRows[0]["debitPostingsCount"];
                    accRow["creditPostingsCount"] = balRows[0]["creditPostingsCount"];
                    accRow["debitAmount"] = balRows[0]["debitAmount"];
                    accRow["creditAmount"] = balRows[0]["creditAmount"];
                    if ((int)accRow["accTypeFID"] == (int)TzAccountTypeEnum.Liability || (int)accRow["accTypeFID"] == (int)TzAccountTypeEnum.Capital)
                    {
                        accRow["balance"] = -(decimal)balRows[0]["balance"];
                        accRow["balanceFC"] = -(decimal)balRows[0]["balanceFC"];
                        accRow["balanceCF"] = -(decimal)balRows[0]["balanceCF"];
                        accRow["balanceCFFC"] = -(decimal)balRows[0]["balanceCFFC"];
                    }
                    else
                    {
                        accRow["balance"] = balRows[0]["balance"];
                        accRow["balanceFC"] = balRows[0]["balanceFC"];
                        accRow["balanceCF"] = balRows[0]["balanceCF"];
                        accRow["balanceCFFC"] = balRows[0]["balanceCFFC"];
                    }
                }
            }
            else
            {
                int iClientID = TZ_CI.ClientID;
                if (CheckOnInputValues(ds_in, "Account", 1, "clientName", "System.String", -1) == TzCommandError.TZ_OK)
                {
                    var clientName = ds_in.Tables["Account"].Rows[0]["clientName"].ToString();
                    var client = sqlHelper.ClientCache.Clients.FirstOrDefault(c => c[TzClientFilter.Name].StringTrimValue.EqualNoCase(clientName));
                    if (client == null)
                    {
                        return TzCommandError.TZ_CLIENT_NOT_FOUND;
                    }
                    iClientID = client.ID;
                    hRes = sqlHelper.InitSQL(null, client[TzClientFrnFilter.Language].StringTrimValue, true, null, false, false, true, null, true, false, null, false, null, true);
                }
                else
                {
                    hRes = sqlHelper.InitSQL(null, null, true, null, false, false, true, null, true, false, null, false, null, true);
                }
                if (hRes != TzCommandError.TZ_OK) return hRes;

                if (CheckOnInputValues(ds_in, "Account", -1, "accountType", "System.Int32") == TzCommandError.TZ_OK)
                {
                    List<TzAccountTypeEnum> types = new List<TzAccountTypeEnum>();
                    foreach (DataRow row in TZ_CI.ds_in.Tables["Account"].Rows)
                    {
                        int type = (int)row["accountType"];
                        if (type == 0)
                        {
                            types.AddRange((TzAccountTypeEnum[])Enum.GetValues(typeof(TzAccountTypeEnum)));
                            break;
                        }
                        else
                            types.Add((TzAccountTypeEnum)type);
                    }
                    hRes = OnAT.GetAccountTable(this, TzTransactionType.GeneralJournal, types.ToArray(), false, true, null, ref accDT, iClientID);
                    if (hRes != TzCommandError.TZ_OK) return hRes;
                }
                else
                {
                    hRes = OnAT.GetAccountTable(this, ref accDT, iClientID);
                    if (hRes != TzCommandError.TZ_OK) return hRes;
                }
            }
            AddOutTable(accDT, null, true);
            return TzCommandError.TZ_OK;
        }
    }
}
