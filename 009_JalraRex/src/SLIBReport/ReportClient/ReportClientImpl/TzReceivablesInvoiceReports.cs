using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Offene Debitorenrechnungen am Stichtag (RECEIVABLES_OPEN_INVOICES; Eigenschaften 015 TzReportInvoicePropertiesControl).
	/// In keinem Teil erhalten, nach dem Namen, der Berichtsart und TzInvoiceBaseReport geschrieben.
	/// </summary>
	internal class TzReceivablesOpenInvoicesReport : TzInvoiceBaseReport
	{
		internal override TzReportType Type { get { return TzReportType.RECEIVABLES_OPEN_INVOICES; } }
	}

	/// <summary>
	/// Offene Debitorenrechnungen nach Fälligkeit (RECEIVABLES_OPEN_INVOICES_DUE_DATE): mit den Beträgen je Fälligkeitsstufe
	/// (dueSince1..3, dueWithin1..3 nach den Grenzen des Filters)
	/// </summary>
	internal class TzReceivablesDueDateOpenInvoicesReport : TzInvoiceBaseReport
	{
		internal override TzReportType Type { get { return TzReportType.RECEIVABLES_OPEN_INVOICES_DUE_DATE; } }

		internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
		{
			TzCommandError Ret = base.CreateFilter(TZ_CI);
			if (Ret == TzCommandError.OK)
				FilterRow["withDueDate"] = true;
			return Ret;
		}
	}

	/// <summary>
	/// Journal der Debitorenrechnungen (RECEIVABLES_INVOICES_JOURNAL): alle Rechnungen des Geschäftsjahres bis zum Stichtag
	/// mit ihrem offenen Betrag
	/// </summary>
	internal class TzReceivablesInvoiceJournalReport : TzInvoiceBaseReport
	{
		internal override TzReportType Type { get { return TzReportType.RECEIVABLES_INVOICES_JOURNAL; } }

		protected override bool HideOpenInvocieFilter { get { return true; } }
	}
}
