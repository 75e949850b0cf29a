/*
 * Configures the invoice data view for receivables by supplying the view type, person role and
 * filter fields that the inherited invoice manager reads, and extends its schema loading with a
 * report list. FillSchema runs the base schema step first and stops at its first error. On success
 * it selects the receivable invoice reports for the current client, VAT period and report
 * language, leaving out the types TzReportHelper marks as not allowed. It then adds that list as
 * one more out table.
 */
using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    internal class TzReceivablesInvoiceDVManager : TzInvoiceDVManager // Page TzInvoiceDataView
    {
        internal TzReceivablesInvoiceDVManager(TzNetClient TZ_CI) : base(TZ_CI) { }

        protected override TzDataViewEnum DataViewType
        {
            get { return TzDataViewEnum.Receivable_Invoices; }
        }

        protected override Enum OpenInvoiceField
        {
            get { return TzReceivablesInvoiceDataView.View; }
        }

        protected override TzPersonRole PersonRole
        {
            get { return TzPersonRole.Recivable; }
        }

        protected override Enum PersonRoleInvoiceField
        {
            get { return TzInvoiceFilter.Receivable; }
        }

        internal override TzCommandError FillSchema() {
            TzDBManager dbm = new TzDBManager(TZ_CI, false);
            TzCommandError err = base.FillSchema();
            if (err != TzCommandError.SUCCEEDED) {
                return err;
            }

            DataTable dtReports = null;
            err = TzReportsManager.SelectReportList(TZ_CI, true, dbm, TzReportGroup.ReceivablesAccount, new TzReportType[] { TzReportType.ReceivableInvoice }, TZ_CI.ClientID, -1, TZ_CI.VatPeriodID, TZ_CI.RepLanguageID, null, TzReportHelper.GetNotAllowedTypes(TZ_CI), ref dtReports);
            if (err != TzCommandError.SUCCEEDED) {
                return err;
            }
            // The fixed name tells this report table apart from the other out tables added to the
            // client.
            dtReports.TableName = "SingleInvoiceReport";
            TZ_CI.AddOutTable(dtReports);

            return err;
        }

        protected override bool UseFiscalYearFilerOnExport
        {
            get { return false; }
        }
    }
}
