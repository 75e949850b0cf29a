using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Journal der manuellen Zahlungen der Debitoren im Zeitraum (RECEIVABLES_PAIMENT_JOURNAL; 015 TzReportPaymentPropertiesControl).
	/// Diese Berichte sind in keinem Teil erhalten, nach ihren Namen, der Berichtsart und TzPaymentBaseReport geschrieben.
	/// </summary>
	internal class TzReceivablesPaymentJournalReport : TzPaymentBaseReport
	{
		internal override TzReportType Type { get { return TzReportType.RECEIVABLES_PAIMENT_JOURNAL; } }
		protected override TzPersonRole PersonRole { get { return TzPersonRole.DebtorPerson; } }
		protected override TzPaymentTransactionType PaymentType { get { return TzPaymentTransactionType.Manual; } }
		protected override TzDataViewEnum DataViewType { get { return TzDataViewEnum.ReceivablesManualPayment; } }
		protected override bool WithPeriod { get { return true; } }
	}

	/// <summary>
	/// Journal der manuellen Zahlungen an die Kreditoren im Zeitraum (PAYABLES_PAIMENT_JOURNAL)
	/// </summary>
	internal class TzPayablesPaymentJournalReport : TzPaymentBaseReport
	{
		internal override TzReportType Type { get { return TzReportType.PAYABLES_PAIMENT_JOURNAL; } }
		protected override TzPersonRole PersonRole { get { return TzPersonRole.CreditorPerson; } }
		protected override TzPaymentTransactionType PaymentType { get { return TzPaymentTransactionType.Manual; } }
		protected override TzDataViewEnum DataViewType { get { return TzDataViewEnum.PayablesManualPayment; } }
		protected override bool WithPeriod { get { return true; } }
	}

	/// <summary>
	/// Zahlungsläufe der Debitoren (RECEIVABLES_PAIMENT_RUN; 015 TzReportPaymentRunPropertiesControl: ein Lauf oder alle,
	/// nur unbestätigte, mit Details)
	/// </summary>
	internal class TzReceivablesPaymentRunReport : TzPaymentBaseReport
	{
		internal override TzReportType Type { get { return TzReportType.RECEIVABLES_PAIMENT_RUN; } }
		protected override TzPersonRole PersonRole { get { return TzPersonRole.DebtorPerson; } }
		protected override TzPaymentTransactionType PaymentType { get { return TzPaymentTransactionType.PaymentRun; } }
		protected override TzDataViewEnum DataViewType { get { return TzDataViewEnum.ReceivablesPaymentRun; } }
	}

	/// <summary>
	/// ESR-Journal der Debitoren (RECEIVABLES_ESR_JOURNAL; 015 TzReportPaymentESRPropertiesControl: eine ESR-Zahlung oder alle)
	/// </summary>
	internal class TzESRJournalReport : TzPaymentBaseReport
	{
		internal override TzReportType Type { get { return TzReportType.RECEIVABLES_ESR_JOURNAL; } }
		protected override TzPersonRole PersonRole { get { return TzPersonRole.DebtorPerson; } }
		protected override TzPaymentTransactionType PaymentType { get { return TzPaymentTransactionType.ESR; } }
		protected override TzDataViewEnum DataViewType { get { return TzDataViewEnum.ReceivablesESRPayment; } }
	}

	/// <summary>
	/// Zahlungsläufe der Kreditoren (PAYABLES_PAIMENT_RUN), wie die Berichte der Aufträge über TzOrderReportBase, hier die
	/// Positionen nur mit "withDetails"
	/// </summary>
	internal class TzPayablesPaymentRunReport : TzOrderReportBase
	{
		internal override TzReportType Type { get { return TzReportType.PAYABLES_PAIMENT_RUN; } }
		protected override bool AlwaysWithDetails { get { return false; } }
	}
}
