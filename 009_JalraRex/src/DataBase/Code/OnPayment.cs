using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Linq;

using IxtaVik;
using IxtaVik.PaymentOrder;
using IxtaVik.OnClient;

namespace JalraRex
{
    internal partial class OnPayment : SQLTransaction
    {
        internal static TzCommandError GetPaymentOrderList(TzNetClient TZ_CI)
        {
            TzCommandError commandError = TzCommandError.OK;
            TzDBDataViewManager dbDecViewMan = null;
            commandError = TzDBDataViewManager.GetInstance(TZ_CI, ref dbDecViewMan);

            if (commandError != TzCommandError.OK) return commandError;

            List<int> orderTypes = new List<int>();

            switch (dbDecViewMan.DataViewEnum)
            {
                case TzDataViewEnum.BankTransferPayments:
                    if (!TZ_CI.Access(TzAccessArea.PAYMENTORDER, TzAccessMethod.READ)) return TzCommandError.NotAuthorized;
                    break;
                case TzDataViewEnum.OtherPayments:
                    if (!TZ_CI.Access(TzAccessArea.BOOKINGORDER, TzAccessMethod.READ)) return TzCommandError.NotAuthorized;
                    break;

            }

            foreach (TzPaymentOrderType orderType in Enum.GetValues(typeof(TzPaymentOrderType)))
            {
                TzPersonRoleAttribute attr = TzAttributProvider.GetAttribute<TzPersonRoleAttribute>(orderType);
                if (attr != null)
                {
                    if (dbDecViewMan.DataViewEnum == TzDataViewEnum.OtherPayments
                        && attr.PersonRole == TzPersonRole.Debitor)
                    {
                        orderTypes.Add((int)orderType);
                    }

                    if (dbDecViewMan.DataViewEnum == TzDataViewEnum.BankTransferPayments
                        && attr.PersonRole == TzPersonRole.Creditor)
                    {
                        orderTypes.Add((int)orderType);
                    }
                }
            }

            TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.PAYMENTORDER);
            dbm.SetParam(TzFieldParam.FISCALYEARID, TZ_CI.FiscalYearID);
            dbm.Criteria.Add(TzPaymentOrderFilter.FiscalYearID, TzSQLOperator.EqualTo, TZ_CI.FiscalYearID, true);
            dbm.Criteria.Add(TzPaymentOrderFilter.OrderTyp, TzSQLOperator.InList, orderTypes, true);

            DataTable dtUserConfigData = null;
            dbDecViewMan.FillDBManager(dbm, true);

            commandError = dbDecViewMan.FillDBTable(dbm, ref dtUserConfigData);

            if (commandError != TzCommandError.OK) return commandError;
            TZ_CI.AddOutTable(dtUserConfigData);

            return TzCommandError.OK;

        }

