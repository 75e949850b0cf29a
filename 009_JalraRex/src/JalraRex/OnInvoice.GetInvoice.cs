using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Die Tabellen der Rechnungsmaske zu einem Beleg der Art Rechnung (CMD_TRANSACTION_GET, 015
    /// TzInvoiceTransactionEditor.FillTransaction): Invoice, PayMethod, PayTerm und DefaultText. Der Teil "Ausgabe" von
    /// GetInvoice (SLibDLL/Command/OnInvoice.cs, Schema einer anderen Fassung) für das Schema der Installation: die
    /// Rechnung hat die ID ihres Belegs, ihre Rolle steht in personRoleFID; Rechnungen eines Zahlungslaufs,
    /// E-Rechnungen und DMS-Daten gibt es hier nicht. Eine neue Rechnung (Guid.Empty) bekommt keine Zeile: ihre Rolle
    /// folgt im Client aus der Art der Maske.
    /// </summary>
    internal partial class OnInvoice
    {
        internal static TzCommandError GetInvoiceTables(TzNetClient TZ_CI, TzDataRow transaction)
        {
            TzCommandError er;
            TzDBManager dbManager = new TzDBManager(TZ_CI);

            if (transaction.Guid != Guid.Empty)
            {
                // die Rechnung des Belegs (ohne Rolle als Kriterium: die Lizenz prüft das Lesen je Rolle)
                dbManager.Table = TzTable.Invoice;
                dbManager.SelFlt = dbManager.SelFlt.All;
                dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzInvoiceFrnFilter.authorizerName | TzInvoiceFrnFilter.currentReminder
                    | TzInvoiceFrnFilter.inPaymentNum;
                dbManager.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.Equal, transaction.Guid);
                dbManager.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
                dbManager.SetParam(TzFieldParam.fiscalYearFID, TZ_CI.FiscalYearID);

                DataTable dt_invoice;
                er = dbManager.dbSelect(out dt_invoice);
                if (er != TzCommandError.OK)
                    return er;
                if (dt_invoice.Rows.Count == 0)
                    return TzCommandError.INVOICE_NOT_FOUND;

                TzDataRow dr_Invoice = new TzDataRow(dt_invoice.Rows[0]);
                int partyFID = dr_Invoice[TzInvoiceFilter.partyFID].IntValue;
                TZ_CI.AddOutTable(dt_invoice);

                // *** Zahlungswege der Partei in ihrer Rolle ***
                if (partyFID > 0)
                {
                    er = OnPayMethod.GetPayMethods(TZ_CI, partyFID, (TzPersonRole)dr_Invoice[TzInvoiceFilter.personRoleFID].IntValue);
                    if (er != TzCommandError.OK)
                        return er;
                }
            }

            // *** GET PAYTERM ***
            dbManager.Reset();
            dbManager.Table = TzTable.PayTerm;
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.Criteria.Add(TzPayTermFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
            DataTable payTermT;
            er = dbManager.dbSelect(out payTermT);
            if (er != TzCommandError.OK)
                return er;
            TZ_CI.AddOutTable(payTermT);

            // Default-Texte der Rechnungen
            DataTable defaultTextTT = null;
            er = OnDefaultText.GetTextByType(TZ_CI, TzJokerType.invoiceOut, ref defaultTextTT);
            if (er != TzCommandError.OK)
                return er;
            TZ_CI.AddOutTable(defaultTextTT);

            return TzCommandError.OK;
        }
    }
}
