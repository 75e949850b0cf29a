using System;
using System.Data;
using IxtaVik;
using IxtaVik.ESR;

namespace JalraRex
{
    /// <summary>
    /// Speichern einer Rechnung (CMD_INVOICE_SAVE) für das Schema der Installation (Invoice, Transaction, Posting).
    /// Geschrieben aus dem Aufrufer (024 TzClientManager.SaveInvoice: sendet die Tabellen "Invoice", "Transaction" und
    /// "Posting", liest "Invoice", "Transaction", "Posting" und den Nummernkreis zurück) nach dem Muster von
    /// Services/ObbenixCore/JalraRex/Invoice.cs (bllSaveInvoice eines anderen Schemas: wiederkehrende Belege, Freigabe,
    /// Partner-Flags des Mandanten) und der Prüfung der Rechnung im Import eines anderen Schemas
    /// (JalraRex/TzTransactionManager.cs, ImportInvoice: Partei, Zahlungsweg, QR-Referenz).
    /// Die Rechnung wird über TzDBManager geschrieben und unterliegt so der Lizenz der Debitoren/Kreditoren; der Beleg
    /// der Rechnung (gleiche ID) und seine Buchungen gehen über OnAT.bllSaveTransaction.
    /// </summary>
    internal partial class OnInvoice : SQLTransaction
    {
        #region INVOICE

        internal static TzCommandError bllSaveInvoice(TzNetClient TZ_CI)
        {
            TzCommandError dbErr = TzDataManager.CheckInputValues(TZ_CI, TzTable.Invoice, 1, TzFilter.EmptyFilter | TzInvoiceFilter.invoiceID |
                TzInvoiceFilter.partyFID | TzInvoiceFilter.payMethodFID | TzInvoiceFilter.personRoleFID | TzInvoiceFilter.invoiceDate);
            if (dbErr != TzCommandError.OK)
                return dbErr;

            DataSet inDS = TZ_CI.ds_in;
            DataTable inTransactions = inDS.Tables["Transaction"];
            DataTable inPostings = inDS.Tables["Posting"];
            // eine Rechnung mit ihrem Beleg (ein Beleg mit Buchungen)
            if (inTransactions == null || inTransactions.Rows.Count != 1 || inPostings == null)
                return TzCommandError.BusinessLogicInvalidInput;

            TzDataRow invoice = new TzDataRow(TzTable.Invoice, inDS.Tables["Invoice"].Rows[0]);
            dbErr = SaveInvoiceRow(TZ_CI, invoice);
            if (dbErr != TzCommandError.OK)
                return dbErr;

            // der Beleg der Rechnung trägt ihre ID, die Buchungen verweisen auf beide
            Guid invoiceID = invoice.Guid;
            inTransactions.Rows[0]["transactionID"] = invoiceID;
            foreach (DataRow posting in inPostings.Rows)
            {
                posting["transactionFID"] = invoiceID;
                posting["invoiceFID"] = invoiceID;
            }
            dbErr = OnAT.bllSaveTransaction(TZ_CI);
            if (dbErr != TzCommandError.OK)
                return dbErr;

            return AddInvoiceOut(TZ_CI, invoiceID);
        }