        internal static TzCommandError GetPaymentOrder(TzNetClient TZ_CI)
        {
            TzCommandError commandError;

            if ((commandError = CheckOnInputValues(TZ_CI.ds_in, "PaymentOrder", 1, "orderType", "System.Int32", "showAll", "System.Boolean")) != TzCommandError.OK)
            {
                return commandError;
            }

            TzDBManager db_man = new TzDBManager(TZ_CI, false);

            var showAll = (bool)TZ_CI.ds_in.Tables["PaymentOrder"].Rows[0]["showAll"];
            var orderType = (TzPaymentOrderType)TZ_CI.ds_in.Tables["PaymentOrder"].Rows[0]["orderType"];
            var transactionIDs = new ArrayList();

            if ((commandError = CheckOnOptionalInputValues(TZ_CI.ds_in, "PaymentOrder", 1, "paymentOrderID", "System.Guid")) == TzCommandError.OK)
            {
                Guid paymentOrderID = (Guid)TZ_CI.ds_in.Tables["PaymentOrder"].Rows[0]["paymentOrderID"];

                TzDataTable dtPaymentOrders = null;
                db_man.Table = TzTable.PAYMENTORDER;
                db_man.SelFlt = db_man.SelFlt.All;
                db_man.Criteria.Add(TzPaymentOrderFilter.PaymentOrderID, TzSQLOperator.EqualTo, paymentOrderID, true);
                if ((commandError = db_man.dbSelect(out dtPaymentOrders)) != TzCommandError.OK) return commandError;
                TZ_CI.AddOutTable(dtPaymentOrders);

                TzDataTable dtPaymentOrderDetails = null;
                db_man.Table = TzTable.PAYMENTORDERDETAIL;
                db_man.SelFlt = db_man.SelFlt.All;
                db_man.Criteria.Add(TzPaymentOrderDetailFilter.PaymentOrderID, TzSQLOperator.EqualTo, paymentOrderID, true);
                if ((commandError = db_man.dbSelect(out dtPaymentOrderDetails)) != TzCommandError.OK) return commandError;
                TZ_CI.AddOutTable(dtPaymentOrderDetails);
                transactionIDs = SQLTransaction.TableColumnToArray(dtPaymentOrderDetails.Export(), TzPaymentOrderDetailFilter.PaymentID);

                TzDataTable dtPaymentOrderTransactions = null;
                db_man.Table = TzTable.PAYMENTORDERTRANSACTION;
                db_man.SelFlt = db_man.SelFlt.All;
                db_man.Criteria.Add(TzPaymentOrderTransactionFrnFilter.PaymentOrderID, TzSQLOperator.EqualTo, paymentOrderID, true);
                if ((commandError = db_man.dbSelect(out dtPaymentOrderTransactions)) != TzCommandError.OK) return commandError;
                TZ_CI.AddOutTable(dtPaymentOrderTransactions);

                TzDataTable dtPaymentOrderInvoices = null;
                db_man.Table = TzTable.PAYMENTORDERINVOICE;
                db_man.SelFlt = db_man.SelFlt.All;
                db_man.Criteria.Add(TzPaymentOrderInvoiceFrnFilter.PaymentOrderID, TzSQLOperator.EqualTo, paymentOrderID, true);
                if ((commandError = db_man.dbSelect(out dtPaymentOrderInvoices)) != TzCommandError.OK) return commandError;
                TZ_CI.AddOutTable(dtPaymentOrderInvoices);
            }

            TzDataTable dtBankAccounts = null;
            db_man.Table = TzTable.BANKACCOUNT;
            db_man.SelFlt = db_man.SelFlt.All;
            db_man.FrnFlt = db_man.FrnFlt.Empty | TzBankAccountFrnFilter.BankName;
            db_man.Criteria.Add(TzBankAccountFilter.ClientID, TzSQLOperator.EqualTo, TZ_CI.ClientID, true);
            if ((commandError = db_man.dbSelect(out dtBankAccounts)) != TzCommandError.OK) return commandError;
            TZ_CI.AddOutTable(dtBankAccounts);

            DataTable dtPayments = null;
            if ((commandError = GetPaymentOrderPayments(TZ_CI, db_man, orderType, showAll, transactionIDs, out dtPayments)) != TzCommandError.OK)
            {
                return commandError;
            }
            TZ_CI.AddOutTable(dtPayments);

            return commandError;
        }

        internal static TzCommandError GetPaymentOrderPayments(TzNetClient TZ_CI)
        {
            TzCommandError commandError;

            if ((commandError = CheckOnInputValues(TZ_CI.ds_in, "PaymentOrder", 1, "orderType", "System.Int32", "showAll", "System.Boolean")) != TzCommandError.OK)
            {
                return commandError;
            }

            TzDBManager db_man = new TzDBManager(TZ_CI, false);

            var showAll = (bool)TZ_CI.ds_in.Tables["PaymentOrder"].Rows[0]["showAll"];
            var orderType = (TzPaymentOrderType)TZ_CI.ds_in.Tables["PaymentOrder"].Rows[0]["orderType"];

            DataTable dtPayments = null;
            if ((commandError = GetPaymentOrderPayments(TZ_CI, db_man, orderType, showAll, new ArrayList(), out dtPayments)) != TzCommandError.OK)
            {
                return commandError;
            }
            TZ_CI.AddOutTable(dtPayments);

            return commandError;
        }

