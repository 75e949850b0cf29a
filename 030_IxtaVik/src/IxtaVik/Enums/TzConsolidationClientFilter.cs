using System;

namespace IxtaVik
{
	[TzSetupTable(TzTable.ConsolidationClient)]
	public enum TzConsolidationClientFilter
	{
		// consolidationClientID
		[TzField("consolidationClientID", TzFieldType.Integer1m)]
		[TzDescription("ConsolidationClient unique identifier", TzRequieredState.requiered)]
		consolidationClientID = 0,
		// masterClientGUID - link to parent consolidation unit
		[TzField("masterClientGUID", TzFieldType.Guid)]
		[TzJoin(TzClientFilter.GUID, TzRemoveConstraint.Auto)]
		[TzDescription("Link to master (consolidation) client", TzRequieredState.requiered)]
		masterClientGUID = 1,
		// childClientGUID - link to child consolidation unit
		[TzField("childClientGUID", TzFieldType.Guid)]
		[TzJoin(TzClientFilter.GUID, "Child", TzRemoveConstraint.Auto)]
		[TzDescription("Link to child (consolidated) client", TzRequieredState.requiered)]
		childClientGUID = 2,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		ConsolidationClientGUID = childClientGUID,
		ConsolidationGUID = masterClientGUID,
		#endregion
	}
}
