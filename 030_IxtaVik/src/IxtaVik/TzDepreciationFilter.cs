/*
 * Describes the Depreciation table's columns: an integer id, a client link joined to
 * TzClientFilter.clientID, a localized name and a decimal rate. The region below adds only aliases
 * that reuse existing values, so the table still has four columns, numbered 0 to 3.
 */
namespace IxtaVik
{
    using System;

    [TzSetupTable((object)TzTable.Depreciation)]
	public enum TzDepreciationFilter
	{
		[TzField("depreciationID", TzFieldType.Integer1m, new object[] { })]
		[TzDescription("Depreciation unique identifier", TzRequieredState.requiered)]
		depreciationID = 0,
		[TzField("clientFID", TzFieldType.Integer1m, new object[] { }), TzCoincedenceField, TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
		[TzDescription("Link to Client", TzRequieredState.optional)]
		clientFID = 1,
		[TzField("name", TzFieldType.String, 1, 0x16), TzCoincedenceField, TzLocalizationAttribute(7900, "name", null)]
		[TzDescription("Depreciation name", TzRequieredState.requiered)]
		name = 2,
		[TzField("rate", TzFieldType.Decimal0, new object[] { })]
		[TzDescription("Depreciation rate", TzRequieredState.requiered)]
		rate = 3,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		ClientFID = clientFID,
		/// <summary>
		/// tDepreciationCls, ADUserFID, ClientID, clientID and ClientFID all equal clientFID (1). A
		/// value converted back to a name may therefore come out as any of these six.
		/// </summary>
		tDepreciationCls = clientFID,
		ADUserFID = clientFID,
		ClientID = clientFID,
		DepreciationName = name,
		FID = depreciationID,
		ID = depreciationID,
		clientID = clientFID,
		depreciationName = name,
		tDepreciationFID = depreciationID,
		#endregion
	}
}
