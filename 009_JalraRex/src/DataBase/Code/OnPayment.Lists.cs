using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Listen der Datenansichten von Zahlungen und Zahlungsaufträgen: die Aufträge des Geschäftsjahrs
    /// (CMD_PAYMENTORDER_GET_LIST, 015 TzPaymentOrderDVManager der Seiten "Zahlungsaufträge" der Debitoren/Kreditoren)
    /// und die manuellen Zahlungen (CMD_PAYMENTS_GET, 015 TzManualPaymentDVManager). Der Client sendet die Ansicht
    /// (Tabelle "DataView" mit dataViewEnumFID und ihren Kriterien); die Ansicht setzt Felder, Sortierung und Kriterien,
    /// wie bei den Rechnungen (OnInvoice.bllGetInvoices).
    /// </summary>
    internal partial class OnPayment
    {
        internal static TzCommandError bllGetPaymentOrders(TzNetClient TZ_CI)
        {
            TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.PaymentOrder);
            dbm.Criteria.Add(TzPaymentOrderFilter.fiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
            return GetDataViewTable(TZ_CI, dbm);
        }

        /// <summary>
        /// Ein Zahlungsauftrag für sein Fenster (CMD_PAYMENTORDER_GET, 015 FormPaymentOrder.GetPaymentOrder): der Auftrag
        /// (paymentOrderID; ohne sie ein neuer) mit seinen Positionen, die Bankkonten des Mandanten und die Zahlungsläufe
        /// ("Payment") der Rolle der Auftragsart im Geschäftsjahr, die in keinem anderen Auftrag stehen (showAll: alle).
        /// </summary>
        internal static TzCommandError bllGetPaymentOrder(TzNetClient TZ_CI)
        {
            TzCommandError error = CheckOnInputValues(TZ_CI.ds_in, "PaymentOrder", 1, "orderType", "System.Int32", "showAll", "System.Boolean");
            if (error != TzCommandError.OK)
                return error;

            DataRow input = TZ_CI.ds_in.Tables["PaymentOrder"].Rows[0];
            TzPaymentOrderType orderType = (TzPaymentOrderType)(int)input["orderType"];
            bool showAll = (bool)input["showAll"];
            Guid orderID = input.Table.Columns.Contains("paymentOrderID") && !input.IsNull("paymentOrderID") ? (Guid)input["paymentOrderID"] : Guid.Empty;

            TzPersonRoleAttribute attr = TzAttributProvider.GetAttribute<TzPersonRoleAttribute>(orderType);
            if (attr == null)
                return TzCommandError.UnsupportedPersonRoleType;
            TzPersonRole personRole = attr.PersonRole;
            if (personRole == TzPersonRole.Debitor)
            {
                if (!TZ_CI.Access(TzAccessArea.InwardPayment, TzAccessMethod.SELECT))
                    return TzCommandError.UserHasNoAccessToTask;
            }
            else if (personRole == TzPersonRole.Creditor)
            {
                if (!TZ_CI.Access(TzAccessArea.Payment, TzAccessMethod.SELECT))
                    return TzCommandError.UserHasNoAccessToTask;
            }
            else
                return TzCommandError.UnsupportedPersonRoleType;

            TzDBManager TZ_DB = new TzDBManager(TZ_CI, false);
            if (orderID != Guid.Empty)
            {
                TZ_DB.Table = TzTable.PaymentOrder;
                TZ_DB.SelFlt = TZ_DB.SelFlt.All;
                TZ_DB.Criteria.Add(TzPaymentOrderFrnFilter.PersonFID, TzSQLOperator.IsEqual, TZ_CI.ClientID, true);
                TZ_DB.Criteria.Add(TzPaymentOrderFilter.Durable, TzSQLOperator.IsEqual, orderID, true);
                TzDataTable orders;
                if ((error = TZ_DB.dbSelect(out orders)) != TzCommandError.OK)
                    return error;
                if (orders.Rows.Count == 0)
                    return TzCommandError.PaymentOrderNotFound;
                TZ_CI.AddOutTable(orders);
            }

            // Positionen aller Aufträge des Geschäftsjahrs: die des Auftrags gehen mit, die Läufe der anderen fallen weg
            TZ_DB.Table = TzTable.PaymentOrderDetail;
            TZ_DB.SelFlt = TZ_DB.SelFlt.All;
            TZ_DB.Criteria.Add(TzPaymentOrderDetailFrnFilter.fiscalYearFID, TzSQLOperator.IsEqual, TZ_CI.FiscalYearID, true);
            DataTable details;
            if ((error = TZ_DB.dbSelect(out details)) != TzCommandError.OK)
                return error;
            var inOtherOrder = new HashSet<Guid>();
            for (int i = details.Rows.Count - 1; i >= 0; i--)
            {
                DataRow detail = details.Rows[i];
                if (orderID != Guid.Empty && (Guid)detail["paymentOrderFID"] == orderID)
                    continue;
                inOtherOrder.Add((Guid)detail["paymentRunFID"]);
                details.Rows.RemoveAt(i);
            }
            TZ_CI.AddOutTable(details);

            TZ_DB.Table = TzTable.BankAccount;
            TZ_DB.SelFlt = TZ_DB.SelFlt.All;
            TZ_DB.Criteria.Add(TzBankAccountFilter.clientFID, TzSQLOperator.IsEqual, TZ_CI.ClientID, true);
            DataTable bankAccounts;
            if ((error = TZ_DB.dbSelect(out bankAccounts)) != TzCommandError.OK)
                return error;
            TZ_CI.AddOutTable(bankAccounts);

            TZ_DB.Table = TzTable.Payment;
            TZ_DB.SelFlt = TZ_DB.SelFlt.All;
            TZ_DB.FrnFlt = TZ_DB.FrnFlt.Empty | TzPaymentFrnFilter.paymentNum | TzPaymentFrnFilter.docDate | TzPaymentFrnFilter.accountCode
                | TzPaymentFrnFilter.currencyCode | TzPaymentFrnFilter.currencyFID | TzPaymentFrnFilter.invoiceCount | TzPaymentFrnFilter.isSent
                | TzPaymentFrnFilter.isInstant | TzPaymentFrnFilter.bankAccountFID | TzPaymentFrnFilter.bankConnectionSettingsFID
                | TzPaymentFrnFilter.latestState | TzPaymentFrnFilter.latestBankMessage;
            TZ_DB.Criteria.Add(TzPaymentFrnFilter.fiscalYearFID, TzSQLOperator.IsEqual, TZ_CI.FiscalYearID, true);
            TZ_DB.Criteria.Add(TzPaymentFrnFilter.isDeleted, TzSQLOperator.IsEqual, false, true);
            TZ_DB.Criteria.Add(TzPaymentFilter.personRoleFID, TzSQLOperator.IsEqual, (int)personRole, true);
            TZ_DB.Criteria.Add(TzPaymentFilter.paymentTransactionTypeFID, TzSQLOperator.IsEqual, (int)TzPaymentTransactionType.PaymentRun, true);
            DataTable payments;
            if ((error = TZ_DB.dbSelect(out payments)) != TzCommandError.OK)
                return error;
            if (!showAll)
            {
                for (int i = payments.Rows.Count - 1; i >= 0; i--)
                {
                    if (inOtherOrder.Contains((Guid)payments.Rows[i]["paymentID"]))
                        payments.Rows.RemoveAt(i);
                }
            }
            TZ_CI.AddOutTable(payments);
            return error;
        }

        internal static TzCommandError bllGetManualPayments(TzNetClient TZ_CI)
        {
            // die Zahlungen zu Rechnungsnummern (Tabelle "Invoice", BizBus InvoicePaymentsQueryMsgHandler) und eines Zeitraums
            // (Tabelle "Payment", 024 TzClientManager.LoadManualPayments): JalraRex/OnInvoice.InvoicePayments.cs, JalraRex/OnPayment.Get.cs
            if (TZ_CI.ds_in.Tables.Contains("Invoice"))
                return OnInvoice.GetInvoicePayments(TZ_CI);
            if (TZ_CI.ds_in.Tables.Contains("Payment"))
                return GetPayments(TZ_CI);
            TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.Payment);
            dbm.Criteria.Add(TzPaymentFrnFilter.fiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
            return GetDataViewTable(TZ_CI, dbm);
        }

        /// <summary>Die Zeilen der gesendeten Ansicht über dbm (mit den Kriterien des Aufrufers) als Tabelle der Antwort.</summary>
        private static TzCommandError GetDataViewTable(TzNetClient TZ_CI, TzDBManager dbm)
        {
            TzDBDataViewManager dvm = null;
            TzCommandError error = TzDBDataViewManager.GetInstance(TZ_CI, ref dvm);
            if (error != TzCommandError.OK)
                return error;

            error = dvm.FillDBManager(dbm, true);
            if (error != TzCommandError.OK)
                return error;

            DataTable table = null;
            error = dvm.FillDBTable(dbm, ref table);
            if (error != TzCommandError.OK)
                return error;

            TZ_CI.AddOutTable(table);
            return error;
        }
    }
}