        private static TzCommandError GetPaymentOrderPayments(TzNetClient TZ_CI,
            TzDBManager dbm, TzPaymentOrderType orderType, bool showAll, ArrayList paymentIDs, out DataTable dtPayments)
        {
            TzCommandError commandError = TzCommandError.OK;
            TzPersonRole personRole = TzPersonRole.Undefined;

            dtPayments = null;

            TzFilter fltFrn = new TzFilter(typeof(TzPaymentFrnFilter)).Empty
                | TzPaymentFrnFilter.CreditorName
                | TzPaymentFrnFilter.CreditorIBAN
                | TzPaymentFrnFilter.PaymentDate
                | TzPaymentFrnFilter.BookingDate
                | TzPaymentFrnFilter.DocumentNumber
                | TzPaymentFrnFilter.DebitorName
                | TzPaymentFrnFilter.DebitorIBAN
                | TzPaymentFrnFilter.Purpose
                | TzPaymentFrnFilter.Amount
                | TzPaymentFrnFilter.CreditorPostingNerKey
                | TzPaymentFrnFilter.DebitorPostingNerKey
                | TzPaymentFrnFilter.Currency
                | TzPaymentFrnFilter.ValueDate;

            dbm.Table = TzTable.PAYMENT;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = fltFrn;

            dbm.Criteria.BeginGroup();

            switch (orderType)
            {
                case TzPaymentOrderType.Payment:
                case TzPaymentOrderType.BankTransfer:
                    personRole = TzPersonRole.Creditor;
                    if (!TZ_CI.Access(TzAccessArea.PAYMENTORDER, TzAccessMethod.READ)) return TzCommandError.NotAuthorized;
                    dbm.Criteria.Add(TzPaymentFrnFilter.CreditorWithIBAN, TzSQLOperator.EqualTo, 1, true);
                    break;

                case TzPaymentOrderType.PaymentFCY:
                    personRole = TzPersonRole.Creditor;
                    if (!TZ_CI.Access(TzAccessArea.PAYMENTORDER, TzAccessMethod.READ)) return TzCommandError.NotAuthorized;
                    dbm.Criteria.Add(TzPaymentFrnFilter.CreditorWithIBAN, TzSQLOperator.EqualTo, 2, true);
                    break;

                case TzPaymentOrderType.Collection:
                    personRole = TzPersonRole.Debitor;
                    if (!TZ_CI.Access(TzAccessArea.BOOKINGORDER, TzAccessMethod.READ)) return TzCommandError.NotAuthorized;
                    dbm.Criteria.Add(TzPaymentFrnFilter.CreditorWithIBAN, TzSQLOperator.EqualTo, 2, true);
                    break;

                case TzPaymentOrderType.InformationService:
                    if (!TzLicenseManager.GetInstance(TZ_CI.Login).IsLicensed(TzLicenseItemType.BankInterface))
                    {
                        return TzCommandError.NotLicensed;
                    }

                    personRole = TzPersonRole.Debitor;
                    if (!TZ_CI.Access(TzAccessArea.BOOKINGORDER, TzAccessMethod.READ)) return TzCommandError.NotAuthorized;
                    dbm.Criteria.Add(TzPaymentFrnFilter.CreditorWithIBAN, TzSQLOperator.EqualTo, 1, true);
                    break;

                case TzPaymentOrderType.CollectionFCY:
                    personRole = TzPersonRole.Debitor;
                    if (!TZ_CI.Access(TzAccessArea.BOOKINGORDER, TzAccessMethod.READ)) return TzCommandError.NotAuthorized;
                    break;
            }

            dbm.Criteria.Add(TzPaymentFrnFilter.FiscalYearID, TzSQLOperator.EqualTo, TZ_CI.FiscalYearID, true);
            dbm.Criteria.Add(TzPaymentFilter.State, TzSQLOperator.EqualTo, (int)TzPaymentState.Stored, true);
            dbm.Criteria.Add(TzPaymentFilter.PersonRole, TzSQLOperator.EqualTo, (int)personRole, true);
            dbm.Criteria.Add(TzPaymentFrnFilter.PurposeIsEmpty, TzSQLOperator.EqualTo, false, true);
            dbm.Criteria.Add(TzPaymentFrnFilter.IsReversed, TzSQLOperator.EqualTo, false, true);
            dbm.Criteria.Add(TzPaymentFilter.NerKey, TzSQLOperator.Greater, 0, true);
            dbm.Criteria.Add(TzPaymentFilter.SubnerKey, TzSQLOperator.Greater, 0, true);

            if (!showAll)
            {
                dbm.Criteria.Add(TzPaymentFrnFilter.InOuterPaymentOrder, TzSQLOperator.EqualTo, false, true);
            }

            dbm.Criteria.EndGroup();

            commandError = dbm.dbSelect(out dtPayments);

            if (commandError != TzCommandError.OK) return commandError;

            dbm.Table = TzTable.PAYMENT;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = fltFrn;
            dbm.Criteria.Add(TzPaymentFilter.ID, TzSQLOperator.InList, paymentIDs, true);

            DataTable dtPaymentsConnected = null;
            commandError = dbm.dbSelect(out dtPaymentsConnected);

            if (commandError != TzCommandError.OK) return commandError;

            foreach (DataRow row in dtPaymentsConnected.Rows)
            {
                if (dtPayments.Select(String.Format("paymentID = '{0}'", row["paymentID"])).Length == 0)
                {
                    dtPayments.ImportRow(row);
                }
            }

            return commandError;
        }

