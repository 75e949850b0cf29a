using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using IxtaVik;
using IxtaVik.PaymentOrder;

namespace JalraRex
{
    // Aus DataBase/Code/OnPayment.cs verschoben: den Zahlungsauftrag aus den Zahlungsläufen speichern und seine Datei
    // erzeugen (SaveAndGeneratePaymentOrder, CMD_PAYMENT_ORDER_SAVE); die übrigen Teile dort sind die eines anderen Schemas
    internal partial class OnPayment : SQLTransaction
    {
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
                // Bank und Zweck der Zahlung (DebitorIBAN, DebitorName, Purpose) stehen in diesem Schema nicht bei der Zahlung:
                // der Auftrag liest sie aus Rechnung und Zahlungsweg (GeneratePaymentOrderString)
                dbm.FrnFlt = dbm.FrnFlt.Empty
                    | TzPaymentFrnFilter.BookingDate
                    | TzPaymentFrnFilter.DocumentNumber;
                dbm.Criteria.Add(TzPaymentFilter.ID, TzSQLOperator.EqualTo, (Guid)paymentRow["paymentID"], true);

                if ((commandError = dbm.dbSelect(out dtPaymentShort)) != TzCommandError.OK) return commandError;
                if (dtPaymentShort == null || dtPaymentShort.Rows.Count == 0) return TzCommandError.NODATA;
                TzDataRow payment = dtPaymentShort.Rows[0];

                // die Buchungen des Zahlungslaufs auf die Rechnungen, mit Partei, Zahlungsweg und Währung, wie PreparePostings
                // sie gruppiert (das Schema eines anderen Produkts las sie über NerKey/SubnerKey/DocRef)
                DataTable dtPosting = null;
                dbm.Table = TzTable.POSTING;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.FrnFlt = dbm.FrnFlt.Empty
                    | TzPostingFrnFilter.partyFID
                    | TzPostingFrnFilter.payMethodFID
                    | TzPostingFrnFilter.payTypeFID
                    | TzPostingFrnFilter.currencyUnit
                    | TzPostingFrnFilter.currencyCode;
                dbm.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.EqualTo, payment.Guid, true);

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
                // Lastschriften in Fremdwährung (CollectionFCY) haben in diesem Schema keine eigene Auftragsart
                if (orderType != TzPaymentOrderType.BankTransfer)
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