        /// <summary>
        /// Prüft die Rechnung (Rolle, Recht, Partei des Mandanten, Zahlungsweg der Partei, Referenz zum Konto des
        /// Zahlungswegs) und schreibt sie: neu (Nummer je Rolle fortlaufend) oder über die bestehende gleicher ID.
        /// </summary>
        private static TzCommandError SaveInvoiceRow(TzNetClient TZ_CI, TzDataRow invoice)
        {
            TzPersonRole personRole = (TzPersonRole)invoice[TzInvoiceFilter.personRoleFID].IntValue;
            if (personRole != TzPersonRole.DebtorPerson && personRole != TzPersonRole.CreditorPerson)
                return TzCommandError.INVOICE_WITH_WRONG_PERSON_ROLE;

            TzAccessArea accessArea = personRole == TzPersonRole.DebtorPerson ? TzAccessArea.Invoice : TzAccessArea.ReceivedInvoice;
            if (!TZ_CI.Access(accessArea, TzAccessMethod.Update) && !TZ_CI.Access(accessArea, TzAccessMethod.Insert))
                return TzCommandError.BusinessLogicAccessDenied;

            TzDBManager dbm = new TzDBManager(TZ_CI, false, null);

            // Partei des Mandanten; ohne partyFID über ihre Nummer (BizBus, InvoiceMapper: die Kundennummer)
            int partyFID = invoice[TzInvoiceFilter.partyFID].IntValue;
            dbm.Table = TzTable.Party;
            dbm.SelFlt = dbm.SelFlt.Empty | TzPartyFilter.partyID;
            if (partyFID <= 0 && !invoice[TzInvoiceFrnFilter.partyNum].IsDefValue)
                dbm.Criteria.Add(TzPartyFilter.partyNum, TzSQLOperator.Equal, invoice[TzInvoiceFrnFilter.partyNum].IntValue);
            else
                dbm.Criteria.Add(TzPartyFilter.partyID, TzSQLOperator.Equal, partyFID);
            dbm.Criteria.Add(TzPartyFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
            TzDataTable parties;
            TzCommandError err = dbm.dbSelect(out parties);
            if (err != TzCommandError.OK)
                return err;
            if (parties.Rows.Count == 0)
                return TzCommandError.INVOICE_LINK_PARTY;
            partyFID = parties.Rows[0].ID;
            invoice[TzInvoiceFilter.partyFID].Value = partyFID;

            // Zahlungsweg: der angegebene oder der erste der Partei in dieser Rolle
            int payMethodFID = invoice[TzInvoiceFilter.payMethodFID].IntValue;
            dbm.Table = TzTable.PayMethod;
            dbm.SelFlt = dbm.SelFlt.Empty | TzPayMethodFilter.payMethodID | TzPayMethodFilter.payTypeFID | TzPayMethodFilter.accountNum;
            dbm.Criteria.Add(TzPayMethodFilter.partyFID, TzSQLOperator.Equal, partyFID);
            dbm.Criteria.Add(TzPayMethodFilter.personRole, TzSQLOperator.Equal, (int)personRole);
            if (payMethodFID > 0)
                dbm.Criteria.Add(TzPayMethodFilter.payMethodID, TzSQLOperator.Equal, payMethodFID);
            dbm.Order.Add(TzPayMethodFilter.payMethodID);
            TzDataTable payMethods;
            err = dbm.dbSelect(out payMethods);
            if (err != TzCommandError.OK)
                return err;
            if (payMethods.Rows.Count == 0)
                return TzCommandError.TransactionPaymethodNotFound;
            TzDataRow payMethod = payMethods.Rows[0];
            invoice[TzInvoiceFilter.payMethodFID].Value = payMethod.ID;

            // Referenz der QR-Zahlung: zum Konto des Zahlungswegs (QR-IBAN nur mit QR-Referenz) und zum Betrag
            string reference = ESRNumber.PadPayslip(invoice[TzInvoiceFilter.payslipCode].StringTrimValue);
            invoice[TzInvoiceFilter.payslipCode].Value = reference;
            if (payMethod[TzPayMethodFilter.payTypeFID].IntValue == (int)TzPaymentType.QR)
            {
                err = QrHelper.ValidateQrReference(payMethod[TzPayMethodFilter.accountNum].StringTrimValue, reference,
                    invoice[TzInvoiceFilter.totalAmount].DecimalValue);
                if (err != TzCommandError.OK)
                    return err;
            }

            if (invoice[TzInvoiceFilter.exchangeRate].DecimalValue == 0m)
                invoice[TzInvoiceFilter.exchangeRate].Value = 1m;
            if (invoice[TzInvoiceFilter.totalAmountFC].DecimalValue == 0m)
                invoice[TzInvoiceFilter.totalAmountFC].Value = invoice[TzInvoiceFilter.totalAmount].DecimalValue;
            if (invoice[TzInvoiceFilter.dueDate].IsDefValue || invoice[TzInvoiceFilter.dueDate].IsSQLMin)
                invoice[TzInvoiceFilter.dueDate].Value = invoice[TzInvoiceFilter.invoiceDate].DateValue;

            // bestehende Rechnung (gleiche ID) des Mandanten?
            Guid invoiceID = invoice.Guid;
            TzDataTable existing = null;
            if (invoiceID != Guid.Empty)
            {
                dbm.Table = TzTable.Invoice;
                dbm.SelFlt = dbm.SelFlt.Empty | TzInvoiceFilter.invoiceID | TzInvoiceFilter.invoiceNum;
                dbm.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.Equal, invoiceID);
                dbm.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
                dbm.Criteria.Add(TzInvoiceFilter.isDeleted, TzSQLOperator.Equal, false);
                err = dbm.dbSelect(out existing);
                if (err != TzCommandError.OK)
                    return err;
            }

            DateTime now = DateTime.Now;
            invoice[TzInvoiceFilter.clientFID].Value = TZ_CI.ClientID;
            invoice[TzInvoiceFilter.modifyDate].Value = now;
            invoice[TzInvoiceFilter.userFID].Value = TZ_CI.UserID;
            dbm.Table = TzTable.Invoice;
            if (existing != null && existing.Rows.Count > 0)
            {
                if (!TZ_CI.Access(accessArea, TzAccessMethod.Update))
                    return TzCommandError.BusinessLogicAccessDenied;
                invoice[TzInvoiceFilter.invoiceNum].Value = existing.Rows[0][TzInvoiceFilter.invoiceNum].IntValue;
                dbm.DataRow.Import(invoice);
                // ohne Schlüssel und Anlage (Datum, Ersteller)
                dbm.UpdFlt = dbm.UpdFlt.All ^ TzInvoiceFilter.invoiceID ^ TzInvoiceFilter.creationDate ^ TzInvoiceFilter.creatorFID;
                dbm.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.Equal, invoiceID);
                TzDataTable updated;
                return dbm.dbUpdate(out updated);
            }

