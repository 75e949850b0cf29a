namespace IxtaVik
{
	[TzSetupTable(TzTable.CostCenter, true)]
	public enum TzCostCenterFrnFilter
	{
		/// <summary>
		/// Cost center is method
		/// </summary>
		[TzField("isMethod", TzFieldType.False, TzCriteriaFilter.costCenterIsMethod)]
		isMethod = 0,

		/// <summary>
		/// Cost center is parent in tree
		/// </summary>
		[TzField("isParent", TzFieldType.False, TzCriteriaFilter.costCenterIsParent)]
		isParent = 1,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		Method = isMethod,
		// Buchungsmasken (015): die gewählte Kostenstelle ist eine Methode
		HasMethod = isMethod,
		#endregion
    }
}
