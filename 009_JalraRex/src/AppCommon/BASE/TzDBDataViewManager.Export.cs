using System.Data;
using System;
using System.Collections.Generic;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Export von Zeilen einer Datenansicht in andere Mandanten (Import dort über TzDataManager), aus TzDBDataViewManager.cs
    /// hierher geteilt (CMD_DATAVIEW_EXPORT; ohne Mandanten in ImportSettings gehen die Tabellen an den Client zurück).
    /// </summary>
    abstract partial class TzDBDataViewManager : SQLTransaction
    {
        internal static TzCommandError Export(TzNetClient TZ_CI)
        {
            TzCommandError _tmpCommandError = TzCommandError.OK;

            TzDBDataViewManager dvm = null;

            DataSet l_inDS = TZ_CI.ds_out.Copy();
            _tmpCommandError = TzDBDataViewManager.GetInstance(TZ_CI, ref dvm, false);
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            TzDBManager l_dbm = new TzDBManager(TZ_CI, dvm.m_dataView.Table);
            DataTable l_dt = null;
           
            _tmpCommandError = dvm.FillDBManager(l_dbm, true);
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            if (l_dbm.SelFlt == l_dbm.SelFlt.Empty)
            {
                l_dbm.SelFlt = l_dbm.SelFlt.All;
            }

            TzDBDataViewManager.FillCriteria(l_dbm, TZ_CI.ClientID, TZ_CI.FiscalYearID, TZ_CI.VatPeriodID, dvm.UseFiscalYearFilerOnExport);
            l_dbm.SetParam(TzFieldParam.ImpClientID, TZ_CI.ClientID);
            l_dbm.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);
            l_dbm.SetParam(TzFieldParam.VatPeriodID, TZ_CI.VatPeriodID);
           
            _tmpCommandError = dvm.FillDBTable(l_dbm, ref l_dt, (dvm.m_dataView.SelectedItems.Rows.Count > 0));
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            DataTable l_tblToExport = null;
            if (dvm.m_dataView.SelectedItems.Rows.Count > 0)
            {
                l_tblToExport = l_dt.Clone();

                foreach (DataRow r in dvm.m_dataView.SelectedItems.Rows)
                {
                    l_tblToExport.ImportRow(l_dt.Rows[(int)r["itemNum"]]);
                }
            }
            else
            {
                l_tblToExport = l_dt;
            }
            dvm.m_dataView.SelectedItems.Rows.Clear();     

            DataSet l_ds = new DataSet();
            l_ds.Tables.Add(l_tblToExport);
           
            TzFilter l_impF = TzFilter.EmptyFilter;
            Guid l_clientID = Guid.Empty;
            TzImporterActionEnum l_action = TzImporterActionEnum.Add;
            TzImporterActionEnum l_prevAction = TzImporterActionEnum.Add;
            bool l_checkExportedDS = true;
            TzDocHandlingKind l_docHandlingKind = TzDocHandlingKind.PostingOnly;

            _tmpCommandError = CheckOnInputValues(TZ_CI.ds_in, "ImportSettings", -1,
                 "GUID", typeof(Guid),
                 "ignoreFilter", typeof(string), -1,
                 "action", typeof(int),
                 "checkExportedDS", typeof(bool),
                 "docHandlingKind", typeof(int));
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            DataTable l_importSettings = TZ_CI.ds_in.Tables["ImportSettings"];
            TzValidationExporter l_te = null;
            foreach (DataRow l_r in l_importSettings.Rows)
            {
                l_clientID = (Guid)l_r["GUID"];
                l_impF.String = l_r["ignoreFilter"].ToString();
                l_action = (TzImporterActionEnum)(int)l_r["action"];
                l_checkExportedDS = (bool)l_r["checkExportedDS"];
                l_docHandlingKind = (TzDocHandlingKind)(int)l_r["docHandlingKind"];

                if (l_te == null || l_action != l_prevAction)
                {
                    l_te = new TzValidationExporter(TZ_CI, TZ_CI.ClientGUID,
                            (dvm.UseFiscalYearFilerOnExport ? TZ_CI.FiscalYearID : -1),
                            TZ_CI.VatPeriodID);

                    _tmpCommandError = l_te.Export(dvm.GetExportFilter(), l_ds, l_impF);
                    if (_tmpCommandError != TzCommandError.OK)
                        return _tmpCommandError;

                    TZ_CI.ds_out.Clear();
                    foreach (DataTable l_dt1 in l_inDS.Tables)
                    {
                        TZ_CI.AddOutTable(l_dt1, null, true);
                    }

                    dvm.OnPrepareExportedDS(TZ_CI, l_r, l_te.ExportDataSet, (l_clientID != Guid.Empty));

                    TzErrorProtocol l_errorProtocol = new TzErrorProtocol(TzTable.ClientDB);
                    TzCommandError l_firstError = TzCommandError.OK;
                    foreach (DataRow l_row in l_importSettings.Rows)
                    {
                        Guid l_desClient = (Guid)l_row["GUID"];

                        if (l_checkExportedDS)
                        {
                            _tmpCommandError = dvm.OnCheckImportedDS(TZ_CI, l_te.ExportDataSet, l_desClient);
                            if (_tmpCommandError != TzCommandError.OK)
                            {
                                l_firstError = _tmpCommandError;
                                _tmpCommandError = TZ_CI.sqlHelper.SetClientDB(l_desClient, null, true);
                                if (_tmpCommandError != TzCommandError.OK)
                                    return _tmpCommandError;

                                TzDataTable l_clTbl = null;
                                TzDBManager l_clDBM = new TzDBManager(TZ_CI);
                                l_clDBM.Table = TzTable.ClientDB;
                                l_clDBM.SelFlt = l_clDBM.SelFlt.All;
                                l_clDBM.Criteria.Add(TzClientFilter.GUID,
                                    TzSQLOperator.Equal, l_desClient, true);

                                _tmpCommandError = l_clDBM.dbSelect(out l_clTbl);
                                if (_tmpCommandError != TzCommandError.OK)
                                    return _tmpCommandError;

                                l_errorProtocol.Add(new TzErrorItem(l_firstError, l_clTbl.Rows[0]));
                            }
                        }
                    }
                    if (l_firstError != TzCommandError.OK)
                    {
                        TZ_CI.AddOutTable(l_errorProtocol.ToDataTable(), null, true); 
                        return TzCommandError.ExportDocError;
                    }
                }

                if (l_clientID != Guid.Empty)
                {
                    _tmpCommandError = TZ_CI.sqlHelper.SetClientDB(l_clientID, null, true);
                    if (_tmpCommandError != TzCommandError.OK)
                        return _tmpCommandError;

                    TZ_CI.ds_out.Tables.Clear();
                    TzDataManager l_dm = new TzDataManager(TZ_CI);
                    l_dm.withValidation = false;
                    l_dm.withUserData = false;
                    l_dm.defaultClientGUID = l_clientID;
                    l_dm.dvAction = l_action;
                    l_dm.notAlertedErrors = new TzErrorProtocol(dvm.m_dataView.Table);
                    l_dm.docHandlingKind = l_docHandlingKind;
                    l_dm.DefferalUpdateCache = true;

                    _tmpCommandError = l_dm.Import(TzImportKind.TzXML, dvm.GetImportFilter(l_te.ExportDataSet), l_te.ExportDataSet, false);
                    
                    if (_tmpCommandError == TzCommandError.FnInTmpFolderDenied)
                        return _tmpCommandError;

                    if (_tmpCommandError != TzCommandError.OK || l_dm.notAlertedErrors.Count > 0)
                    {
                        if (_tmpCommandError != TzCommandError.OK)
                        {
                            TzCommandError l_firstError = _tmpCommandError;
                            TzDataTable l_clTbl = null;
                            TzDBManager l_clDBM = new TzDBManager(TZ_CI);
                            l_clDBM.Table = TzTable.ClientDB;
                            l_clDBM.SelFlt = l_clDBM.SelFlt.All;
                            l_clDBM.Criteria.Add(TzClientFilter.GUID,
                                TzSQLOperator.Equal, l_clientID, true);

                            _tmpCommandError = l_clDBM.dbSelect(out l_clTbl);
                            if (_tmpCommandError != TzCommandError.OK)
                                return _tmpCommandError;

                            l_dm.notAlertedErrors.Add(new TzErrorItem(l_firstError, l_clTbl.Rows[0]));
                        }

                        TZ_CI.AddOutTable(l_dm.notAlertedErrors.ToDataTable(), null, true);
                        return TzCommandError.ImportDocError;
                    }
                }

                if (l_clientID == Guid.Empty)
                {
                    while (l_te.ExportDataSet.Tables.Count > 0)
                    {
                        DataTable l_dt3 = l_te.ExportDataSet.Tables[0];
                        l_te.ExportDataSet.Tables.RemoveAt(0);
                        if (TZ_CI.ds_out.Tables.Contains(l_dt3.TableName))
                        {
                            TZ_CI.ds_out.Tables.Remove(l_dt3.TableName);
                        }
                        TZ_CI.ds_out.Tables.Add(l_dt3);
                    }
                }
                l_prevAction = l_action;
            }

            return _tmpCommandError;
        }
    }
}
