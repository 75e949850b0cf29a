namespace TelneZa
{
	/// <summary>
	/// Common field names for bank sync files
	/// </summary>
	public static class TzBankSyncColumnsNames
	{
		/// <summary>
		/// French version must contain this column name
		/// </summary>
		public const string FrenchBankNameColumnName = "Banque/établissement";
	}
}
