using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Offene Kreditorenrechnungen am Stichtag (PAYABLES_OPEN_INVOICES; Eigenschaften 015 TzReportInvoicePropertiesControl),
	/// mit der Auswahl nach Freigabe (isAuthorized, authorizerFID; 009 OnInvoice.Release.cs).
	/// In keinem Teil erhalten, nach dem Namen, der Berichtsart und TzInvoiceBaseReport geschrieben.
	/// </summary>
	internal class TzPayablesOpenInvoicesReport : TzInvoiceBaseReport
	{
		internal override TzReportType Type { get { return TzReportType.PAYABLES_OPEN_INVOICES; } }

		protected override bool UseAuthorizedFilter { get { return true; } }
	}

	/// <summary>
	/// Offene Kreditorenrechnungen nach Fälligkeit (PAYABLES_OPEN_INVOICES_DUE_DATE): mit den Beträgen je Fälligkeitsstufe
	/// </summary>
	internal class TzPayablesDueDateOpenInvoicesReport : TzInvoiceBaseReport
	{
		internal override TzReportType Type { get { return TzReportType.PAYABLES_OPEN_INVOICES_DUE_DATE; } }

		protected override bool UseAuthorizedFilter { get { return true; } }

		internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
		{
			TzCommandError Ret = base.CreateFilter(TZ_CI);
			if (Ret == TzCommandError.OK)
				FilterRow["withDueDate"] = true;
			return Ret;
		}
	}

	/// <summary>
	/// Journal der Kreditorenrechnungen (PAYABLES_INVOICES_JOURNAL): alle Rechnungen des Geschäftsjahres bis zum Stichtag
	/// </summary>
	internal class TzPayablesInvoiceJournalReport : TzInvoiceBaseReport
	{
		internal override TzReportType Type { get { return TzReportType.PAYABLES_INVOICES_JOURNAL; } }

		protected override bool HideOpenInvocieFilter { get { return true; } }
	}
}
