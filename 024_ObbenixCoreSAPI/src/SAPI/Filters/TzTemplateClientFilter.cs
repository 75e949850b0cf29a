using ObbenixLogLib;

namespace IxtaVik
{
	/// <summary>Record-/Table filter for filtering instances of <see cref="TzRecord"/>, that are located in the database table 'ai_template_client'.</summary><remarks>Auto-generated summary.</remarks>
	[TzSetupTable(TzTable.TemplateClient)]
	public enum TzTemplateClientFilter // : int
	{
		/// <summary>Filter for a 'code' field of type 'string'.</summary>
		[TzField("code", TzFieldType.String, 0, 10)]
		code,

		/// <summary>Filter for a 'name' field of type 'string'.</summary>
		[TzField("name", TzFieldType.String, 1, 100)]
		name,

		/// <summary>Filter for a 'clientGUID' field of type 'guid'.</summary>
		[TzField("clientGUID", TzFieldType.Guid)]
		clientGUID,

		/// <summary>Filter for a 'fiscalYearFrom' field of type 'date'.</summary>
		[TzField("fiscalYearFrom", TzFieldType.Date)]
		fiscalYearFrom,

		/// <summary>Filter for a 'fiscalYearUntil' field of type 'date'.</summary>
		[TzField("fiscalYearUntil", TzFieldType.Date)]
		fiscalYearUntil,

		/// <summary>Filter for a 'isDBClient' field of type 'bool'.</summary>
		[TzField("isDBClient", TzFieldType.False)]
		isDBClient,

		/// <summary>Filter for a 'xmlClient' field of type 'string'.</summary>
		[TzField("xmlClient", TzFieldType.String)]
		xmlClient,

		/// <summary>Filter for a 'dbID' field of type 'string'.</summary>
		[TzField("dbID", TzFieldType.String)]
		db,
	}

}
