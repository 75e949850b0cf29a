using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    internal partial class OnAT : SQLTransaction
    {
        internal static TzCommandError GetTransactionTables(TzNetClient TZ_CI, DataTable dt_Posting, TzTransactionType Type, int vatPeriodID = -1)
        {
            TzCommandError tzErr;
            DateTime dateDoc = DateTime.Today;
            TzDBManager dbMgr = new TzDBManager(TZ_CI, TzTable.FiscalYear);
            DataTable dt_in = TZ_CI.ds_out.Tables["Transaction"];
            if (dt_in != null && dt_in.Rows.Count > 0)
            {
                // get real docNumber
                TzDataRow inRow = new TzDataRow(dt_in.Rows[0]);
                dateDoc = inRow[TzTransactionFilter.CreationDate].DateValue;
                int docNum = inRow[TzTransactionFilter.DocNum].IntValue;
                if (inRow.Guid != Guid.Empty && docNum > 0)
                {
                    int ownID = inRow[TzTransactionFrnFilter.owningClientID].IntValue;
                    TzDataTable dt_NR = null, dt_Year = null;
                    if ((tzErr = OnMDNumRange.GetByDocDateAndDocNum(TZ_CI, dateDoc, docNum, ref dt_NR, ref dt_Year, ref ownID)) != 0)
                        return tzErr;

                    inRow[TzTransactionFilter.EditNumRangeFID].Value = dt_NR.Rows[0].ID;
                    inRow[TzTransactionFrnFilter.owningClientID].Value = ownID;

                    dt_in.Clear();
                    inRow.ExportToDataRow(dt_in);
                }
            }
            else
            {
                vatPeriodID = TZ_CI.VatPeriodID;
            }

            if (vatPeriodID == -1 && (tzErr = GetVatPeriodByDate(TZ_CI, dateDoc, out vatPeriodID)) != 0)
                return tzErr;

            DataTable dt_AccountingRS = null;
            if ((tzErr = GetAccountTable(TZ_CI, Type, null, false, false, dt_Posting, ref dt_AccountingRS, -1)) != 0)
                return tzErr;
                    

            if (dt_AccountingRS != null)
                TZ_CI.ds_out.Tables.Add(dt_AccountingRS);

            if (Type != TzTransactionType.Accruals)
            {
                DataTable dt_CC = null;
                List<int> costCenterIDArr = new List<int>();
                foreach (DataRow row in dt_Posting.Rows)
                {
                    if ((int)row["costCenterFID"] != -1 && !costCenterIDArr.Contains((int)row["costCenterFID"]))
                        costCenterIDArr.Add((int)row["costCenterFID"]);
                }
                if ((tzErr = TZ_CI.GetCostCenterTable(true, costCenterIDArr, null, false, true, ref dt_CC)) != 0)
                    return tzErr;

                TZ_CI.AddOutTable(dt_CC, null, true);

                dbMgr.Table = TzTable.CostCenterMethod;
                dbMgr.SelFlt = dbMgr.SelFlt.All;

                dbMgr.Criteria.Add(TzCostCenterMethodFrnFilter.clientID, TzSQLOperator.EQ, TZ_CI.ClientID);
                dbMgr.Order.Add(TzCostCenterMethodFilter.ExecDate);
                dbMgr.Order.Add(TzCostCenterMethodFrnFilter.docNum);
                TzDataTable dt_CCM = null;
                if ((tzErr = dbMgr.dbSelect(out dt_CCM)) != 0)
                    return tzErr;

                TZ_CI.AddOutTable(dt_CCM);

                DataTable dt_VAT = null;
                if ((tzErr = GetVATTable(TZ_CI, dt_Posting, ref dt_VAT, vatPeriodID)) != 0)
                    return tzErr;

                if (dt_VAT != null)
                    TZ_CI.AddOutTable(dt_VAT, null, true);

                // -- check VatID equals with Account VatID
                HashSet<int> vatIDArr = new HashSet<int>();
                foreach (DataRow row in dt_VAT.Rows)
                {
                    vatIDArr.Add((int)row["vatID"]);
                }
                foreach (DataRow row in dt_AccountingRS.Rows)
                {
                    if (!vatIDArr.Contains((int)row["vatFID"]))
                        row["vatFID"] = -1;
                }

                // check currencyRate
                if (dt_Posting != null && dt_Posting.Rows.Count > 0)
                {
                    Dictionary<int, decimal> fcIDArr = new Dictionary<int, decimal>();
                    foreach (DataRow row in dt_Posting.Rows)
                    {
                        int fcID = (int)row["currencyFID"];
                        if (!fcIDArr.ContainsKey(fcID))
                        {
                            decimal fcRate = (decimal)row["exchangeRate"];
                            fcIDArr.Add(fcID, fcRate);
                            if (fcRate != 1)
                            {
                                foreach (DataRow arRow in dt_AccountingRS.Select("currencyFID = '" + fcID + "'"))
                                {
                                    arRow["currencyRate"] = fcRate;
                                }
                            }
                        }
                    }
                }
            }

            // ST_AutoText_SystemData
            dbMgr.Table = TzTable.AutoText;
            DataTable dt_AutoText = null;
            dbMgr.SelFlt = dbMgr.SelFlt.All;
            dbMgr.Criteria.Add(TzAutoTextFilter.ClientID, TzSQLOperator.EQ, TZ_CI.ClientID);
            if ((tzErr = dbMgr.dbSelect(out dt_AutoText)) != 0)
                return tzErr;
            TZ_CI.AddOutTable(dt_AutoText, null, true);

            // MD_Currency_SystemData
            if (!TZ_CI.ds_out.Tables.Contains("Currency"))
            {
                if ((tzErr = GetCurrency(TZ_CI, out DataTable dtCurrency)) != 0)
                    return tzErr;

                TZ_CI.AddOutTable(dtCurrency, null, true);
            }

            // CO_CurrencyRate_MasterData
            TzDataTable dt_FcRate = null;
            if ((tzErr = GetCurrencyRate(TZ_CI, out dt_FcRate, true)) != 0)
                return tzErr;

            TZ_CI.AddOutTable(dt_FcRate);

            // own num ranges
            dbMgr.Table = TzTable.NumRange;
            dbMgr.SelFlt = dbMgr.SelFlt.All;
            dbMgr.FrnFlt = dbMgr.FrnFlt.Empty | TzNumRangeFrnFilter.isEditable;
            dbMgr.Criteria.Add(TzNumRangeFilter.FiscalYearFID, TzSQLOperator.EQ, TZ_CI.FiscalYearID);
            dbMgr.Order.Add(TzNumRangeFilter.Description);
            DataTable dt_TzNR = null;
            if ((tzErr = dbMgr.dbSelect(out dt_TzNR)) != 0)
                return tzErr;

            TZ_CI.AddOutTable(dt_TzNR, null, true);

            // default NR
            DataTable dt_DefNR = null;
            dbMgr.Table = TzTable.IsDefault;
            dbMgr.SelFlt = dbMgr.SelFlt.Empty.All;
            dbMgr.FrnFlt = dbMgr.FrnFlt.Empty | TzIsDefaultFrnFilter.TextMemo;
            dbMgr.Criteria.Add(TzIsDefaultFilter.ClientFID, TzSQLOperator.EQ, TZ_CI.ClientID);
            if ((tzErr = dbMgr.dbSelect(out dt_DefNR)) != 0)
                return tzErr;

            if (dt_DefNR != null)
                TZ_CI.ds_out.Tables.Add(dt_DefNR);
            
            TzDataRow dt_DefNRRow = new TzDataRow(dt_DefNR.Rows[0]);
            DataTable dt_UserSettings = new DataTable("UserSettings");
            dt_UserSettings.Columns.Add("keyCurrencyID", typeof(int));
            dt_UserSettings.Columns.Add("keyCurrencyCode", typeof(string));
            dt_UserSettings.Columns.Add("isNumRangeEditable", typeof(bool));
            dt_UserSettings.Columns.Add("isNumRangeSelectable", typeof(bool));

            DataRow dt_UserSettings_Row = dt_UserSettings.NewRow();
            dt_UserSettings_Row["keyCurrencyID"] = dt_DefNRRow[TzIsDefaultFilter.objectFID].IntValue;
            dt_UserSettings_Row["keyCurrencyCode"] = dt_DefNRRow[TzIsDefaultFrnFilter.TextMemo].StringTrimValue;
            dt_UserSettings_Row["isNumRangeEditable"] = TZ_CI.Access(TzAccessArea.REAT_NumberRange, TzAccessMethod.Edit);
            dt_UserSettings_Row["isNumRangeSelectable"] = TZ_CI.Access(TzAccessArea.REAT_NumberRange, TzAccessMethod.Select);
            dt_UserSettings.Rows.Add(dt_UserSettings_Row);
            TZ_CI.ds_out.Tables.Add(dt_UserSettings);

            // CO_Transaction_AccountingData
            DataTable dt_Trn = null;
            dbMgr.Reset();
            dbMgr.Table = TzTable.Transaction;
            dbMgr.SelFlt = dbMgr.SelFlt.Empty | TzTransactionFilter.ID;
            dbMgr.Criteria.Add(TzTransactionFilter.ChangeTimestamp, TzSQLOperator.EQ, TzCriteriaFilter.TransactionInputMode_Active);
            dbMgr.Criteria.Add(TzTransactionFilter.WasDeleted, TzSQLOperator.EQ, false);

            dbMgr.SetParam(TzFieldParam.P02, TZ_CI.FiscalYearID);
            dbMgr.SetParam(TzFieldParam.P05, TZ_CI.UserID);
            dbMgr.SetParam(TzFieldParam.P10, (int)Type);
            if ((tzErr = dbMgr.dbSelect(out dt_Trn)) != 0)
                return tzErr;

            dt_UserSettings.Columns.Add("lastTransactionFID", typeof(Guid));
            if (dt_Trn.Rows.Count > 0)
                dt_UserSettings.Rows[0]["lastTransactionFID"] = dt_Trn.Rows[0]["transactionID"];
            else
                dt_UserSettings.Rows[0]["lastTransactionFID"] = Guid.Empty;

            bool isClientTmpl = TZ_CI.Access(TzAccessArea.Settings_Template, TzAccessMethod.Select);
            int typeID = -1;
            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "Transaction", 1, "transactionEditorTypeFID", "System.Int32") == 0)
                typeID = (int)TZ_CI.ds_in.Tables["Transaction"].Rows[0]["transactionEditorTypeFID"];

            // MD_AccountingTemplate_MasterData
            dbMgr.Table = TzTable.Template;
            dbMgr.SelFlt = dbMgr.SelFlt.Empty | TzTemplateFilter.ID | TzTemplateFilter.Description | TzTemplateFilter.DescriptionMultiLang;
            dbMgr.Criteria.Add(TzTemplateFilter.EditorTypeFID, TzSQLOperator.EQ, typeID);
            dbMgr.Criteria.Add(TzTemplateFilter.ClientFID, TzSQLOperator.EQ, (isClientTmpl ? TZ_CI.ClientID : -1));
            dbMgr.Order.Add(TzTemplateFilter.Description);
            DataTable dt_Tmpl = null;
            if ((tzErr = dbMgr.dbSelect(out dt_Tmpl)) != 0)
                return tzErr;

            TZ_CI.AddOutTable(dt_Tmpl, null, true);

            DataTable dt_Reports = null;
            if ((tzErr = TzReportsManager.SelectReportList(TZ_CI, true, dbMgr, TzReportGroup.Accounting, new TzReportType[] { TzReportType.voucher }, TZ_CI.ClientID, -1, vatPeriodID,
                TZ_CI.RepLanguageID, null, TzReportHelper.GetNotAllowedTypes(TZ_CI), ref dt_Reports)) != 0)
                return tzErr;

            dt_Reports.TableName = "TransactionReport";
            TZ_CI.AddOutTable(dt_Reports, null, true);
            return tzErr;
        }

        internal static TzCommandError DeleteTransactionByID(TzNetClient TZ_CI, int clientID, Guid guidTransactionID, bool deletePhisically)
        {
            TzCommandError tzErr;
            TzDataTable dt_Trn;
            TzDBManager db_Mgr = new TzDBManager(TZ_CI, false, null);
            db_Mgr.Table = TzTable.Transaction;
            db_Mgr.SelFlt = db_Mgr.SelFlt.All;
            db_Mgr.FrnFlt = db_Mgr.FrnFlt.Empty | TzTransactionFrnFilter.AuthorReal;
            db_Mgr.Criteria.Add(TzTransactionFilter.ID, TzSQLOperator.EQ, guidTransactionID);
            db_Mgr.Criteria.Add(TzTransactionFrnFilter.OwningClientFID, TzSQLOperator.EQ, clientID);
            if ((tzErr = db_Mgr.dbSelect(out dt_Trn)) != 0 || dt_Trn.Rows.Count == 0)
                return tzErr;

            TzDataRow tranRow = dt_Trn.Rows[0];
            bool phisically_deleted = tranRow[TzTransactionFilter.WasDeleted].BooleanValue;
            if (!deletePhisically && phisically_deleted)
                return TzCommandError.ok;

            // drop temporary DataView table in DB -> to release table lock for closing FY
            if ((tzErr = db_Mgr.dbCheckAndDeleteTable(TzDBDataViewManager.GetTempTableName(TZ_CI))) != 0)
                return tzErr;

            // select OwningClient data
            db_Mgr.Table = TzTable.MandaLink;
            db_Mgr.SelFlt = db_Mgr.SelFlt.All;
            db_Mgr.Criteria.Add(TzMandaLinkFilter.ClientFID, TzSQLOperator.EQ, clientID);
            TzDataTable dt_OnClientSetting;
            if ((tzErr = db_Mgr.dbSelect(out dt_OnClientSetting)) != 0)
                return tzErr;

            // check disable delete on booking period
            if (dt_OnClientSetting.Rows.Count > 0)
            {
                TzDataRow onClientDataRow = dt_OnClientSetting.Rows[0];
                if (tranRow[TzTransactionFilter.CreationDate].DateValue <= onClientDataRow[TzMandaLinkFilter.PeriodEnd].DateValue &&
                    tranRow[TzTransactionFilter.ChangeTimestamp].DateTimeValue <= onClientDataRow[TzMandaLinkFilter.PeriodEnd_TS].DateTimeValue)
                    return TzCommandError.ex_cantDelete_bookingPeriod;
            }

            DateTime dt_Creation = tranRow[TzTransactionFilter.CreationDate].DateValue;
            int docNum = tranRow[TzTransactionFilter.DocNum].IntValue;
            TzTransactionType typeID = (TzTransactionType)tranRow[TzTransactionFilter.BookType].IntValue;
            int editNumRangeFID = tranRow[TzTransactionFilter.EditNumRangeFID].IntValue;
            bool isVdErr = tranRow[TzTransactionFilter.PostingIsReal].BooleanValue;
            bool hasDocFile = tranRow[TzTransactionFrnFilter.AuthorReal].BooleanValue;

            // select OnClient data
            db_Mgr.Table = TzTable.Client;
            db_Mgr.SelFlt = db_Mgr.SelFlt.Empty | TzClientFilter.AllowBookClosedFY;
            db_Mgr.Criteria.Add(TzClientFilter.ID, TzSQLOperator.EQ, TZ_CI.ClientID);
            if ((tzErr = db_Mgr.dbSelect(out DataTable dt_Client)) != 0)
                return tzErr;

            // select fiscalYear data
            db_Mgr.Table = TzTable.FiscalYear;
            db_Mgr.SelFlt = db_Mgr.SelFlt.Empty | TzFiscalYearFilter.IsClosed | TzFiscalYearFilter.PeriodBeg | TzFiscalYearFilter.PeriodEnd;
            db_Mgr.Criteria.Add(TzFiscalYearFilter.ID, TzSQLOperator.EQ, editNumRangeFID);
            if ((tzErr = db_Mgr.dbSelect(out TzDataTable dt_FY)) != 0)
                return tzErr;

            DataTable dt_Set = TZ_CI.ds_in.Tables["Settings"];
            bool withWarning = dt_Set != null && dt_Set.Columns.Contains("withWarning") ? (bool)dt_Set.Rows[0]["withWarning"] : false;
            bool? delLinkDoc = dt_Set == null || !dt_Set.Columns.Contains("delLinkedDoc") ? null : (bool?)dt_Set.Rows[0]["delLinkedDoc"];
            #region Criteria for deleting
            if (!deletePhisically)
            {
                bool isClosed = dt_FY.Rows[0][TzFiscalYearFilter.IsClosed].BooleanValue;
                DateTime dateBegin = dt_FY.Rows[0][TzFiscalYearFilter.PeriodBeg].DateValue;
                DateTime dateEnd = dt_FY.Rows[0][TzFiscalYearFilter.PeriodEnd].DateValue;
                bool optMarkDeletedObjectInClosedFY = (bool)dt_Client.Rows[0]["allowBookClosedFY"];
                if (isClosed)
                {
                    if (!TZ_CI.SAR.Access(TzAccessArea.Client_RightSetting, TzAccessMethod.Edit) || !optMarkDeletedObjectInClosedFY)
                        return TzCommandError.ex_noRight_delete_ost;

                    if (withWarning || !TZ_CI.SAR.Access(TzAccessArea.Client_RightSetting, TzAccessMethod.Edit) || !optMarkDeletedObjectInClosedFY)
                        return TzCommandError.ex_noRight_delete_ct;
                }
                if (dt_Creation < dateBegin || dt_Creation > dateEnd)
                {
                    if (!TZ_CI.SAR.Access(TzAccessArea.Client_RightSetting, TzAccessMethod.Edit))
                        return TzCommandError.confirmDelete_error_ytpe_2;

                    if (withWarning)
                        return TzCommandError.confirmDelete_error_ytpe_2;
                }

            }
            #endregion
            #region Criteria for postings
            // check exists subtransaction
            TzDataTable dt_Sub;
            db_Mgr.Table = TzTable.TransactionLink;
            db_Mgr.SelFlt = db_Mgr.SelFlt.Empty | TzTransactionLinkFilter.TransactionGuidFID | TzTransactionLinkFilter.SubTransactionGuidFID;
            db_Mgr.Criteria.Add(TzTransactionLinkFilter.TransactionGuidFID, TzSQLOperator.EQ, guidTransactionID);

            if ((tzErr = db_Mgr.dbSelect(out dt_Sub)) != 0)
                return tzErr;

            if (dt_Sub.Rows.Count > 0)
                return TzCommandError.confirmDelete_error_yntype_1s;


            // select subtransactions
            dt_Sub = null;
            db_Mgr.Table = TzTable.TransactionLink;
            db_Mgr.SelFlt = db_Mgr.SelFlt.Empty | TzTransactionLinkFilter.TransactionGuidFID | TzTransactionLinkFilter.SubTransactionGuidFID;
            db_Mgr.Criteria.Add(TzTransactionLinkFilter.TransactionGuidFID, TzSQLOperator.EQ, guidTransactionID);
            db_Mgr.Criteria.GroupOperator(TzSQLGroupOperator.OR);
            db_Mgr.Criteria.Add(TzTransactionLinkFilter.SubTransactionGuidFID, TzSQLOperator.EQ, guidTransactionID);
            if ((tzErr = db_Mgr.dbSelect(out dt_Sub)) != 0)
                return tzErr;

            // delete transaction link
            db_Mgr.Table = TzTable.TransactionLink;
            db_Mgr.Criteria.Add(TzTransactionLinkFilter.TransactionGuidFID, TzSQLOperator.EQ, guidTransactionID);
            db_Mgr.Criteria.GroupOperator(TzSQLGroupOperator.OR);
            db_Mgr.Criteria.Add(TzTransactionLinkFilter.SubTransactionGuidFID, TzSQLOperator.EQ, guidTransactionID);
           if ((tzErr = db_Mgr.dbDelete()) != 0)
                return tzErr;
            if (dt_Sub.Rows.Count > 0)
            {
                List<Guid> subTran = new List<Guid>();
                foreach (TzDataRow row in dt_Sub.Rows)
                {
                    if (row[TzTransactionLinkFilter.TransactionGuidFID].GuidValue != guidTransactionID &&
                        !subTran.Contains(row[TzTransactionLinkFilter.TransactionGuidFID].GuidValue))
                        subTran.Add(row[TzTransactionLinkFilter.TransactionGuidFID].GuidValue);
                    if (row[TzTransactionLinkFilter.SubTransactionGuidFID].GuidValue != guidTransactionID &&
                        !subTran.Contains(row[TzTransactionLinkFilter.SubTransactionGuidFID].GuidValue))
                        subTran.Add(row[TzTransactionLinkFilter.SubTransactionGuidFID].GuidValue);
                }
                
                db_Mgr.Table = TzTable.Posting;
                db_Mgr.UpdFlt = db_Mgr.UpdFlt.Empty | TzPostingFilter.IsMotherObject;
                db_Mgr.DataRow[TzPostingFilter.IsMotherObject].Value = false;
                db_Mgr.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.IN, subTran);
                if ((tzErr = db_Mgr.dbUpdate()) != 0)
                    return tzErr;
            }

            // delete all bank link with transactionFID
            db_Mgr.Table = TzTable.BankLink;
            db_Mgr.Criteria.Add(TzBankLinkFilter.TransactionFID, TzSQLOperator.EQ, guidTransactionID);
            if ((tzErr = db_Mgr.dbDelete()) != 0)
                return tzErr;

            // delete all recurrent transaction link with transactionFID
            db_Mgr.Table = TzTable.RecurrentTransactionLink;
            db_Mgr.Criteria.Add(TzRecurrentTransactionLinkFilter.TransactionFID, TzSQLOperator.EQ, guidTransactionID);
            if ((tzErr = db_Mgr.dbDelete()) != 0)
                return tzErr;

            // delete reporTransaction links
            db_Mgr.Table = TzTable.ReportTransaction;
            db_Mgr.Criteria.Add(TzReportTransactionFilter.TransactionFID, TzSQLOperator.EQ, guidTransactionID);
            if ((tzErr = db_Mgr.dbDelete()) != 0)
                return tzErr;

            // delete Postings
            if ((tzErr = DeletePostingsByTransactionGuid(TZ_CI, clientID, guidTransactionID, dt_Creation, isVdErr, editNumRangeFID, typeID, deletePhisically)) != 0)
                return tzErr;

            if (typeID == TzTransactionType.BillOutward)
            {
                db_Mgr.Table = TzTable.InvBalance;
                db_Mgr.Criteria.Add(TzInvoiceBalanceFilter.TransactionFID, TzSQLOperator.EQ, guidTransactionID);
                if ((tzErr = db_Mgr.dbDelete()) != 0)
                    return tzErr;
            }

            if (hasDocFile && !phisically_deleted)
            {
                bool hasBelegCopy;
                if ((tzErr = OnTransactionFileManager.IsLinkedDocumentExists(TZ_CI, guidTransactionID, guidTransactionID, out hasBelegCopy)) != 0)
                    return tzErr;
                if (!delLinkDoc.HasValue)
                {
                    if (hasBelegCopy)
                    {
                        tzErr = TzCommandError.confirmDelete_error_ytype_DeleteAllPic;
                        if (!TZ_CI.IsDebug)
                            return tzErr;
                    }
                    
                }
                else if (hasBelegCopy) 
                {
                    if (delLinkDoc.Value)
                        tzErr = OnTransactionFileManager.DeleteLinkedDocument(TZ_CI, guidTransactionID, guidTransactionID);
                    else 
                        tzErr = OnTransactionFileManager.LinkTransactionDocument(TZ_CI, guidTransactionID, guidTransactionID, true, null, null, true);

                    if (tzErr != 0 && !TZ_CI.IsDebug)
                        return tzErr;
                }  
            }
                
            if (deletePhisically)
            {
                db_Mgr.Table = TzTable.Transaction;
                db_Mgr.Criteria.Add(TzTransactionFilter.ID, TzSQLOperator.EQ, guidTransactionID);
                if ((tzErr = db_Mgr.dbDelete()) != 0)
                    return tzErr;
            }
            else
            {
                // mark object as deleted
                db_Mgr.Table = TzTable.Transaction;
                db_Mgr.DataRow[TzTransactionFilter.WasDeleted].Value = true;
                db_Mgr.DataRow[TzTransactionFilter.ChangeUser].Value = TZ_CI.UserID;
                db_Mgr.DataRow[TzTransactionFilter.ChangeTimestamp].Value = DateTime.Now;
                db_Mgr.UpdFlt = db_Mgr.UpdFlt.Empty | TzTransactionFilter.WasDeleted | TzTransactionFilter.ChangeUser | TzTransactionFilter.ChangeTimestamp;
                db_Mgr.Criteria.Add(TzTransactionFilter.ID, TzSQLOperator.EQ, guidTransactionID);
                if ((tzErr = db_Mgr.dbUpdate()) != 0)
                    return tzErr;
            }

            // update docNum
            if (!phisically_deleted)
            {
                int docNumMax = docNum + 1;
                db_Mgr.Table = TzTable.NumRange;
                db_Mgr.SelFlt = db_Mgr.SelFlt.All;
                db_Mgr.Criteria.Add(TzNumRangeFilter.FiscalYearFID, TzSQLOperator.EQ, editNumRangeFID);
                db_Mgr.Criteria.Add(TzNumRangeFilter.Number, TzSQLOperator.EQ, docNumMax);
                if ((tzErr = db_Mgr.dbSelect(out TzDataTable dt_TzNR)) != 0)
                    return tzErr;

                if (dt_TzNR.Rows.Count > 0)
                {
                    int delID = dt_TzNR.Rows[0].ID;
                    db_Mgr.Table = TzTable.NumRange;
                    db_Mgr.UpdFlt = db_Mgr.UpdFlt.Empty | TzNumRangeFilter.Number;
                    db_Mgr.DataRow[TzNumRangeFilter.Number].Value = docNum;

                    db_Mgr.Criteria.Add(TzNumRangeFilter.ID, TzSQLOperator.EQ, delID);
                    if ((tzErr = db_Mgr.dbUpdate()) != 0)
                        return tzErr;
                }
            }
            #endregion
            return tzErr;
        }
    }
}
