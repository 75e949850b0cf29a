using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Alle Rechnungen des Mandanten (CMD_INVOICES_LOAD, 024 TzClientManager.LoadInvoices: die Liste "Invoice", aus der die
    /// SAPI ihre DradaVel.Invoice liest). Aus bllLoadInvoices von TordaVo/src/application/documents/OnInvoice.cs (Namen
    /// eines anderen Schemas) in dieses Schema gebracht: die Felder der Partei, des Zahlungswegs, der Zahlungsbedingung und
    /// die Salden, die DradaVel.Invoice liest; ohne gelöschte Rechnungen. Ohne Rolle als Kriterium (nur wo dem Benutzer
    /// das Recht auf eine Seite fehlt) liest TzDBManager die Rechnungen beider Rollen ohne Lizenzposition.
    /// </summary>
    partial class OnInvoice : SQLTransaction
    {
        internal static TzCommandError bllLoadInvoices(TzNetClient TZ_CI)
        {
            TzCommandError tmpError = 0;

            bool allowedToReadCreditors = TZ_CI.Access(TzAccessArea.areaCreditorScan, TzAccessMethod.methodRead);
            bool allowedToReadDebtors = TZ_CI.Access(TzAccessArea.areaDebtorScan, TzAccessMethod.methodRead);
            if (!(allowedToReadCreditors || allowedToReadDebtors))
            {
                return TzCommandError.errPermissionDenied;
            }

            TzDBManager DBMgr = new TzDBManager(TZ_CI, TzTable.Invoice);

            DBMgr.SelFlt = DBMgr.SelFlt.All;

            DBMgr.FrnFlt = DBMgr.FrnFlt.Empty |
                           TzInvoiceFrnFilter.partyNum |
                           TzInvoiceFrnFilter.partyName |
                           TzInvoiceFrnFilter.partyShortName |
                           TzInvoiceFrnFilter.currencyCode |
                           TzInvoiceFrnFilter.accountCode |
                           TzInvoiceFrnFilter.payTermCode |
                           TzInvoiceFrnFilter.bankAccountFID |
                           TzInvoiceFrnFilter.balance |
                           TzInvoiceFrnFilter.balanceFC |
                           TzInvoiceFrnFilter.currentReminder |
                           TzInvoiceFrnFilter.lastReminderDate;

            DBMgr.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.opEqual, TZ_CI.ClientID);
            DBMgr.Criteria.Add(TzInvoiceFilter.isDeleted, TzSQLOperator.opEqual, false);

            if (!allowedToReadCreditors)
            {
                DBMgr.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.opNotEqual, (int)TzPersonRole.Creditor);
            }

            if (!allowedToReadDebtors)
            {
                DBMgr.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.opNotEqual, (int)TzPersonRole.Debtor);
            }

            DBMgr.SetParam(TzFieldParam.fldparamFiscalYearId, TZ_CI.FiscalYearID);

            DBMgr.Order.Add(TzInvoiceFilter.invoiceNum);

            DataTable invoiceTable = null;

            tmpError = DBMgr.dbSelect(out invoiceTable);
            if (tmpError != TzCommandError.errOK)
            {
                return tmpError;
            }

            TZ_CI.AddOutTable(invoiceTable);
            
            return tmpError;
        }
    }
}
