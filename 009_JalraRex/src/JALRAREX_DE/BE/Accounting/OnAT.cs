using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    internal partial class OnAT : SQLTransaction
    {
        // GetTransactionTables steht im Build in OnAT.TransactionTables.cs (dorthin verschoben)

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
