using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// MWST-Perioden: Assistent (CMD_MD_VATPERIOD_GET, 015 tzFormVATWizard über OpenVatProperties), Speichern
    /// (CMD_MD_VATPERIOD_SAVE) und Löschen (CMD_MD_VATPERIOD_DELETE, 015 TzFormVATDeletePeriods und TzClient.DeleteVATPeriod),
    /// aus OnMDVatCommon.cs hierher verschoben und an dieses Schema angepasst: eine Periode hat hier nur ihren Beginn
    /// (dateFrom; ihr Ende ist der Tag vor dem Beginn der nächsten), die Reihenfolge geht daher nach dem Beginn, und eine
    /// neue Periode muss nach der letzten beginnen; die Periodengruppe hat statt einer Beschreibung useInReportTransaction
    /// (die Beschreibung steht in VATGroup), der Bericht der Periode ist die offizielle MWST-Abrechnung (reportType).
    /// </summary>
    internal partial class OnMDVatCommon
    {
        internal partial class OnMDVatPeriod : SQLTransaction
        {
            #region Wizard
            internal static TzCommandError bllWizard(TzNetClient TZ_CI, DataSet ds_in, DataSet ds_out)
            {
                TzCommandError err = TzCommandError.TableNameInvalid;
                TzTable tblVATPeriod = TzTable.VATPeriod;
                string tname = TzTableProvider.Instance.GetTableName(tblVATPeriod);
                err = TzDataManager.CheckInputValues(TZ_CI, tblVATPeriod, 1, TzFilter.EmptyFilter |
                                                TzVATPeriodFilter.vatperiodID);
                if (err != TzCommandError.Ok)
                    return err;

                int vatPeriodID = new TzDataRow(TZ_CI.GetDataTableIn(tblVATPeriod).Rows[0]).PKey.IntValue;

                TzDBManager dbMan = new TzDBManager(TZ_CI, TzTable.VATPeriod);
                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.Criteria.Add(TzVATPeriodFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID, true);
                if (vatPeriodID != -1)
                    dbMan.Criteria.Add(TzVATPeriodFilter.vatperiodID, TzSQLOperator.EqualTo, vatPeriodID, true);
                dbMan.Order.Add(TzVATPeriodFilter.dateFrom, SortOrder.DESC);


                DataTable dt_Sql = null;
                err = dbMan.dbSelect(out dt_Sql);
                if (err != TzCommandError.Ok)
                    return err;

                TzDataRow tzrVATPeriodSql = new TzDataRow(TzTable.VATPeriod);
                tzrVATPeriodSql[TzVATPeriodFilter.dateFrom].Value = DateTime.MinValue;

                if (dt_Sql.Rows.Count != 0)
                {
                    tzrVATPeriodSql = new TzDataRow(dt_Sql.Rows[0]);
                }

                TZ_CI.AddOutTable(tzrVATPeriodSql.ExportToDataTable());

                #region vat

                DataTable dt_vat = null;

                dbMan.Table = TzTable.VAT;
                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.FrnFlt = dbMan.FrnFlt.Empty | TzVATFrnFilter.lastAccountFID | TzVATFrnFilter.lastRate |
                                TzVATFrnFilter.lastQuote | TzVATFrnFilter.lastIsInputTax;
                dbMan.Criteria.Add(TzVATFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID, true);
                dbMan.Order.Add(TzVATFilter.code);

                err = dbMan.dbSelect(out dt_vat);
                if (err != TzCommandError.Ok)
                    return err;
                dt_vat.TableName = "VATLast";

                TzDataTable dtVatRate_Sql = null;

                dbMan.Table = TzTable.VAT;
                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.FrnFlt = dbMan.FrnFlt.All;
                dbMan.Criteria.Add(TzVATFrnFilter.vatperiodID, TzSQLOperator.EqualTo, tzrVATPeriodSql.ID, true);
                dbMan.SetParam(TzFieldParam.VATPeriod_vatperiodID, tzrVATPeriodSql.ID);
                dbMan.Order.Add(TzVATFilter.code);

                err = dbMan.dbSelect(out dtVatRate_Sql);
                if (err != TzCommandError.Ok)
                    return err;

                #endregion

                #region Account

                DataTable dtAccount = null;

                err = OnAT.GetAccountTable(TZ_CI, ref dtAccount, -1);
                if (err != TzCommandError.Ok)
                    return err;

                #endregion

                #region VatPeriodGroup

                TzDataTable dtVatPeriodGroup_Sql = null;

                dbMan.Table = TzTable.VATPeriodGroup;
                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.Criteria.Add(TzVATPeriodGroupFilter.vatperiodID, TzSQLOperator.EqualTo, tzrVATPeriodSql.ID, true);
                dbMan.Order.Add(TzVATPeriodGroupFrnFilter.groupCode);

                err = dbMan.dbSelect(out dtVatPeriodGroup_Sql);
                if (err != TzCommandError.Ok)
                    return err;

                TZ_CI.AddOutTable(dtVatPeriodGroup_Sql);

                #endregion

                #region VatGroupDetail

                TzDataTable dtVatGroupDetail_Sql = null;

                dbMan.Table = TzTable.VATGroupDetail;
                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.FrnFlt = dbMan.FrnFlt.Empty | TzVATGroupDetailFrnFilter.vatGroupFID;
                dbMan.Criteria.Add(TzVATGroupDetailFrnFilter.vatperiodID, TzSQLOperator.EqualTo, tzrVATPeriodSql.ID, true);

                err = dbMan.dbSelect(out dtVatGroupDetail_Sql);
                if (err != TzCommandError.Ok)
                    return err;

                TZ_CI.AddOutTable(dtVatGroupDetail_Sql);

                #endregion

                #region GroupType

                TzDataTable dtGroupType_Sql = null;

                dbMan.Table = TzTable.VATGroup;
                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.Order.Add(TzVATGroupFilter.groupCode);

                err = dbMan.dbSelect(out dtGroupType_Sql);
                if (err != TzCommandError.Ok)
                    return err;

                TZ_CI.AddOutTable(dtGroupType_Sql);

                #endregion

                #region Reporting

                TzDataTable dtReport_Sql = null;

                dbMan.Table = TzTable.Report;
                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.FrnFlt = dbMan.FrnFlt.Empty | TzReportFrnFilter.name;
                dbMan.Criteria.Add(TzReportFrnFilter.languageID, TzSQLOperator.EqualTo, TZ_CI.RepLanguageID, true);
                dbMan.Criteria.Add(TzReportFilter.reportType, TzSQLOperator.EqualTo, (int)TzReportType.GL_VAT_OFFICIAL, true);

                err = dbMan.dbSelect(out dtReport_Sql);
                if (err != TzCommandError.Ok)
                    return err;

                TZ_CI.AddOutTable(dtReport_Sql);

                #endregion

                TZ_CI.AddOutTable(dtAccount);
                TZ_CI.AddOutTable(dt_vat);
                TZ_CI.AddOutTable(dtVatRate_Sql);

                return err;
            }
            #endregion Wizard
            #region save
            internal static TzCommandError bllSave(TzNetClient TZ_CI, DataSet ds_in, DataSet ds_out)
            {
                TzCommandError err;

                if ((err = TzDataManager.CheckInputValues(TZ_CI, TzTable.VATPeriod, 1, TzFilter.EmptyFilter |
                                                                                        TzVATPeriodFilter.vatperiodID |
                                                                                        TzVATPeriodFilter.dateFrom |
                                                                                        TzVATPeriodFilter.reportCategoryGUID)) != TzCommandError.Ok)
                    return err;

                if ((err = TzDataManager.CheckInputValues(TZ_CI, TzTable.VAT, -1, TzFilter.EmptyFilter |
                                                                                        TzVATFilter.code |
                                                                                        TzVATFilter.description |
                                                                                        TzVATFilter.isInclusive |
                                                                                        TzVATFilter.vatID |
                                                                                        TzVATFrnFilter.rate |
                                                                                        TzVATFrnFilter.quote |
                                                                                        TzVATFrnFilter.accountID |
                                                                                        TzVATFrnFilter.isInputTax)) != TzCommandError.Ok)
                    return err;

                if ((err = TzDataManager.CheckInputValues(TZ_CI, TzTable.VATPeriodGroup, -1, TzFilter.EmptyFilter |
                                                                                            TzVATPeriodGroupFrnFilter.groupDescription |
                                                                                            TzVATPeriodGroupFilter.groupID |
                                                                                            TzVATPeriodGroupFrnFilter.groupCode |
                                                                                            TzVATPeriodGroupFilter.useInReportTransaction)) != TzCommandError.Ok)
                    return err;

                if ((err = TzDataManager.CheckInputValues(TZ_CI, TzTable.VATGroupDetail, -1, TzFilter.EmptyFilter |
                                                                                            TzVATGroupDetailFrnFilter.vatCode |
                                                                                            TzVATGroupDetailFrnFilter.groupCode)) != TzCommandError.Ok)
                    return err;


                //***** IN TABLES *****
                TzDataRow tzrVATPeriod = new TzDataRow(TZ_CI.GetDataTableIn(TzTable.VATPeriod).Rows[0]);
                TzDataTable dtVAT_in = new TzDataTable(TZ_CI.GetDataTableIn(TzTable.VAT));
                TzDataTable dtVATPeriodGroup_in = new TzDataTable(TZ_CI.GetDataTableIn(TzTable.VATPeriodGroup));
                TzDataTable dtVATGroupDetail_in = new TzDataTable(TZ_CI.GetDataTableIn(TzTable.VATGroupDetail));

                TzDBManager dbMan = new TzDBManager(TZ_CI, false);
                TzDataTable dt_Sql = null;

                // ***** VAT PERIOD *****
                if (tzrVATPeriod.ID == -1)
                {
                    int cnt = 0;

                    dbMan.Table = TzTable.VATPeriod;
                    dbMan.SelFlt = dbMan.SelFlt.All;
                    dbMan.Criteria.Add(TzVATPeriodFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID, true);
                    dbMan.Criteria.Add(TzVATPeriodFilter.dateFrom, TzSQLOperator.GreaterThanOrEqualTo,
                                        tzrVATPeriod[TzVATPeriodFilter.dateFrom].DateValue, true);

                    err = dbMan.dbCount(out cnt);
                    if (err != TzCommandError.Ok)
                        return err;

                    if (cnt > 0)
                        return TzCommandError.VATReportPeriodDoesAlreadyExist;



                    dbMan.Table = TzTable.VATPeriod;
                    dbMan.DataRow = tzrVATPeriod;
                    dbMan.SelFlt = dbMan.SelFlt.All;
                    dbMan.DataRow[TzVATPeriodFilter.clientID].Value = TZ_CI.ClientID;

                    err = dbMan.dbInsert(out dt_Sql);
                    if (err != TzCommandError.Ok)
                        return err;

                    tzrVATPeriod = dt_Sql.Rows[0];
                }

                /**** VATRATE *****/
                TzDataTable dtVAT = new TzDataTable(TzTable.VAT);
                TzDataTable dtVATRate = new TzDataTable(TzTable.VATRate);
                List<int> listVATIDs = new List<int>();

                foreach (TzDataRow tzrVATRate_in in dtVAT_in.Rows)
                {
                    if (tzrVATRate_in[TzVATFilter.code].StringTrimValue == String.Empty)
                        return TzCommandError.RM_Naming_NoVATRateCode;

                    if (tzrVATRate_in.ID == -1)
                    {
                        int cnt = 0;

                        dbMan.Table = TzTable.VAT;
                        dbMan.SelFlt = dbMan.SelFlt.All;
                        dbMan.Criteria.Add(TzVATFilter.code, TzSQLOperator.EqualTo, tzrVATRate_in[TzVATFilter.code].StringTrimValue, true);
                        dbMan.Criteria.Add(TzVATFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID, true);

                        err = dbMan.dbCount(out cnt);
                        if (err != TzCommandError.Ok)
                            return err;

                        if (cnt > 0)
                            return TzCommandError.RM_VATRateExistAllready;

                        TzDataTable dt_SqlVAT = null;

                        dbMan.DataRow = tzrVATRate_in;
                        dbMan.SelFlt = dbMan.SelFlt.All;
                        dbMan.DataRow[TzVATFilter.clientID].Value = TZ_CI.ClientID;

                        err = dbMan.dbInsert(out dt_SqlVAT);
                        if (err != TzCommandError.Ok)
                            return err;

                        tzrVATRate_in.ID = dt_SqlVAT.Rows[0].ID;
                    }



                    listVATIDs.Add(tzrVATRate_in.ID);

                    dtVAT.Rows.Add(tzrVATRate_in.Clone() as TzDataRow);

                    TzDataRow tzrNewVATVATRate = dtVATRate.NewRow();
                    dtVATRate.Rows.Add(tzrNewVATVATRate);
                    tzrNewVATVATRate[TzVATRateFilter.vatID].Value = tzrVATRate_in.ID;
                    tzrNewVATVATRate[TzVATRateFilter.vatperiodID].Value = tzrVATPeriod.ID;
                    tzrNewVATVATRate[TzVATRateFilter.accountID].Value = tzrVATRate_in[TzVATFrnFilter.accountID].Value;
                    tzrNewVATVATRate[TzVATRateFilter.rate].Value = tzrVATRate_in[TzVATFrnFilter.rate].Value;
                    tzrNewVATVATRate[TzVATRateFilter.quote].Value = tzrVATRate_in[TzVATFrnFilter.quote].Value;
                    tzrNewVATVATRate[TzVATRateFilter.isInputTax].Value = tzrVATRate_in[TzVATFrnFilter.isInputTax].Value;
                }

                /**** VAT GROUP DETAIL *****/
                int cntGD = 0;

                dbMan.Table = TzTable.VATGroupDetail;
                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.Criteria.Add(TzVATGroupDetailFrnFilter.vatperiodID, TzSQLOperator.EqualTo, tzrVATPeriod.ID, true);
                if (listVATIDs.Count > 0)
                    dbMan.Criteria.Add(TzVATGroupDetailFilter.vatID, TzSQLOperator.NotIn, listVATIDs, true);

                err = dbMan.dbCount(out cntGD);
                if (err != TzCommandError.Ok)
                    return err;

                if (cntGD > 0)
                    return TzCommandError.RM_VATRateIsReferenced;

                dbMan.Table = TzTable.VATRate;
                dbMan.Criteria.Add(TzVATRateFilter.vatperiodID, TzSQLOperator.EqualTo, tzrVATPeriod.ID, true);
                dbMan.dbDelete();
                if (err != TzCommandError.Ok)
                    return err;


                /**** VATPERIODGROUP *****/
                TzDataTable dtVATPeriodGroup = new TzDataTable(TzTable.VATGroup);
                TzDataTable dtVATPeriodGroup_Sql = new TzDataTable(TzTable.VATPeriodGroup);

                List<System.Guid> listGroupIDs = new List<System.Guid>();

                foreach (TzDataRow tzrVATPeriodGroup_in in dtVATPeriodGroup_in.Rows)
                {
                    if (tzrVATPeriodGroup_in[TzVATPeriodGroupFilter.groupID].GuidValue == System.Guid.Empty)
                    {
                        DataTable dtTest = null;

                        dbMan.Table = TzTable.VATGroup;
                        dbMan.SelFlt = dbMan.SelFlt.Empty | TzVATGroupFilter.groupID;
                        dbMan.Criteria.Add(TzVATGroupFilter.groupCode, TzSQLOperator.EqualTo, tzrVATPeriodGroup_in[TzVATPeriodGroupFrnFilter.groupCode].Value, true);
                        err = dbMan.dbSelect(out dtTest);
                        if (err != TzCommandError.Ok)
                            return err;

                        if (dtTest.Rows.Count > 0)
                            return TzCommandError.RM_VATPeriodDetails_VatGroupCodeIsNotUnique;


                        tzrVATPeriodGroup_in[TzVATPeriodGroupFilter.groupID].Value = System.Guid.NewGuid();

                        TzDataRow tzrVATGroup = dtVATPeriodGroup.NewRow();

                        tzrVATGroup[TzVATGroupFilter.groupCode].Value = tzrVATPeriodGroup_in[TzVATPeriodGroupFrnFilter.groupCode].Value;
                        tzrVATGroup[TzVATGroupFilter.description].Value = tzrVATPeriodGroup_in[TzVATPeriodGroupFrnFilter.groupDescription].Value;
                        tzrVATGroup[TzVATGroupFilter.groupID].Value = tzrVATPeriodGroup_in[TzVATPeriodGroupFilter.groupID].Value;

                        dtVATPeriodGroup.Rows.Add(tzrVATGroup);
                    }
                    listGroupIDs.Add(tzrVATPeriodGroup_in[TzVATPeriodGroupFilter.groupID].GuidValue);

                    TzDataRow tzrVATPeriodGroup = dtVATPeriodGroup_Sql.NewRow();
                    tzrVATPeriodGroup[TzVATPeriodGroupFilter.groupID].Value = tzrVATPeriodGroup_in[TzVATPeriodGroupFilter.groupID].Value;
                    tzrVATPeriodGroup[TzVATPeriodGroupFilter.vatperiodID].Value = tzrVATPeriod.ID;
                    tzrVATPeriodGroup[TzVATPeriodGroupFilter.useInReportTransaction].Value = tzrVATPeriodGroup_in[TzVATPeriodGroupFilter.useInReportTransaction].Value;
                    dtVATPeriodGroup_Sql.Rows.Add(tzrVATPeriodGroup);

                    TzDataTable dt_SqlVATPeriodGroup = null;

                    dbMan.Table = TzTable.VATPeriodGroup;
                    dbMan.SelFlt = dbMan.SelFlt.Empty | TzVATPeriodGroupFilter.vatperiodgroupID;
                    dbMan.Criteria.Add(TzVATPeriodGroupFilter.vatperiodID, TzSQLOperator.EqualTo, tzrVATPeriod.ID, true);
                    dbMan.Criteria.Add(TzVATPeriodGroupFilter.groupID, TzSQLOperator.EqualTo, tzrVATPeriodGroup_in[TzVATPeriodGroupFilter.groupID].GuidValue, true);

                    err = dbMan.dbSelect(out dt_SqlVATPeriodGroup);
                    if (err != TzCommandError.Ok)
                        return err;

                    if (dt_SqlVATPeriodGroup.Rows.Count > 0)
                    {
                        tzrVATPeriodGroup.ID = dt_SqlVATPeriodGroup.Rows[0].ID;
                    }
                }

                /** Delete VATPeriodGroup **/
                DataTable dtDelVATPeriodGroup_Sql = null;

                dbMan.Table = TzTable.VATPeriodGroup;
                dbMan.SelFlt = dbMan.SelFlt.Empty | TzVATPeriodGroupFilter.vatperiodgroupID;
                dbMan.Criteria.Add(TzVATPeriodGroupFilter.vatperiodID, TzSQLOperator.EqualTo, tzrVATPeriod.ID, true);
                if (listGroupIDs.Count != 0)
                    dbMan.Criteria.Add(TzVATPeriodGroupFilter.groupID, TzSQLOperator.NotIn, listGroupIDs, true);

                err = dbMan.dbSelect(out dtDelVATPeriodGroup_Sql);
                if (err != TzCommandError.Ok)
                    return err;

                if (dtDelVATPeriodGroup_Sql.Rows.Count > 0)
                {
                    TzRemover remover = new TzRemover(dtDelVATPeriodGroup_Sql);

                    err = remover.Remove(TZ_CI, TZ_CI.ds_out);
                    if (err != TzCommandError.Ok)
                        return err;
                }

                /** Export **/
                DataSet dsImport = new DataSet();

                dtVAT.ExportToDataSet(dsImport);
                dtVATRate.ExportToDataSet(dsImport);
                dtVATPeriodGroup.ExportToDataSet(dsImport);
                dtVATPeriodGroup_Sql.ExportToDataSet(dsImport);
                dsImport.Tables.Add(tzrVATPeriod.ExportToDataTable());

                TzDataManager impMan = new TzDataManager(TZ_CI, true);
                err = impMan.Import(TzImportKind.CheckIn, TzFilter.EmptyFilter | TzTable.VATPeriod |
                                                        TzTable.VAT | TzTable.VATRate |
                                                        TzTable.VATGroup | TzTable.VATPeriodGroup, dsImport, false);
                if (err != TzCommandError.Ok)
                    return err;

                /******Outtables******/
                TzDataTable dtVATGroup = new TzDataTable(TzTable.VATGroupDetail);

                DataTable dt_VATPeriodGroup = null;

                dbMan.Table = TzTable.VATPeriodGroup;
                dbMan.SelFlt = dbMan.SelFlt.Empty | TzVATPeriodGroupFilter.vatperiodgroupID;
                dbMan.FrnFlt = dbMan.FrnFlt.Empty | TzVATPeriodGroupFrnFilter.groupCode;
                dbMan.Criteria.Add(TzVATPeriodGroupFilter.vatperiodID, TzSQLOperator.EqualTo, tzrVATPeriod.ID, true);

                err = dbMan.dbSelect(out dt_VATPeriodGroup);
                if (err != TzCommandError.Ok)
                    return err;

                DataTable dt_Vat = null;

                dbMan.Table = TzTable.VAT;
                dbMan.SelFlt = dbMan.SelFlt.Empty | TzVATFilter.vatID | TzVATFilter.code;
                dbMan.Criteria.Add(TzVATFrnFilter.vatperiodID, TzSQLOperator.EqualTo, tzrVATPeriod.ID, true);

                err = dbMan.dbSelect(out dt_Vat);
                if (err != TzCommandError.Ok)
                    return err;

                dbMan.Table = TzTable.VATGroupDetail;
                dbMan.Criteria.Add(TzVATGroupDetailFrnFilter.vatperiodID, TzSQLOperator.EqualTo, tzrVATPeriod.ID, true);
                err = dbMan.dbDelete();
                if (err != TzCommandError.Ok)
                    return err;
                foreach (TzDataRow tzrVATGroupDetail in dtVATGroupDetail_in.Rows)
                {
                    DataRow[] foundRowsPG = dt_VATPeriodGroup.Select("groupCode = '" + tzrVATGroupDetail[TzVATGroupDetailFrnFilter.groupCode].StringTrimValue + "'");
                    if (foundRowsPG.Length == 0)
                        return TzCommandError.RM_PeriodGroup_InputNotCorrect;


                    DataRow[] foundRowsVAT = dt_Vat.Select("code = '" + tzrVATGroupDetail[TzVATGroupDetailFrnFilter.vatCode].StringTrimValue + "'");
                    if (foundRowsVAT.Length == 0)
                        return TzCommandError.RM_VatRateFK_Reference;


                    dbMan.Table = TzTable.VATGroupDetail;
                    dbMan.DataRow[TzVATGroupDetailFilter.vatperiodgroupID].Value = foundRowsPG[0]["vatPeriodGroupID"];
                    dbMan.DataRow[TzVATGroupDetailFilter.vatID].Value = foundRowsVAT[0]["vatID"];
                    err = dbMan.dbInsert();

                    if (err != TzCommandError.Ok)
                        return err;
                }


                /******UPDATE and CLEARCLIENTCACHE******/
                foreach (TzNetClient tzClient in TZ_CI.Server.FindClientsByClientGUID(TZ_CI.ClientGUID))
                {
                    tzClient.SendGlobalClients(TZ_CI);
                }

                TZ_CI.QueueClearClientCache(false, true);

                return err;
            }
            #endregion save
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
