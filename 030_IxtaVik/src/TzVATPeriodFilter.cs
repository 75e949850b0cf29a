using System;

namespace IxtaVik {
	[TzSetupTable(TzTable.VATPeriod)]
	public enum TzVATPeriodFilter {
		[TzDescription("VATPeriod unique identifier", TzRequieredState.requiered)]
		[TzField("vatPeriodID", TzFieldType.Integer1m)]
		vatPeriodID = 0,
		[TzDescription("Link to Client", TzRequieredState.optional)]
		[TzField("clientFID", TzFieldType.Integer1m)]
		[TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		clientFID = 1,
		[TzDescription("Date VAT period starts from", TzRequieredState.requiered)]
		[TzField("dateFrom", TzFieldType.Date)]
		[TzCoincedenceField]
		[TzXmlDateReplaceField(TzVATPeriodFilter.dateFrom)]
		[TzDateFieldIncrease(false)]
		dateFrom = 2,
		[TzDescription("Link to Official VAT Report", TzRequieredState.optional)]
		[TzField("vatReportFID", TzFieldType.Guid)]
		vatReportFID = 3,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		clientID = clientFID,
		vatperiodID = vatPeriodID,
		ReportFID = vatReportFID,
		FromDate = dateFrom,
		ID = vatPeriodID,
		VATDate = dateFrom,
		reportCategoryGUID = vatReportFID,
		VATPeriodID = vatPeriodID,
		ClientID = clientFID,
		Date = dateFrom,
		ClientFID = clientFID,
		Client = clientFID,
		DateFrom = dateFrom,
		DateStart = dateFrom,
		FIELDvatPeriodFID = vatPeriodID,
		PeriodDate = dateFrom,
		VATP_CLIENT_ID = clientFID,
		VATP_ID = vatPeriodID,
		startDate = dateFrom,
		uStartDat = dateFrom,
		// VatPeriodsFinder liest das Datum der Periode unter VATP_DATE_UNTIL und gibt es an VatPeriod(dateFrom, ...)
		VATP_DATE_UNTIL = dateFrom,
		// CheckDatabase ordnet die Perioden nach Jahr (Beginn) und Nummer (in der Reihenfolge ihrer Anlage)
		VAT_PERIOD_YEAR = dateFrom,
		VAT_PERIOD_NO = vatPeriodID,
		// TzVATRateManager/TzVATPeriodGroupManager: die Periode wird hier über ihren Beginn bezeichnet (keine Code-Spalte),
		// FindData grenzt über die Mandantenspalte ein
		Code = dateFrom,
		Primary = clientFID,
		#endregion

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		BeginDate = dateFrom,
		BeginnDatum = dateFrom,
		RevolveFrom = dateFrom,
		VATPeriodDateFrom = dateFrom,
		VATPeriodFID = vatPeriodID,
		#endregion
		// Name des MWST-Assistenten (015 tzFormVATWizard): der amtliche MWST-Bericht der Periode
		billNumbersReportFID = vatReportFID,
	}

	[TzSetupTable(TzTable.VATPeriod, true)]
	public enum TzVATPeriodFrnFilter {
		[TzField("dateUntil", TzFieldType.DateMax, false)]
		dateUntil = 0,
		[TzReference("clientGUID", TzVATPeriodFilter.clientFID, TzClientFilter.GUID)]
		[TzValidationOption(UseInValidation = false)]
		clientGUID = 1,
		[TzReference("clientName", TzVATPeriodFilter.clientFID, TzClientFilter.name)]
		clientName = 2,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		Client = clientGUID,
		ClientGUID = clientGUID,
		FKClientGUID = clientGUID,
		dateTo = dateUntil,
		DateEnd = dateUntil,
		ToDate = dateUntil,
		#endregion
	}
}
