/*
 * Deletes VAT periods and serves period data for a client session. bllDeleteByDate removes the
 * periods of the given clients whose end date is on or before a cutoff date, re-points user
 * history rows to each client's newest remaining period, then refreshes the client cache and
 * pushes updated client data to the connected sessions of the affected users. bllLinkVATReport
 * stores a report category GUID on the session's current period, and bllGet returns all periods of
 * the session's client as an output table. Each method reads its input from the TzNetClient passed
 * in, writes its results back to it, and uses one TzDBManager whose table and filters are switched
 * between queries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    internal partial class OnMDVatCommon : SQLTransaction
    {
        internal partial class OnMDVatPeriod : SQLTransaction
        {
            #region Methods
            // bllWizard: nach OnMDVatCommon.Period.cs verschoben (im Build)
            // bllSave: nach OnMDVatCommon.Period.cs verschoben (im Build)
            // bllDelete (CMD_MD_VATPERIOD_DELETE) mit den Spaltennamen: im Build in OnMDVatCommon.Period.cs
            // (dorthin verschoben und an dieses Schema angepasst)
            #region deletebydate
            internal static TzCommandError bllDeleteByDate(TzNetClient TZ_CI)
            {
                TzCommandError err = TzCommandError.Ok;

                TzTable tblVATPeriod = TzTable.VATPeriod;
                TzTableProvider.Instance.GetTableName(tblVATPeriod);

                // The period input carries the cutoff date in dateTo, and the client input lists
                // the clients whose periods are affected.
                err = TzDataManager.CheckInputValues(TZ_CI, tblVATPeriod, 1, TzFilter.EmptyFilter | TzVATPeriodFilter.dateTo);
                if (err != TzCommandError.Ok)
                    return err;


                err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Client, -1, TzFilter.EmptyFilter | TzClientFilter.clientID);
                if (err != TzCommandError.Ok)
                    return err;

                DataTable dt_Vatperiod = TZ_CI.GetDataTableIn(tblVATPeriod);
                DataTable dtMandant = TZ_CI.GetDataTableIn(TzTable.Client);

                TzDataRow tzrVATPeriod = new TzDataRow(dt_Vatperiod.Rows[0]);
                // The cutoff is inclusive: with a cutoff of June 30, periods ending March 31 and
                // June 30 are selected and a period ending September 30 is kept.
                DateTime dt_min = tzrVATPeriod[TzVATPeriodFilter.dateTo].DateValue;

                /******Get Vatperiod To-Be-Deleted******/
                TzDBManager dbMan = new TzDBManager(TZ_CI, TzTable.VATPeriod);

                dbMan.SelFlt = dbMan.SelFlt.Empty | TzVATPeriodFilter.vatperiodID | TzVATPeriodFilter.clientID;

                // Only clients from the client input table are searched, and ordering by dateTo
                // returns the oldest periods first.
                dbMan.Criteria.Add(TzVATPeriodFilter.clientID, TzSQLOperator.In, TableColumnToArray(dtMandant, TzClientFilter.clientID), true);
                dbMan.Criteria.Add(TzVATPeriodFilter.dateTo, TzSQLOperator.LessThanOrEqualTo, dt_min, true);
                dbMan.Order.Add(TzVATPeriodFilter.dateTo);

                DataTable dt_Sql = null;
                err = dbMan.dbSelect(out dt_Sql);
                if (err != TzCommandError.Ok)
                    return err;

                int cntVP = dt_Sql.Rows.Count;

                /******Get User----Settings******/
                dbMan.Table = TzTable.HistUser;
                dbMan.SelFlt = dbMan.SelFlt.All;
                // Loads the user history rows that point at any period about to be deleted, so
                // that the update loop below can re-point them; this query runs even when no
                // period matched.
                dbMan.Criteria.Add(TzUserClientFilter.vatperiodID, TzSQLOperator.In, TableColumnToArray(dt_Sql, TzVATPeriodFilter.vatperiodID), true);

                TzDataTable dtUserClient = null;
                err = dbMan.dbSelect(out dtUserClient);
                if (err != TzCommandError.Ok)
                    return err;

                // If nothing ends at or before the cutoff, nothing is deleted and neither the
                // cache nor any user is touched.
                if (cntVP == 0)
                    return TzCommandError.Ok;

                /******Delete******/
                TzRemover remover = new TzRemover(dt_Sql);

                // Removes the selected period rows, and the remover also receives the output data
                // set.
                err = remover.Remove(TZ_CI, TZ_CI.ds_out);
                if (err != TzCommandError.Ok)
                    return err;



                // The deleted IDs are kept so that those periods can be dropped from the session's
                // cached client data at the end.
                List<int> nonLocalData = new List<int>();
                foreach (Int32 tzrVPtoDelete in TableColumnToArray(dt_Sql, TzVATPeriodFilter.vatperiodID))
                {
                    nonLocalData.Add(tzrVPtoDelete);
                }

                TzDataTable dtClient = null;

                dbMan.Table = TzTable.Client;
                dbMan.SelFlt = dbMan.SelFlt.All;
                // Checks every client that lost periods: if one has no period left, the command
                // ends with RM_VATPeriodDetails_EmptyDelNotPossible after the removal above has
                // already run.
                dbMan.Criteria.Add(TzClientFilter.clientID, TzSQLOperator.In, TableColumnToArray(dt_Sql, TzVATPeriodFilter.clientID), true);

                err = dbMan.dbSelect(out dtClient);
                if (err != TzCommandError.Ok)
                    return err;

                foreach (TzDataRow tzrClient in dtClient.Rows)
                {
                    dbMan.Table = TzTable.VATPeriod;
                    dbMan.SelFlt = dbMan.SelFlt.Empty | TzVATPeriodFilter.vatperiodID;

                    dbMan.Criteria.Add(TzVATPeriodFilter.clientID, TzSQLOperator.EqualTo, tzrClient[TzClientFilter.clientID].IntValue, true);
                    dbMan.Order.Add(TzVATPeriodFilter.dateTo, SortOrder.DESC);

                    DataTable dtVATPeriod = null;
                    err = dbMan.dbSelect(out dtVATPeriod);
                    if (err != TzCommandError.Ok)
                        return err;

                    if (dtVATPeriod.Rows.Count == 0)
                    {
                        return TzCommandError.RM_VATPeriodDetails_EmptyDelNotPossible;
                    }
                }


                //Global Update
                DataTable dt_VPClient;
                // For each affected history row, takes the client's remaining period with the
                // latest dateTo, so in the example above a row pointing at June's period receives
                // September's ID; if no period remains, -1 is written.
                foreach (TzDataRow tzrUserClient in dtUserClient.Rows)
                {
                    dbMan.Table = TzTable.VATPeriod;
                    dbMan.SelFlt = dbMan.SelFlt.Empty | TzVATPeriodFilter.vatperiodID;

                    dbMan.Criteria.Add(TzVATPeriodFilter.clientID, TzSQLOperator.EqualTo, tzrUserClient[TzUserClientFilter.clientID].IntValue, true);
                    dbMan.Order.Add(TzVATPeriodFilter.dateTo, SortOrder.DESC);

                    err = dbMan.dbSelect(out dt_VPClient);
                    if (err != TzCommandError.Ok)
                        return err;

                    int vatPeriodID = -1;

                    if (dt_VPClient.Rows.Count > 0)
                        vatPeriodID = (int)dt_VPClient.Rows[0]["vatPeriodID"];

                    dbMan.Table = TzTable.HistUser;
                    dbMan.UpdFlt = dbMan.UpdFlt.Empty | TzUserClientFilter.vatperiodID;
                    dbMan.DataRow[TzUserClientFilter.vatperiodID].Value = vatPeriodID;
                    dbMan.Criteria.Add(TzUserClientFilter.userclientID, TzSQLOperator.EqualTo, tzrUserClient.ID, true);
                    err = dbMan.dbUpdate();

                    if (err != TzCommandError.Ok)
                        return err;

                }

                // Re-reads the history rows of every affected client, with the user name joined
                // in, to find which users must be notified.
                dbMan.Table = TzTable.HistUser;
                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.FrnFlt = dbMan.FrnFlt.Empty | TzUserClientFrnFilter.userName;
                dbMan.Criteria.Add(TzUserClientFilter.clientID, TzSQLOperator.In, TableColumnToArray(dt_Sql, TzVATPeriodFilter.clientID), true);
                err = dbMan.dbSelect(out dtUserClient);
                if (err != TzCommandError.Ok)
                    return err;

                // Drops the deleted period IDs from this session's cached client data.
                TZ_CI.sqlHelper.ClientCache.GetData(TZ_CI.ClientGUID).DeleteVATPeriods(nonLocalData);

                foreach (TzDataRow tzrUserClient in dtUserClient.Rows)
                {
                    // Every connected session of a listed user receives refreshed global client
                    // data, and a user listed on several rows is notified once per row.
                    foreach (INetClient tzClient in TZ_CI.Server.FindAllClientsByUserID(tzrUserClient[TzUserClientFrnFilter.userName].StringTrimValue))
                    {
                        tzClient.SendGlobalClients(TZ_CI);
                    }
                }

                TZ_CI.QueueClearClientCache(false, true);

                // err is always Ok at this point, because every failure returned earlier.
                return err;
            }

            #endregion deletebydate
            internal static TzCommandError bllLinkVATReport(TzNetClient TZ_CI)
            {
                TzCommandError err = TzCommandError.Ok;

                TzTable tblVATPeriod = TzTable.VATPeriod;
                TzTableProvider.Instance.GetTableName(tblVATPeriod);

                // Only reportCategoryGUID has to be supplied, because the target period is not
                // taken from the input.
                err = TzDataManager.CheckInputValues(TZ_CI, tblVATPeriod, 1, TzFilter.EmptyFilter | TzVATPeriodFilter.reportCategoryGUID);
                if (err != TzCommandError.Ok)
                    return err;

                TzDataRow tzrInputVATPeriod = new TzDataRow(TZ_CI.GetDataTableIn(tblVATPeriod).Rows[0]);

                System.Guid reportCategoryGUID = tzrInputVATPeriod[TzVATPeriodFilter.reportCategoryGUID].GuidValue;
                TzDBManager dbMan = new TzDBManager(TZ_CI, TzTable.VATPeriod);

                dbMan.DataRow[TzVATPeriodFilter.reportCategoryGUID].Value = reportCategoryGUID;
                dbMan.UpdFlt = dbMan.UpdFlt.Empty | TzVATPeriodFilter.reportCategoryGUID;
                // The GUID is written to the session's current period, TZ_CI.VatPeriodID, and to
                // no other row.
                dbMan.Criteria.Add(TzVATPeriodFilter.vatperiodID, TzSQLOperator.EqualTo, TZ_CI.VatPeriodID, true);

                err = dbMan.dbUpdate();
                if (err != TzCommandError.Ok)
                    return err;

                return err;
            }

            internal static TzCommandError bllGet(TzNetClient TZ_CI)
            {
                // The select below overwrites this initial value, so it is never returned.
                TzCommandError err = TzCommandError.TableNameInvalid;

                TzDBManager dbMan = new TzDBManager(TZ_CI, false) { Table = TzTable.VATPeriod };

                dbMan.SelFlt = dbMan.SelFlt.All;
                // Returns all columns, but only for periods of the session's client.
                dbMan.Criteria.Add(TzVATPeriodFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID, true);

                DataTable dt;
                err = dbMan.dbSelect(out dt);
                if (err != TzCommandError.Ok)
                    return err;

                // Removing any table of the same name already in ds_out lets this result replace
                // it.
                if (TZ_CI.ds_out.Tables.Contains(dt.TableName))
                {
                    TZ_CI.ds_out.Tables.Remove(dt.TableName);
                }

                TZ_CI.AddOutTable(dt);
                return err;
            }

            #endregion Methods
        }
    }
}
