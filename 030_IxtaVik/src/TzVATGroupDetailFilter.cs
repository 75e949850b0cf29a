/*
 * Describes the VATGroupDetail table, which links one VAT code (vatFID) to one VAT period group
 * (vatPeriodGroupFID); both links are marked TzCoincedenceField. TzVATGroupDetailFrnFilter reads
 * further values through these two links. Values on the VAT side go through vatFID into
 * TzVATFilter or TzVATFrnFilter, and group, period and client values go through vatPeriodGroupFID
 * into the period group enums.
 */
namespace IxtaVik {
	[TzSetupTable(TzTable.VATGroupDetail)]
	public enum TzVATGroupDetailFilter {
		/// <summary>
		/// vatGroupDetailID is the only field without a join. Both link fields join with
		/// TzRemoveConstraint.Auto.
		/// </summary>
		[TzDescription("VATGroupDetail unique identifier", TzRequieredState.both)]
		[TzField("vatGroupDetailID", TzFieldType.Integer1m)]
		vatGroupDetailID = 0,
		[TzDescription("Link to Group Period", TzRequieredState.both)]
		[TzField("vatPeriodGroupFID", TzFieldType.Integer1m)]
		[TzJoin(TzVATPeriodGroupFilter.vatPeriodGroupID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		vatPeriodGroupFID = 1,
		/// <summary>
		/// vatFID is the only member here that carries TzExportField with AlwaysExportable.
		/// </summary>
		[TzDescription("Link to VAT", TzRequieredState.requiered)]
		[TzField("vatFID", TzFieldType.Integer1m)]
		[TzJoin(TzVATFilter.vatID, TzRemoveConstraint.Auto)]
		[TzExportField(TzExportFieldKind.AlwaysExportable)]
		[TzCoincedenceField]
		vatFID = 2,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		VGE_VAT_ID = vatFID,
		/// <summary>
		/// VATID and vatID here are aliases of vatFID (2), not of this table's own identifier.
		/// vatGroupDetailID has no alias.
		/// </summary>
		VATID = vatFID,
		vatID = vatFID,
		F_VATPeriodGroup_Id = vatPeriodGroupFID,
		vatperiodgroupID = vatPeriodGroupFID,
		#endregion

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		VATPeriodGroupID = vatPeriodGroupFID,
		#endregion
	}

	[TzSetupTable(TzTable.VATGroupDetail, true)]
	public enum TzVATGroupDetailFrnFilter {
		[TzReference("vatCode", TzVATGroupDetailFilter.vatFID, TzVATFilter.code)]
		vatCode = 0,
		/// <summary>
		/// accountFID, accountCode, vatRateVATPeriodFID and currencyFID are read from
		/// TzVATFrnFilter, which itself takes them through vatID from the VAT rate enums, so these
		/// lookups pass through the VAT table into the rate table.
		/// </summary>
		[TzReference("accountFID", TzVATGroupDetailFilter.vatFID, TzVATFrnFilter.accountFID)]
		accountFID = 1,
		[TzReference("accountCode", TzVATGroupDetailFilter.vatFID, TzVATFrnFilter.accountCode)]
		accountCode = 2,
		[TzReference("vatRateVATPeriodFID", TzVATGroupDetailFilter.vatFID, TzVATFrnFilter.vatPeriodFID)]
		vatRateVATPeriodFID = 3,
		[TzReference("useInReportTransaction", TzVATGroupDetailFilter.vatPeriodGroupFID, TzVATPeriodGroupFilter.useInReportTransaction)]
		useInReportTransaction = 4,
		/// <summary>
		/// vatGroupFID passes itself as the argument of TzXmlVATGroupIDReplaceField. It and
		/// groupCode are the two members marked TzValidationField.
		/// </summary>
		[TzReference("vatGroupFID", TzVATGroupDetailFilter.vatPeriodGroupFID, TzVATPeriodGroupFilter.vatGroupFID)]
		[TzXmlVATGroupIDReplaceField(TzVATGroupDetailFrnFilter.vatGroupFID)]
		[TzValidationField]
		vatGroupFID = 5,
		[TzReference("vatPeriodFID", TzVATGroupDetailFilter.vatPeriodGroupFID, TzVATPeriodGroupFilter.vatPeriodFID)]
		vatPeriodFID = 6,
		/// <summary>
		/// clientFID and clientName follow vatPeriodGroupFID into TzVATPeriodGroupFrnFilter, which
		/// follows vatPeriodFID on to the period. This gives a chain from detail to group to
		/// period.
		/// </summary>
		[TzReference("clientFID", TzVATGroupDetailFilter.vatPeriodGroupFID, TzVATPeriodGroupFrnFilter.clientFID)]
		clientFID = 7,
		[TzReference("groupCode", TzVATGroupDetailFilter.vatPeriodGroupFID, TzVATPeriodGroupFrnFilter.groupCode)]
		[TzValidationField]
		groupCode = 8,
		[TzReference("currencyFID", TzVATGroupDetailFilter.vatFID, TzVATFrnFilter.currencyFID)]
		currencyFID = 9,
		[TzReference("clientName", TzVATGroupDetailFilter.vatPeriodGroupFID, TzVATPeriodGroupFrnFilter.clientName)]
		clientName = 10,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		vatperiodID = vatPeriodFID,
		VATP_PERIOD_ID = vatPeriodFID,
		ClientFID = clientFID,
		VATP_CLIENT_ID = clientFID,
		VATPeriodID = vatPeriodFID,
		clientID = clientFID,
		vatRateVatPeriodFID = vatRateVATPeriodFID,
		// VatPeriodsFinder: Schlüssel der MWST-Gruppe, Code der MWST, Name des Mandanten
		VGD_KEY = groupCode,
		VGD_VAT_NAME = vatCode,
		CLIENT_NAME = clientName,
		#endregion

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		VATGroupDetailVATFID = vatCode,
		VATGroupDetailVATGroup = groupCode,
		VATGroupDetailVATPeriodFID = vatPeriodFID,
		#endregion
	}
}
