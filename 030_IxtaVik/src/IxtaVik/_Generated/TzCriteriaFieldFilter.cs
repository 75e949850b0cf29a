/*
 * Maps the CriteriaField setup table to an int enum: a Guid key, a Guid link to a data view,
 * integer links to fiscal year and client, an item reference, and stored values with three boolean
 * flags. The aliases at the end reuse the same numbers under further names.
 */
using System;

namespace IxtaVik
{


#pragma warning disable 618



	[TzSetupTable(TzTable.CriteriaField)]
	public enum TzCriteriaFieldFilter
	{
		[TzField("criteriaFieldID", TzFieldType.Guid)]
	
		criteriaFieldID = 0,

		[TzField("dataViewFID", TzFieldType.Guid)]
		[TzJoin(TzDataViewFilter.dataViewID, TzRemoveConstraint.Auto)]
		dataViewFID = 1,

		[TzField("fiscalYearFID", TzFieldType.Integer1m)]
		[TzJoin(TzFiscalYearFilter.fiscalYearID, TzRemoveConstraint.Auto)]
		fiscalYearFID = 2,

		[TzField("clientFID", TzFieldType.Integer1m)]
		[TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
		clientFID = 3,

		[TzField("itemFID", TzFieldType.Integer1m)]
	
		itemFID = 4,

		/// <summary>
		/// firstValue, lastValue and singleValue each allow 0 to 256 characters.
		/// </summary>
		[TzField("firstValue", TzFieldType.String, 0, 256)]
	
		firstValue = 5,

		[TzField("lastValue", TzFieldType.String, 0, 256)]
	
		lastValue = 6,

		[TzField("singleValue", TzFieldType.String, 0, 256)]
	
		singleValue = 7,

		/// <summary>
		/// isEqual uses TzFieldType.True, while isInverted and isEmpty use False.
		/// </summary>
		[TzField("isEqual", TzFieldType.True)]
	
		isEqual = 8,

		[TzField("isInverted", TzFieldType.False)]
	
		isInverted = 9,

		[TzField("isEmpty", TzFieldType.False)]
	
		isEmpty = 10,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		FIELDclientFID = clientFID,
		FIELDfiscalYearFID = fiscalYearFID,
		ClientFID = clientFID,
		FIELDdataViewID = dataViewFID,
		FiscalYearFID = fiscalYearFID,
		Guid = criteriaFieldID,
		DataViewFID = dataViewFID,
		FieldOrKeyFID = itemFID,
		#endregion
	}
}
