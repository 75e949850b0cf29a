/*
 * Describes the DefaultText table's columns as enum members. Each member carries its column name,
 * field type, a description with its required state, and marker attributes. clientFID also joins
 * to TzClientFilter.clientID. clientFID, jokerTypeFID and textIndex carry TzCoincedenceField, and
 * the last three columns carry TzDefaultField.
 */
namespace IxtaVik
{
    using System;

    [TzSetupTable((object)TzTable.DefaultText)]
	public enum TzDefaultTextFilter
	{
		[TzField("defaultTextID", TzFieldType.Guid, new object[] { })]
		[TzDescription("DefaultText unique identifier", TzRequieredState.requiered)]
		defaultTextID = 0,
		[TzField("clientFID", TzFieldType.Integer1m, new object[] { }), TzCoincedenceField, TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
		[TzDescription("Link to Client", TzRequieredState.optional)]
		clientFID = 1,
		[TzField("jokerTypeFID", TzFieldType.Integer1m, new object[] { }), TzCoincedenceField, TzDefaultField]
		[TzDescription("Type of joker(Invoice = 1, Payment = 2, PaymentRun = 3, ESR = 4, DTA = 5, EZAG = 6, LSV = 7)", TzRequieredState.requiered)]
		jokerTypeFID = 2,
		[TzField("textIndex", TzFieldType.Integer1m, new object[] { }), TzCoincedenceField, TzDefaultField]
		[TzDescription("Contain index of text within current joker type", TzRequieredState.requiered)]
		textIndex = 3,
		[TzField("text", TzFieldType.String, 1, 64), TzDefaultField]
		[TzDescription("Default text", TzRequieredState.optional)]
		text = 4,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		DefaultsClientID = clientFID,
		/// <summary>
		/// JokerType, Text and TextIndexNumber add no columns, because each holds the value of the
		/// member it names. Text and text differ only in case, and both equal 4.
		/// </summary>
		JokerType = jokerTypeFID,
		Text = text,
		TextIndexNumber = textIndex,
		#endregion
	}
}
