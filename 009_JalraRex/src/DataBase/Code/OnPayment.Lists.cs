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

        internal static TzCommandError bllGetManualPayments(TzNetClient TZ_CI)
        {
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
