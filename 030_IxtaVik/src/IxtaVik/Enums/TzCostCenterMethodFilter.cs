/*
 * Describes the cost center method table: an identifier, master and child links that both join
 * TzCostCenterFilter.costcenterID as coincidence and always-exportable fields, and a required
 * percentage. The remaining members are synonyms that reuse the same integers.
 */
namespace IxtaVik
{
	/// <summary>
	/// Several names share one value, so Enum.ToString on such a value may return any of those
	/// names; compare by value, not by name.
	/// </summary>
	[TzSetupTable(TzTable.CostCenterMethod)]
	public enum TzCostCenterMethodFilter
	{
		// costCenterMethodID
		[TzField("costCenterMethodID", TzFieldType.Integer1m)]
		[TzDescription("CostCenter Method unique identifier", TzRequieredState.optional)]
		costCenterMethodID = 0,
		// costCenterMasterFID
		[TzField("costCenterMasterFID", TzFieldType.Integer1m)]
		[TzJoin(TzCostCenterFilter.costcenterID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		[TzExportField(TzExportFieldKind.AlwaysExportable)]
		[TzDescription("Link to master CostCenter", TzRequieredState.requiered)]
		costCenterMasterFID = 1,
		// costCenterChildFID
		[TzField("costCenterChildFID", TzFieldType.Integer1m)]
		[TzJoin(TzCostCenterFilter.costcenterID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		[TzExportField(TzExportFieldKind.AlwaysExportable)]
		[TzDescription("Link to child CostCenter", TzRequieredState.requiered)]
		costCenterChildFID = 2,
		// percentage
		[TzField("percentage", TzFieldType.Decimal0)]
		[TzDescription("Method percentage", TzRequieredState.requiered)]
		percentage = 3,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		MasterCostCenterFID = costCenterMasterFID,
		/// <summary>
		/// Synonyms carry none of the attributes above; 1 is the master link, 2 the child link, 3
		/// the percentage.
		/// </summary>
		ChildCostCenterFID = costCenterChildFID,
		CostCenterMethodID = costCenterMethodID,
		Percentage = percentage,
		MasterFID = costCenterMasterFID,
		CostCenterMethodCostCenterID = costCenterMasterFID,
		ChildFID = costCenterChildFID,
		CostCenterMethodContraCostCenterID = costCenterChildFID,
		childCCID = costCenterChildFID,
		fammilyCCID = costCenterMasterFID,
		CostCenterMethodPercent = percentage,
		#endregion
		// Namen, unter denen das Buchungsmodell der Belegmasken (015 PelvaTor.Features.Transactions) die Werte verwendet
		iFID_Kost1 = costCenterMasterFID,
		iFID_Kost2 = costCenterChildFID,
		fProzent1 = percentage,
		// Namen im Kostenstellen-Formular von 015 (CCElementForm): Methode, verteilte Kostenstelle, Prozent
		MethodID = costCenterMasterFID,
		/// <summary>
		/// Here CostCenterID equals 2, the child link, not identifier 0, while MethodID equals 1,
		/// the master link.
		/// </summary>
		CostCenterID = costCenterChildFID,
		Percent = percentage,
    }
}
