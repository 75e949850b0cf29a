using ObbenixLogLib;

namespace IxtaVik
{
	/// <summary>Record-/Table filter for filtering instances of <see cref="TzRecord"/>, that are located in the database table 'ai_template'.</summary><remarks>Auto-generated summary.</remarks>
	[TzSetupTable(TzTable.Template)]
	public enum TzTemplateFilter // : int
	{
		/// <summary>Filter for a 'templateID' field of type 'guid'.</summary>
		[TzField("templateID", TzFieldType.Guid)]
		templateID,

		/// <summary>Filter for a 'transactionTypeFID' field of type 'integer'.</summary>
		[TzCoincedenceField()]
		[TzField("transactionTypeFID", TzFieldType.Integer1m)]
		transactionTypeFID,

		/// <summary>Filter for a 'clientFID' field of type 'integer'.</summary>
		[TzCoincedenceField()]
		[TzField("clientFID", TzFieldType.Integer1m)]
		[TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
		clientFID,

		/// <summary>Filter for a 'code' field of type 'string'.</summary>
		[TzCoincedenceField()]
		[TzField("code", TzFieldType.String, 1, 22)]
		code,

		/// <summary>Filter for a 'description' field of type 'string'.</summary>
		[TzField("description", TzFieldType.String, 0, 128)]
		description,
	}

}
