using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Eine Rechnung über ihre Nummer und Rolle (CMD_INVOICE_FIND, 024 TzClientManager.FindInvoice): die Rechnung mit Beleg,
    /// Buchungen und Zahlungsbuchungen wie CMD_INVOICE_GET (OnInvoice.GetInvoiceData in code/BLL/OnInvoice.cs). bllFindInvoice
    /// aus TordaVo/src/application/documents/OnInvoice.cs (Namen eines anderen Schemas) in dieses Schema gebracht: Nummer
    /// invoiceNum, nicht gelöschte Rechnungen (isDeleted). Die Rolle im Kriterium unterliegt der Lizenz der Debitoren/Kreditoren
    /// (TzDBManager); DBMgr: der Datenzugriff auf die Rechnungen, ohne Angabe einer mit Lizenzprüfung wie im Befehl.
    /// </summary>
    partial class OnInvoice : SQLTransaction
    {
        internal static TzCommandError bllFindInvoice(TzNetClient TZ_CI, TzDBManager DBMgr = null)
        {
            TzCommandError tmpError = TzCommandError.errOK;

            DBMgr = DBMgr ?? new TzDBManager(TZ_CI);

            tmpError = TzDataManager.CheckInputValues(TZ_CI, TzTable.Invoice, 1, 
                TzFilter.EmptyFilter |
                TzInvoiceFilter.invoiceNum |
                TzInvoiceFilter.personRoleFID
                );

            if (tmpError != TzCommandError.errOK)
            {
                return tmpError;
            }

            DataTable DBTable = TZ_CI.GetDataTableIn(TzTable.Invoice);
            TzDataRow DBRow = new TzDataRow(DBTable.Rows[0]);
            TzPersonRole invPersonRole = (TzPersonRole)(DBRow[TzInvoiceFilter.personRoleFID].IntValue);

            bool withPaymentPostings = (CheckOnOptionalInputValues(TZ_CI.ds_in, "Invoice", 1,
                new object[] { "withPaymentPostings", "System.Boolean" }) == TzCommandError.errOK);

            bool allowedToReadCreditors = TZ_CI.Access(TzAccessArea.areaCreditorScan, TzAccessMethod.methodRead);
            bool allowedToReadDebtors = TZ_CI.Access(TzAccessArea.areaDebtorScan, TzAccessMethod.methodRead);

            switch (invPersonRole)
            {
                case TzPersonRole.role_Debtor:
                    if (!allowedToReadDebtors)
                    {
                        return TzCommandError.errPermissionDenied;
                    }
                    break;
                case TzPersonRole.role_Creditor:
                    if (!allowedToReadCreditors)
                    {
                        return TzCommandError.errPermissionDenied;
                    }
                    break;
                case TzPersonRole.role_Undefined:
                    if (!(allowedToReadDebtors || allowedToReadCreditors))
                    {
                        return TzCommandError.errPermissionDenied;
                    }
                    break;
            }

            DBMgr.Table = TzTable.Invoice;
            DBMgr.SelFlt = DBMgr.SelFlt.All;
            DBMgr.FrnFlt = DBMgr.FrnFlt.Empty | invoiceOutFrnFilter;

            DBMgr.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.opEqual, TZ_CI.ClientID);
            DBMgr.Criteria.Add(TzInvoiceFilter.invoiceNum, TzSQLOperator.opEqual, DBRow[TzInvoiceFilter.invoiceNum].IntValue);
            DBMgr.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.opEqual, (int)invPersonRole);
            DBMgr.Criteria.Add(TzInvoiceFilter.isDeleted, TzSQLOperator.opEqual, false);
            DBMgr.SetParam(TzFieldParam.fiscalYearFID, TZ_CI.FiscalYearID);
            DBTable = null;
            tmpError = DBMgr.dbSelect(out DBTable);
            if (tmpError != TzCommandError.errOK)
            {
                return tmpError;
            }

            if (DBTable.Rows.Count == 0)
            {
                return TzCommandError.errNotFound;
            }
            if (DBTable.Rows.Count > 1)
            {
                return TzCommandError.errInternalError;
            }

            tmpError = GetInvoiceData(TZ_CI, DBTable, withPaymentPostings);

            return tmpError;
        }
    }
}
