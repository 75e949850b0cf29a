#region using
using System;

using IxtaVik;
#endregion

namespace PelvaTor
{
	// Eigenschaften-Steuerelemente der Berichtsarten, die TzFormReportSettings (GetReportPropertiesControl) anlegt und
	// die nur die gemeinsamen Einstellungen eines Berichts zeigen (Filter des Berichts, Druckdatum, Startseite,
	// Zusatztitel): das Verhalten ist das von TzBaseReportPropertiesControl, angelegt mit der Berichtsart.

	#region Kennzahlen (FinancialRatio)
	public class TzReportFinancialRatioPropertiesControl : TzBaseReportPropertiesControl
	{
		public TzReportFinancialRatioPropertiesControl(TzReportSettingsType reportSettings) : base(reportSettings) { }
	}
	#endregion

	#region Eigenkapitalnachweis (CapitalStatement)
	public class TzReportCapitalStatementPropertiesReport : TzBaseReportPropertiesControl
	{
		public TzReportCapitalStatementPropertiesReport(TzReportSettingsType reportSettings) : base(reportSettings) { }
	}
	#endregion

	#region Mandantenliste (ClientList)
	public class TzReportClientPropertiesControl : TzBaseReportPropertiesControl
	{
		public TzReportClientPropertiesControl(TzReportSettingsType reportSettings) : base(reportSettings) { }
	}
	#endregion

	#region Beleg mit QR-Code (DocumentQRcode)
	public class TzReportDocumentBarcodePorpertiesControl : TzBaseReportPropertiesControl
	{
		public TzReportDocumentBarcodePorpertiesControl(TzReportSettingsType reportSettings) : base(reportSettings) { }
	}
	#endregion

	#region Buchungsprotokoll (TransactionLog)
	public class TzReportTransactionLogPropertiesControl : TzBaseReportPropertiesControl
	{
		public TzReportTransactionLogPropertiesControl(TzReportSettingsType reportSettings) : base(reportSettings) { }
	}
	#endregion

	#region Dokument (Document): Berichtsart aus dem Attribut des Berichts
	public class TzReportDocumentPropertiesControl : TzBaseReportPropertiesControl
	{
		public TzReportDocumentPropertiesControl(TzReportType reportType)
			: base(TzReportUtils.GetReport(reportType).ReportSettingsType) { }
	}
	#endregion
}
