using ObbenixLogLib;

namespace IxtaVik
{
	/// <summary>Record-/Table filter for filtering instances of <see cref="TzRecord"/>, that are located in the database table 'ai_template_settings'.</summary><remarks>Auto-generated summary.</remarks>
	[TzSetupTable(TzTable.TemplateSettings)]
	public enum TzTemplateSettingsFilter // : int
	{
		/// <summary>Filter for a 'templateSettingsID' field of type 'guid'.</summary>
		[TzField("templateSettingsID", TzFieldType.Guid)]
		templateSettingsID,

		/// <summary>Filter for a 'userFID' field of type 'integer'.</summary>
		[TzField("userFID", TzFieldType.Integer1m)]
		[TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Auto)]
		userFID,

		/// <summary>Filter for foreign key field 'clientFID'.</summary>
		[TzCoincedenceField()]
		[TzField("clientFID", TzFieldType.Integer1m)]
		[TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
		clientFID,

		/// <summary>Filter for a 'typeFID' field of type 'integer'.</summary>
		[TzField("typeFID", TzFieldType.Integer0)]
		typeFID,

		/// <summary>Filter for a 'name' field of type 'string'.</summary>
		[TzCoincedenceField()]
		[TzField("name", TzFieldType.String, 1, 128)]
		name,

		/// <summary>Filter for a 'body' field of type 'string'.</summary>
		[TzField("body", TzFieldType.String)]
		body,
	}

}