        internal static TzCommandError SavePaymentOrder(TzNetClient TZ_CI, out Guid paymentOrderID)
        {
            paymentOrderID = Guid.Empty;
            TzCommandError commandError;

            if ((commandError = CheckOnInputValues(TZ_CI.ds_in, "PaymentOrder", 1,
                "paymentOrderID", "System.Guid",
                "text", "System.String", 255,
                "orderSettings", "System.String", -1)) != TzCommandError.OK)
            {
                return commandError;
            }

            if ((commandError = CheckOnInputValues(TZ_CI.ds_in, "Payment", -1,
                "paymentID", "System.Guid")) != TzCommandError.OK)
            {
                return commandError;
            }

            DataTable dtPaymentOrderInput = TZ_CI.ds_in.Tables["PaymentOrder"].Copy();
            DataTable dtPayments = TZ_CI.ds_in.Tables["Payment"];

            paymentOrderID = (Guid)dtPaymentOrderInput.Rows[0]["paymentOrderID"];
            string paymentOrderText = (string)dtPaymentOrderInput.Rows[0]["text"];
            string orderSettingsString = (string)dtPaymentOrderInput.Rows[0]["orderSettings"];

            IPaymentOrderSettings orderSettings = PaymentOrderSettingsManager.SettingsFromString(orderSettingsString);
            TzPaymentOrderType orderType = orderSettings.OrderType;

            TzDBManager dbm = new TzDBManager(TZ_CI, false);

            TzDataTable dtPaymentOrderDetail = new TzDataTable(TzTable.PAYMENTORDERDETAIL);
            TzDataTable dtPaymentOrderTransaction = new TzDataTable(TzTable.PAYMENTORDERTRANSACTION);
            TzDataTable dtPaymentOrderInvoice = new TzDataTable(TzTable.PAYMENTORDERINVOICE);
            TzDataTable dtPaymentOrder = new TzDataTable(TzTable.PAYMENTORDER);
            TzDataRow rowOrder;

            if (paymentOrderID == Guid.Empty)
            {
                TzDataTable dtResult = null;
                DateTime dateCreated = DateTime.Now;
                dbm.Table = TzTable.PAYMENTORDER;
                dbm.SelFlt = dbm.SelFlt.Empty | TzPaymentOrderFilter.OrderNr;
                dbm.Criteria.Add(TzPaymentOrderFrnFilter.ClientID, TzSQLOperator.EqualTo, TZ_CI.ClientID, true);
                dbm.Order.Add(TzPaymentOrderFilter.OrderNr);

                commandError = dbm.dbSelect(out dtResult);

                if (commandError != TzCommandError.OK) return commandError;

                TzNumberArray orderNrList = new TzNumberArray(1);
                foreach (TzDataRow row in dtResult.Rows)
                {
                    orderNrList.Add(row[TzPaymentOrderFilter.OrderNr].IntValue);
                }

                var orderNr = dtResult.Rows.Count == 0 ? 1 : orderNrList.LastNum + 1;

                rowOrder = new TzDataRow(TzTable.PAYMENTORDER);
                rowOrder.Guid = Guid.NewGuid();
                rowOrder[TzPaymentOrderFilter.DateCreated].Value = dateCreated;
                rowOrder[TzPaymentOrderFilter.OrderTyp].Value = (int)orderType;
                rowOrder[TzPaymentOrderFilter.OrderNr].Value = orderNr;
                rowOrder[TzPaymentOrderFilter.State].Value = -1;
                dtPaymentOrder.Rows.Add(rowOrder);

            }
            else
            {
                dbm.Table = TzTable.PAYMENTORDER;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(TzPaymentOrderFrnFilter.ClientID, TzSQLOperator.EqualTo, TZ_CI.ClientID, true);
                dbm.Criteria.Add(TzPaymentOrderFilter.PaymentOrderID, TzSQLOperator.EqualTo, paymentOrderID, true);

                commandError = dbm.dbSelect(out dtPaymentOrder);

                if (commandError != TzCommandError.OK) return commandError;
                if (dtPaymentOrder.Rows.Count == 0) return TzCommandError.NODATA;
                rowOrder = dtPaymentOrder.Rows[0];
            }

            rowOrder[TzPaymentOrderFilter.Text].Value = paymentOrderText;
            rowOrder[TzPaymentOrderFilter.OrderSettings].Value = orderSettingsString;
            rowOrder[TzPaymentOrderFilter.FiscalYearID].Value = TZ_CI.FiscalYearID;


            int detailPos = 1;
            int transactionPos = orderType != TzPaymentOrderType.Collection ? 1 : 0;

            Dictionary<DateTime, int> detailPosDateDict = new Dictionary<DateTime, int>();
            foreach (DataRow paymentRow in dtPayments.Rows)
            {
                TzDataTable dtPaymentShort = null;
                dbm.Table = TzTable.PAYMENT;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.FrnFlt = dbm.FrnFlt.Empty
                    | TzPaymentFrnFilter.BookingDate
                    | TzPaymentFrnFilter.DocumentNumber
                    | TzPaymentFrnFilter.DebitorIBAN
                    | TzPaymentFrnFilter.DebitorName
                    | TzPaymentFrnFilter.Purpose;
                dbm.Criteria.Add(TzPaymentFilter.ID, TzSQLOperator.EqualTo, (Guid)paymentRow["paymentID"], true);

                if ((commandError = dbm.dbSelect(out dtPaymentShort)) != TzCommandError.OK) return commandError;
                if (dtPaymentShort == null || dtPaymentShort.Rows.Count == 0) return TzCommandError.NODATA;
                TzDataRow payment = dtPaymentShort.Rows[0];

                DataTable dtPosting = null;
                dbm.Table = TzTable.POSTING;
                dbm.SelFlt = dbm.SelFlt.Empty
                    | TzPostingFilter.NerKey
                    | TzPostingFilter.SubnerKey
                    | TzPostingFilter.PostDate
                    | TzPostingFilter.CurSum
                    | TzPostingFilter.PostTyp
                    | TzPostingFilter.SubnerTyp
                    | TzPostingFilter.DbCr
                    | TzPostingFilter.Debitor
                    | TzPostingFilter.DocRef;
                dbm.FrnFlt = dbm.FrnFlt.Empty
                    | TzPostingFrnFilter.CreditorIBAN
                    | TzPostingFrnFilter.CreditorName
                    | TzPostingFrnFilter.DebitorIBAN
                    | TzPostingFrnFilter.DebitorName
                    | TzPostingFrnFilter.CreditorBICZKBSwift
                    | TzPostingFrnFilter.DebitorBICZKBSwift
                    | TzPostingFrnFilter.FiscalYearName;
                dbm.Criteria.Add(TzPostingFilter.DocRef, TzSQLOperator.EqualTo, payment.Guid, true);

                if ((commandError = dbm.dbSelect(out dtPosting)) != TzCommandError.OK) return commandError;

                Dictionary<Guid, Guid> transactionDict = null;

                bool combineFremdwahrung = (orderSettings as IPain001Settings)?.CombineFremdwahrung ?? false;
                bool combineIBAN = (orderSettings as IPain001Settings)?.CombineIBAN ?? false;

                commandError = PreparePostings(TZ_CI, dtPosting, (TzPersonRole)payment[TzPaymentFilter.PersonRole].IntValue, combineFremdwahrung, combineIBAN, ref transactionDict);

                if (commandError != TzCommandError.OK) return commandError;
                if (dtPosting.Rows.Count == 0) return TzCommandError.InvalidPostingType;

                TzDataRow rowDetail = new TzDataRow(TzTable.PAYMENTORDERDETAIL);
                rowDetail.Guid = Guid.NewGuid();
                rowDetail[TzPaymentOrderDetailFilter.PaymentOrderID].Value = rowOrder.Guid;
                rowDetail[TzPaymentOrderDetailFilter.PaymentID].Value = (Guid)paymentRow["paymentID"];

                DateTime bookingDate = payment[TzPaymentFrnFilter.BookingDate].DateValue;
                if (orderType != TzPaymentOrderType.BankTransfer && orderType != TzPaymentOrderType.CollectionFCY)
                {
                    if (detailPosDateDict.ContainsKey(bookingDate))
                    {
                        detailPos = detailPosDateDict[bookingDate];
                        detailPosDateDict[bookingDate] = ++detailPos;
                    }
                    else
                    {
                        dbm.Table = TzTable.PAYMENTORDERDETAIL;
                        dbm.SelFlt = dbm.SelFlt.Empty | TzPaymentOrderDetailFilter.Pos;
                        dbm.Criteria.Add(TzPaymentOrderDetailFrnFilter.OrderTyp, TzSQLOperator.EqualTo, (int)orderType, true);
                        dbm.Criteria.Add(TzPaymentOrderDetailFrnFilter.ClientID, TzSQLOperator.EqualTo, TZ_CI.ClientID, true);
                        dbm.Criteria.Add(TzPaymentOrderDetailFrnFilter.DateBooking, TzSQLOperator.EqualTo, bookingDate, true);
                        dbm.Order.Add(TzPaymentOrderDetailFilter.Pos, SortOrder.Descending);
                        TzDataTable dtResultDetail;
                        if ((commandError = dbm.dbSelect(out dtResultDetail)) != TzCommandError.OK) return commandError;
                        detailPos = dtResultDetail.Rows.Count > 0 ? dtResultDetail.Rows[0][TzPaymentOrderDetailFilter.Pos].IntValue + 1 : 1;
                        detailPosDateDict.Add(bookingDate, detailPos);
                    }
                }

                rowDetail[TzPaymentOrderDetailFilter.Pos].Value = detailPos++;
                dtPaymentOrderDetail.Rows.Add(rowDetail);

                Dictionary<Guid, TzDataRow> transactionNewDict = new Dictionary<Guid, TzDataRow>();

                foreach (Guid postingID in transactionDict.Keys)
                {
                    TzDataRow rowTransaction;

                    if (transactionNewDict.ContainsKey(transactionDict[postingID]))
                    {
                        rowTransaction = transactionNewDict[transactionDict[postingID]];
                    }
                    else
                    {
                        rowTransaction = new TzDataRow(TzTable.PAYMENTORDERTRANSACTION);
                        rowTransaction[TzPaymentOrderTransactionFilter.OrderDetailID].Value = rowDetail.Guid;
                        rowTransaction[TzPaymentOrderTransactionFilter.Pos].Value = transactionPos++;
                        rowTransaction.Guid = transactionDict[postingID];

                        transactionNewDict.Add(rowTransaction.Guid, rowTransaction);
                        dtPaymentOrderTransaction.Rows.Add(rowTransaction);
                    }

                    TzDataRow rowInvoice = new TzDataRow(TzTable.PAYMENTORDERINVOICE);
                    rowInvoice[TzPaymentOrderInvoiceFilter.PostingID].Value = postingID;
                    rowInvoice[TzPaymentOrderInvoiceFilter.TransactionID].Value = rowTransaction.Guid;

                    dtPaymentOrderInvoice.Rows.Add(rowInvoice);
                }
            }

            DataSet dsPaymentOrder = new DataSet();
            dtPaymentOrder.ExportToDataSet(dsPaymentOrder);
            dtPaymentOrderDetail.ExportToDataSet(dsPaymentOrder);
            dtPaymentOrderTransaction.ExportToDataSet(dsPaymentOrder);
            dtPaymentOrderInvoice.ExportToDataSet(dsPaymentOrder);

            TzDataManager man = new TzDataManager(TZ_CI, true);
            if ((commandError = man.Import(TzImportKind.Store, TzFilter.EmptyFilter | TzTable.PAYMENTORDER, dsPaymentOrder, false)) != TzCommandError.OK)
            {
                return commandError;
            }

            TzPaymentOrderManager manager = man.GetManager(TzTable.PAYMENTORDER) as TzPaymentOrderManager;
            paymentOrderID = manager.lastpaymentOrderID;

            return TzCommandError.OK;
        }