            if (!TZ_CI.Access(accessArea, TzAccessMethod.Insert))
                return TzCommandError.BusinessLogicAccessDenied;
            if (invoiceID == Guid.Empty)
                invoiceID = Guid.NewGuid();
            invoice.Guid = invoiceID;
            if (invoice[TzInvoiceFilter.invoiceNum].IntValue <= 0)
            {
                // nächste Nummer der Rolle im Mandanten
                dbm.Table = TzTable.Invoice;
                dbm.SelFlt = dbm.SelFlt.Empty | TzInvoiceFilter.invoiceNum;
                dbm.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
                dbm.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, (int)personRole);
                dbm.Order.Add(TzInvoiceFilter.invoiceNum, SortOrder.Descending);
                TzDataTable numbers;
                err = dbm.dbSelect(out numbers);
                if (err != TzCommandError.OK)
                    return err;
                invoice[TzInvoiceFilter.invoiceNum].Value = numbers.Rows.Count > 0 ? numbers.Rows[0][TzInvoiceFilter.invoiceNum].IntValue + 1 : 1;
            }
            invoice[TzInvoiceFilter.creationDate].Value = now;
            invoice[TzInvoiceFilter.creatorFID].Value = TZ_CI.UserID;
            invoice[TzInvoiceFilter.isDeleted].Value = false;

            dbm.Table = TzTable.Invoice;
            dbm.DataRow.Import(invoice);
            TzDataTable inserted;
            return dbm.dbInsert(out inserted);
        }

        /// <summary>Die gespeicherte Rechnung als Tabelle "Invoice" der Antwort</summary>
        private static TzCommandError AddInvoiceOut(TzNetClient TZ_CI, Guid invoiceID)
        {
            TzDBManager dbm = new TzDBManager(TZ_CI, false, null);
            dbm.Table = TzTable.Invoice;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.Equal, invoiceID);
            TzDataTable saved;
            TzCommandError err = dbm.dbSelect(out saved);
            if (err != TzCommandError.OK)
                return err;
            TZ_CI.AddOutTable(saved);
            return err;
        }

        #endregion
    }
}
