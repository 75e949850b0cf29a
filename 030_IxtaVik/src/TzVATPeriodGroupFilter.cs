/*
 * Describes the VATPeriodGroup table. It pairs a VAT period (vatPeriodFID, Integer1m) with a VAT
 * group (vatGroupFID, Guid) and adds a useInReportTransaction flag. TzVATPeriodGroupFrnFilter
 * resolves client values through the period link, and group code and description through the group
 * link.
 */
using System;

namespace IxtaVik {
	[TzSetupTable(TzTable.VATPeriodGroup)]
	public enum TzVATPeriodGroupFilter {
		[TzDescription("VATPeriodGroup unique identifier", TzRequieredState.requiered)]
		[TzField("vatPeriodGroupID", TzFieldType.Integer1m)]
		vatPeriodGroupID = 0,
		[TzDescription("Link to VATPeriod", TzRequieredState.requiered)]
		[TzField("vatPeriodFID", TzFieldType.Integer1m)]
		[TzJoin(TzVATPeriodFilter.vatPeriodID, TzRemoveConstraint.Auto)]
		[TzExportField(TzExportFieldKind.AlwaysExportable)]
		[TzCoincedenceField]
		vatPeriodFID = 1,
		/// <summary>
		/// vatGroupFID uses the Guid field type to match vatGroupID in TzVATGroupFilter. Its join
		/// gives no TzRemoveConstraint, unlike vatPeriodFID, which uses Auto.
		/// </summary>
		[TzDescription("Link to VATGroup", TzRequieredState.requiered)]
		[TzField("vatGroupFID", TzFieldType.Guid)]
		[TzJoin(TzVATGroupFilter.vatGroupID)]
		[TzCoincedenceField]
		vatGroupFID = 2,
		[TzDescription("Whether Group used in VAT report trasnaction", TzRequieredState.requiered)]
		[TzField("useInReportTransaction", TzFieldType.False)]
		useInReportTransaction = 3,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		groupID = vatGroupFID,
		vatperiodID = vatPeriodFID,
		VATPeriodID = vatPeriodFID,
		vatperiodgroupID = vatPeriodGroupID,
		VATGroupID = vatGroupFID,
		#endregion

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		VATGroupGUID = vatGroupFID,
		#endregion
	}

	[TzSetupTable(TzTable.VATPeriodGroup, true)]
	public enum TzVATPeriodGroupFrnFilter {
		[TzReference("clientFID", TzVATPeriodGroupFilter.vatPeriodFID, TzVATPeriodFilter.clientFID)]
		clientFID = 0,
		[TzValidationField]
		[TzReference("groupCode", TzVATPeriodGroupFilter.vatGroupFID, TzVATGroupFilter.code)]
		groupCode = 1,
		[TzReference("groupDescription", TzVATPeriodGroupFilter.vatGroupFID, TzVATGroupFilter.description)]
		groupDescription = 2,
		/// <summary>
		/// clientName continues through TzVATPeriodFrnFilter.clientName, which reads the name from
		/// TzClientFilter through the period's clientFID.
		/// </summary>
		[TzReference("clientName", TzVATPeriodGroupFilter.vatPeriodFID, TzVATPeriodFrnFilter.clientName)]
		clientName = 3,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		ClientFID = clientFID,
		#endregion
	}
}
