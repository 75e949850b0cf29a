using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Belege löschen (CMD_TRANSACTION_DELETE, 024 TzClientManager.DeleteTransactions): aus OnATAdd.cs hierher
    /// verschoben und an das Schema der Installation angepasst. Eine Rechnung und eine Zahlung haben hier die ID
    /// ihres Belegs (Invoice.invoiceID, Payment.paymentID); gesperrte Belege und Zahlungslauf-Dateien
    /// (IsLocked, PaymentRunFileAccess) gibt es in diesem Schema nicht.
    /// </summary>
    partial class OnAT
    {
        internal static TzCommandError bllDeleteTransaction(TzNetClient TZ_CI)
        {
            TzCommandError sqlExc = TzCommandError.Failed;
            DataSet dsIn = TZ_CI.ds_in;

            sqlExc = SQLTransaction.CheckInputValues(dsIn, "Transaction", -1, new TzParameter[] { new TzParameter("transactionID", typeof(Guid)) });
            if (sqlExc != TzCommandError.Success)
                return sqlExc;

            DataTable dt_Settings = dsIn.Tables["Settings"];
            bool isMoneyMode = false;
            if (SQLTransaction.CheckOnOptionalInputValues(TZ_CI.ds_in, "Settings", 1, new object[] { "isMoneyMode", "System.Boolean" }) == TzCommandError.Success)
                isMoneyMode = Convert.ToBoolean(dt_Settings.Rows[0]["isMoneyMode"]);

            // Geldbelege: Recht auf das Kassenbuch, die übrigen: Recht auf Buchungen
            if (isMoneyMode)
            {
                if (!TZ_CI.Access(TzAccessArea.Moneytransactions_Edit, TzAccessMethod.Delete))
                    return TzCommandError.NotAuthorized;
            }
            else if (!TZ_CI.Access(TzAccessArea.TRANSACTION, TzAccessMethod.Delete))
            {
                return TzCommandError.NotAuthorized;
            }

            TzDBManager dbm = new TzDBManager(TZ_CI);
            DataTable dt_Transaction = dsIn.Tables["Transaction"];
            DataTable dt_InSettings = TZ_CI.ds_in.Tables["Settings"];
            bool delBackPosting = dt_InSettings != null && dt_InSettings.Columns.Contains("delBackPosting") && dt_InSettings.Rows.Count > 0 && dt_InSettings.Rows[0]["delBackPosting"] is bool b && b;
            List<Guid> transactionIDs = new List<Guid>(dt_Transaction.Rows.Count);

            foreach (DataRow dr in dt_Transaction.Rows)
            {
                Guid transactionID = (Guid)dr["transactionID"];
                if (transactionID != Guid.Empty && !transactionIDs.Contains(transactionID))
                    transactionIDs.Add(transactionID);
            }

            if (transactionIDs.Count == 0)
                return TzCommandError.Success;

            // Rückbuchungen (Belege, die aus diesen entstanden sind) gehen nur mit, wenn der Client es verlangt
            DataTable dt_Links = null;
            dbm.Table = TzTable.TransactionLink;
            dbm.SelFlt = dbm.SelFlt.Empty | TzTransactionLinkFilter.LinkedTransactionFID;
            dbm.Criteria.Add(TzTransactionLinkFilter.originTransactionFID, TzSQLOperator.In, transactionIDs);
            sqlExc = dbm.dbSelect(out dt_Links);
            if (sqlExc != TzCommandError.Success)
                return sqlExc;

            foreach (DataRow drLink in dt_Links.Rows)
            {
                Guid linkedID = (Guid)drLink["linkedTransactionFID"];
                if (!delBackPosting)
                    return TzCommandError.LinkedTransactionExists;

                if (linkedID != Guid.Empty && !transactionIDs.Contains(linkedID))
                    transactionIDs.Insert(0, linkedID);
            }

            dbm.Table = TzTable.Transaction;
            dbm.SelFlt = dbm.SelFlt.Empty | TzTransactionFilter.TransactionType |
                                            TzTransactionFilter.TransactionID |
                                            TzTransactionFilter.TransactionDate;
            dbm.Criteria.Add(TzTransactionFilter.TransactionID, TzSQLOperator.In, transactionIDs);
            dbm.Criteria.Add(TzTransactionFrnFilter.clientFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);

            TzDataTable dt_tTransaction = null;
            sqlExc = dbm.dbSelect(out dt_tTransaction);
            if (sqlExc != TzCommandError.Success)
                return sqlExc;

            if (dt_tTransaction.Rows.Count == 0)
                return TzCommandError.TransactionNotFound;

            foreach (TzDataRow dr_tTransaction in dt_tTransaction.Rows)
            {
                Guid transactionID = dr_tTransaction.Guid;
                TzTransactionType tranType = (TzTransactionType)dr_tTransaction[TzTransactionFilter.TransactionType].IntValue;

                switch (tranType)
                {
                    case TzTransactionType.Invoice:
                        // der Beleg einer Rechnung geht mit der Rechnung
                        int invoiceCount = 0;
                        dbm.Table = TzTable.Invoice;
                        dbm.SelFlt = dbm.SelFlt.All;
                        dbm.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.EqualTo, transactionID);
                        sqlExc = dbm.dbCount(out invoiceCount);
                        if (sqlExc != TzCommandError.Success)
                            return sqlExc;

                        if (invoiceCount > 0)
                            sqlExc = TzCommandError.ZVW_InvoiceExists;
                        break;

                    case TzTransactionType.Payment:
                        TzDataTable dt_Payment = null;
                        dbm.Table = TzTable.Payment;
                        dbm.SelFlt = dbm.SelFlt.Empty | TzPaymentFilter.paymentTransactionTypeFID | TzPaymentFilter.amount;
                        dbm.Criteria.Add(TzPaymentFilter.paymentID, TzSQLOperator.EqualTo, transactionID);
                        sqlExc = dbm.dbSelect(out dt_Payment);
                        if (sqlExc != TzCommandError.Success)
                            return sqlExc;

                        if (dt_Payment.Rows.Count > 0)
                        {
                            // eingelesene (ESR) Zahlungen und Zahlungen eines Zahlungslaufs bleiben
                            TzPaymentTransactionType paymentType = (TzPaymentTransactionType)dt_Payment.Rows[0][TzPaymentFilter.paymentTransactionTypeFID].IntValue;
                            if (paymentType == TzPaymentTransactionType.ESR)
                                return TzCommandError.ZVW_ImportedPaymentNotDeletable;

                            if (paymentType == TzPaymentTransactionType.PaymentRun)
                                return TzCommandError.ZVW_PaymentRunTransactionNotDeletable;
                        }

                        // OnPayment.DeletePaymentByID(TZ_CI, transactionID, false) löscht nur physisch: beim Markieren
                        // als gelöscht bleibt die Zahlung stehen
                        break;
                }

                if (sqlExc != TzCommandError.Success)
                    return sqlExc;

                sqlExc = DeleteTransactionByID(TZ_CI, TZ_CI.ClientID, transactionID, false);
                if (sqlExc != TzCommandError.Success)
                    return sqlExc;
            }

            // (den Saldo-Cache der Mandanten, QueueClearClientCache, führt der Server noch nicht)
            TZ_CI.ds_out.Tables.Add(dt_Transaction.Copy());
            return sqlExc;
        }
    }
}
