using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Eine Debitorenrechnung als Beleg (RECEIVABLES_SINGLE_INVOICE; Eigenschaften 015
	/// TzReportSingleReceivablesInvoicePropertiesControl: Rechnung invoiceID, Einstellungen der Rechnung in IsDefault, Titel
	/// je Sprache). In keinem Teil erhalten, nach dem Namen über die Basis der Einzelrechnung TzInvoiceSingleReport geschrieben.
	/// </summary>
	internal class TzReceivablesSingleInvoicesReport : TzInvoiceSingleReport
	{
		internal override TzReportType Type { get { return TzReportType.RECEIVABLES_SINGLE_INVOICE; } }

		protected override TzPersonRole PersonRole { get { return TzPersonRole.DebtorPerson; } }
	}
}
