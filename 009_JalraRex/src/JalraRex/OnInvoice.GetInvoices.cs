using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Liste der Rechnungen einer Datenansicht (CMD_INVOICES_GET): die Seiten "Rechnungen" der Debitoren und Kreditoren
    /// (015 TzReceivablesInvoiceDVManager/TzPayablesInvoiceDVManager) senden die Ansicht (Tabelle "DataView" mit
    /// dataViewEnumFID und den Kriterien, z. B. nur offene Rechnungen) und lesen die Tabelle "Invoice".
    /// Geschrieben nach bllGetInvoices in TordaVo/src/application/documents/OnInvoice.cs (Namen eines anderen Schemas).
    /// Das Lesen der Rechnungen über TzDBManager unterliegt der Lizenz der Debitoren/Kreditoren.
    /// </summary>
    internal partial class OnInvoice
    {
        internal static TzCommandError bllGetInvoices(TzNetClient TZ_CI)
        {
            TzDBDataViewManager dvm = null;
            TzCommandError error = TzDBDataViewManager.GetInstance(TZ_CI, ref dvm);
            if (error != TzCommandError.OK)
                return error;

            TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.Invoice);
            dbm.SetParam(TzFieldParam.fiscalYearFID, TZ_CI.FiscalYearID);
            dbm.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);

            // die Ansicht setzt Felder, Rolle (Debitor/Kreditor) und ihre Kriterien
            error = dvm.FillDBManager(dbm, true);
            if (error != TzCommandError.OK)
                return error;

            DataTable invoices = null;
            error = dvm.FillDBTable(dbm, ref invoices);
            if (error != TzCommandError.OK)
                return error;

            TZ_CI.AddOutTable(invoices);
            return error;
        }
    }
}