        internal static TzCommandError GeneratePaymentOrder(TzNetClient TZ_CI, Guid paymentOrderID, out string orderString)
        {
            TzCommandError commandError;
            orderString = String.Empty;

            if ((commandError = GeneratePaymentOrderString(TZ_CI, paymentOrderID, out orderString))
                != TzCommandError.OK)
            {
                return commandError;
            }

            TzDBManager dbm = new TzDBManager(TZ_CI, false)
            {
                Table = TzTable.PAYMENTORDER
            };

            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzPaymentOrderFrnFilter.ClientID, TzSQLOperator.EqualTo, TZ_CI.ClientID, true);
            dbm.Criteria.Add(TzPaymentOrderFilter.PaymentOrderID, TzSQLOperator.EqualTo, paymentOrderID, true);

            DataTable dtResult;

            commandError = dbm.dbSelect(out dtResult);

            if (commandError != TzCommandError.OK) return commandError;

            TzDataRow drResult = new TzDataRow(dtResult.Rows[0]);

            TzPaymentOrderType orderType = (TzPaymentOrderType)drResult[TzPaymentOrderFilter.OrderTyp].IntValue;

            TzPersonRole personRole = TzAttributProvider.GetAttribute<TzPersonRoleAttribute>(orderType).PersonRole;

            if (personRole == TzPersonRole.Creditor)
            {
                if (!TZ_CI.Access(TzAccessArea.PAYMENTORDER, TzAccessMethod.READ)) return TzCommandError.NotAuthorized;
            }
            else if (personRole == TzPersonRole.Debitor)
            {
                if (!TZ_CI.Access(TzAccessArea.BOOKINGORDER, TzAccessMethod.READ)) return TzCommandError.NotAuthorized;
            }
            else
            {
                return TzCommandError.Error;
            }

            dtResult.Columns.Add("orderString", typeof(string));
            dtResult.Rows[0]["orderString"] = orderString;

            TZ_CI.ds_out.Tables.Add(dtResult);

            return commandError;
        }
    }
}
