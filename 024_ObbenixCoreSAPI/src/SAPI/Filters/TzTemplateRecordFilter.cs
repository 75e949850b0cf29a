using ObbenixLogLib;

namespace IxtaVik
{
	/// <summary>Record-/Table filter for filtering instances of <see cref="TzRecord"/>, that are located in the database table 'ai_template_record'.</summary><remarks>Auto-generated summary.</remarks>
	[TzSetupTable(TzTable.TemplateRecord)]
	public enum TzTemplateRecordFilter // : int
	{
		/// <summary>Filter for a 'templateRecordID' field of type 'guid'.</summary>
		[TzField("templateRecordID", TzFieldType.Guid)]
		templateRecordID,

		/// <summary>Filter for foreign key field 'templateFID'.</summary>
		[TzExportField(TzExportFieldKind.AlwaysExportable)]
		[TzCoincedenceField()]
		[TzField("templateFID", TzFieldType.Guid)]
		[TzJoin(TzTemplateFilter.templateID, TzRemoveConstraint.Auto)]
		templateFID,

		/// <summary>Filter for a 'sessionIndex' field of type 'integer'.</summary>
		[TzField("sessionIndex", TzFieldType.Integer1m)]
		sessionIndex,

		/// <summary>Filter for a 'orderID' field of type 'integer'.</summary>
		[TzCoincedenceField()]
		[TzField("orderID", TzFieldType.Integer1m)]
		orderID,

		/// <summary>Filter for a 'controlID' field of type 'integer'.</summary>
		[TzField("controlID", TzFieldType.Integer1m)]
		controlID,

		/// <summary>Filter for a 'controlValue' field of type 'string'.</summary>
		[TzField("controlValue", TzFieldType.String, 1, 128)]
		controlValue,

		/// <summary>Filter for a 'actionID' field of type 'integer'.</summary>
		[TzField("actionID", TzFieldType.Integer1m)]
		actionID,
	}

	/// <summary>Filter for combination of fields from <see cref="TzTemplateRecord"/> or joined or combined
	/// tables, which can be referenced only in QueryRecordTable(), ExportTable() and
	/// ReportQuery() operations.</summary><remarks>Auto-generated summary.</remarks>
	[TzSetupTable(TzTable.TemplateRecord, true)]
	public enum TzTemplateRecordFrnFilter // : int
	{
		/// <summary>Foreign key field 'clientFID' (of type 'addresses') of the table 'ai_template' of referenced 
		/// record of <see cref="TzTemplateRecord"/>.</summary>
		[TzReference("clientFID", TzTemplateRecordFilter.templateFID , TzTemplateFilter.clientFID)]
		clientFID,

		/// <summary>Foreign key field 'tempalteTypeFID' (of type 'fkField') of the table 'ai_template' of referenced 
		/// record of <see cref="TzTemplateRecord"/>.</summary>
		[TzReference("tempalteTypeFID", TzTemplateRecordFilter.templateFID , TzTemplateFilter.transactionTypeFID)]
		tempalteTypeFID,
	}

}
