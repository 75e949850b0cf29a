using ObbenixLogLib;

namespace IxtaVik
{
	using IxtaVik.Encryption;

	/// <summary>Record-/Table filter for filtering instances of <see cref="TzRecord"/>, that are located in the database table 'test_test2'.</summary><remarks>Auto-generated summary.</remarks>
	[TzSetupTable(TzTable.TestTable2)]
	public enum TzTestTable2Filter // : int
	{
		/// <summary>Filter for a 'testTable2ID' field of type 'integer'.</summary>
		[TzField("testTable2ID", TzFieldType.Integer1m)]
		testTable2ID,

		/// <summary>Filter for a 'clientFID' field of type 'integer'.</summary>
		[TzField("clientFID", TzFieldType.Integer1m)]
		clientFID,

		/// <summary>Filter for a 'settingsField1' field of type 'string'.</summary>
		[TzField("settingsField1", TzFieldType.String)]
	    [EncryptedField(TzTestTable2Filter.clientFID)]
		settingsField1,

		/// <summary>Filter for a 'settingsField2' field of type 'string'.</summary>
		[TzField("settingsField2", TzFieldType.String)]
	    [EncryptedField(TzTestTable2Filter.clientFID)]
		settingsField2,
	}


}
