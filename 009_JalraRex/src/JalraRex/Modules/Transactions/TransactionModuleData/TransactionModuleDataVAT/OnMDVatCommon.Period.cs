using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// MWST-Perioden: Löschen (CMD_MD_VATPERIOD_DELETE, 015 TzFormVATDeletePeriods und TzClient.DeleteVATPeriod), aus
    /// OnMDVatCommon.cs hierher verschoben und an dieses Schema angepasst: eine Periode hat hier nur ihren Beginn
    /// (dateFrom; ihr Ende ist der Tag vor dem Beginn der nächsten), die Reihenfolge geht daher nach dem Beginn.
    /// </summary>
    internal partial class OnMDVatCommon
    {
        internal partial class OnMDVatPeriod : SQLTransaction
        {
            #region delete
            internal static TzCommandError bllDelete(TzNetClient TZ_CI)
            {
                TzCommandError err = TzCommandError.Ok;

                TzTable tblVATPeriod = TzTable.VATPeriod;

                err = TzDataManager.CheckInputValues(TZ_CI, tblVATPeriod, 1, TzFilter.EmptyFilter | TzVATPeriodFilter.vatperiodID);
                if (err != TzCommandError.Ok)
                    return err;

                DataTable dt_Vatperiod = TZ_CI.GetDataTableIn(tblVATPeriod);

                TzDataRow tzrVATPeriod = new TzDataRow(dt_Vatperiod.Rows[0]);
                int vatPeriodID = tzrVATPeriod.ID;

                TzDBManager dbMan = new TzDBManager(TZ_CI, TzTable.VATPeriod);

                dbMan.SelFlt = dbMan.SelFlt.Empty | TzVATPeriodFilter.vatperiodID;

                dbMan.Criteria.Add(TzVATPeriodFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID, true);
                dbMan.Order.Add(TzVATPeriodFilter.dateFrom);

                TzDataTable dt_Sql = null;
                err = dbMan.dbSelect(out dt_Sql);
                if (err != TzCommandError.Ok)
                    return err;

                // nur die letzte MWST-Periode kann gelöscht werden, die einzige nicht
                int cnt = dt_Sql.Rows.Count;
                if (cnt <= 1 || dt_Sql.Rows[cnt - 1].ID != vatPeriodID)
                    return TzCommandError.RM_VATPeriodDetails_CannotDelete;

                /******Delete******/
                TzRemover remover = new TzRemover(dt_Vatperiod);

                err = remover.Remove(TZ_CI, TZ_CI.ds_out);
                if (err != TzCommandError.Ok)
                    return err;

                /******GLOBALS******/
                // die Perioden des Mandanten im Cache neu lesen (dort: aus dem Cache nehmen), dann wird die vorangehende
                // Periode die gewählte
                TZ_CI.QueueClearClientCache(false, true);

                vatPeriodID = dt_Sql.Rows[cnt - 2].ID;
                err = TZ_CI.SetGlobalVatPeriod(vatPeriodID, DateTime.MinValue);
                if (err != TzCommandError.Ok)
                    return err;

                /******UPDATE******/
                foreach (INetClient tzc in TZ_CI.Server.FindClientsByClientGUID(TZ_CI.ClientGUID))
                {
                    tzc.SendGlobalClients(TZ_CI);
                }

                return err;
            }

            #endregion delete
        }
    }
}
