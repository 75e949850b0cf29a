/*
 * Describes the counter detail table: each row links a counter and an included chart-of-accounts
 * tree item, both through TzCOATreeViewFilter.coaTreeViewID, and a boolean state gives the sign
 * used to add the item. The later members are synonyms sharing the integers 0 to 3.
 */
namespace IxtaVik
{
	[TzSetupTable(TzTable.CounterDetail)]
	public enum TzCounterDetailFilter
	{
		// counterDetID
		[TzField("counterDetID", TzFieldType.Integer1m)]
		[TzDescription("Counter Detail unique identifier", TzRequieredState.optional)]
		counterDetID = 0,
		// counterFID
		[TzField("counterFID", TzFieldType.Integer1m)]
		[TzJoin(TzCOATreeViewFilter.coaTreeViewID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		[TzDescription("Link to counter(COATreeView item)", TzRequieredState.requiered)]
		counterFID = 1,
		// coaTreeViewFID
		[TzField("coaTreeViewFID", TzFieldType.Integer1m)]
		[TzJoin(TzCOATreeViewFilter.coaTreeViewID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		[TzDescription("Link to COATreeView item which included to counter calculation", TzRequieredState.requiered)]
		coaTreeViewFID = 2,
		// state
		[TzField("state", TzFieldType.False)]
		[TzDescription("Sign with which item will be added to counter (true or 1 - plus, false or 0 - minus )", TzRequieredState.requiered)]
		state = 3,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		CoaTreeFID = coaTreeViewFID,
		CounterFID = counterFID,
		childCoaTreeViewFID = coaTreeViewFID,
		ID = counterDetID,
		State = state,
		/// <summary>
		/// counterID, CounterID and cdCOAFID all equal 1, the counter link, while AccountNr and
		/// cdCOAFF equal 2, the included item.
		/// </summary>
		counterID = counterFID,
		flCOA_TREEVIEW_ID = coaTreeViewFID,
		flCOUNTER_ID = counterFID,
		flSIGNS = state,
		#endregion

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		AccountNr = coaTreeViewFID,
		CounterID = counterFID,
		cdCOAFID = counterFID,
		cdCOAFF = coaTreeViewFID,
		/// <summary>
		/// cdIsAdd is state, value 3: true adds the item to the counter, false subtracts it.
		/// </summary>
		cdIsAdd = state,
		#endregion
	}
}
