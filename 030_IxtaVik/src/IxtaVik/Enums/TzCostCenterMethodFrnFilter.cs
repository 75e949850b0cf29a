namespace IxtaVik
{
	[TzSetupTable(TzTable.CostCenterMethod, true)]
	public enum TzCostCenterMethodFrnFilter
	{
		// Child client FID - for filtering
		[TzReference("clientFID", TzCostCenterMethodFilter.costCenterChildFID, TzCostCenterFilter.clientFID)]
		clientFID = 0,

		/// <summary>
		/// Child costcenter name
		/// </summary>
		[TzReference("name", TzCostCenterMethodFilter.costCenterChildFID, TzCostCenterFilter.name)]
		costCenterChildName = 1,

		/// <summary>
		/// Child costcenter code
		/// </summary>
		[TzReference("code", TzCostCenterMethodFilter.costCenterChildFID, TzCostCenterFilter.code)]
		costCenterChildCode = 2,

		/// <summary>
		/// Child costcenter comment
		/// </summary>
		[TzReference("comment", TzCostCenterMethodFilter.costCenterChildFID, TzCostCenterFilter.comment)]
		costCenterChildComment = 3,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		ChildCostCenter = costCenterChildName,
		ClientFID = clientFID,
		MasterCostCenterWorkgroupFID = clientFID,
		clientID = clientFID,
		#endregion
		// Namen im Kostenstellen-Formular von 015 (CCElementForm): Code und Name der verteilten Kostenstelle
		CostCenter_Code = costCenterChildCode,
		CostCenter_Name = costCenterChildName,
    }
}
