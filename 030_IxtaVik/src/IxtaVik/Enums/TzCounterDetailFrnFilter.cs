using System;

namespace IxtaVik
{
	[TzSetupTable(TzTable.CounterDetail, true)]
	public enum TzCounterDetailFrnFilter
	{
		/// <summary>
		/// Client FID filter
		/// </summary>
		[TzReference("clientFID", TzCounterDetailFilter.coaTreeViewFID, TzCOATreeViewFrnFilter.clientFID)]
		clientFID = 0,

		/// <summary>
		/// COA FID filter
		/// </summary>
		[TzReference("coaFID", TzCounterDetailFilter.coaTreeViewFID, TzCOATreeViewFilter.coaFID)]
		coaFID = 1,

		/// <summary>
		/// Type filter
		/// </summary>
		[TzReference("type", TzCounterDetailFilter.coaTreeViewFID, TzCOATreeViewFilter.type)]
		type = 2,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		CounterDetailCOAID = coaFID,
		COAFID = coaFID,
		ClientFID = clientFID,
		Type = type,
		coaBook = type,
		#endregion
    }
}
