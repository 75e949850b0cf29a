using ObbenixLogLib;

namespace IxtaVik
{
	/// <summary>Record-/Table filter for filtering instances of <see cref="TzRecord"/>, that are located in the database table 'ai_transaction_link'.</summary><remarks>Auto-generated summary.</remarks>
	[TzSetupTable(TzTable.TransactionLink)]
	public enum TzTransactionLinkFilter // : int
	{
		/// <summary>Transaction link unique identifier</summary>
		[TzDescription("Transaction link unique identifier", TzRequieredState.requiered)]
		[TzField("transactionLinkID", TzFieldType.Guid)]
		transactionLinkID,

		/// <summary>Link to origin transaction</summary>
		[TzDescription("Link to origin transaction", TzRequieredState.requiered)]
		[TzField("originTransactionFID", TzFieldType.Guid)]
		[TzJoin(TzTransactionFilter.transactionID, TzRemoveConstraint.Auto)]
		originTransactionFID,

		/// <summary>Link to linked transaction</summary>
		[TzDescription("Link to linked transaction", TzRequieredState.requiered)]
		[TzField("linkedTransactionFID", TzFieldType.Guid)]
		[TzJoin(TzTransactionFilter.transactionID, "LinkedTran", TzRemoveConstraint.Auto)]
		linkedTransactionFID,
	}

	/// <summary>Filter for combination of fields from <see cref="TzTransactionLink"/> or joined or combined
	/// tables, which can be referenced only in QueryRecordTable(), ExportTable() and
	/// ReportQuery() operations.</summary><remarks>Auto-generated summary.</remarks>
	[TzSetupTable(TzTable.TransactionLink, true)]
	public enum TzTransactionLinkFrnFilter // : int
	{
		/// <summary>Foreign key field 'clientFID' (of type 'fkField') of the table 'ai_transaction' of referenced 
		/// record of <see cref="TzTransactionLink"/>.</summary>
		[TzReference("clientFID", TzTransactionLinkFilter.originTransactionFID, TzTransactionFrnFilter.clientFID)]
		clientFID,

		/// <summary>Foreign key field 'clientFID2' (of type 'fkField') of the table 'ai_transaction' of referenced 
		/// record of <see cref="TzTransactionLink"/>.</summary>
		[TzReference("clientFID2", TzTransactionLinkFilter.linkedTransactionFID, TzTransactionFrnFilter.clientFID)]
		clientFID2,

		/// <summary>Foreign key field 'fiscalYearFID' (of type 'fkField') of the table 'ai_transaction' of referenced 
		/// record of <see cref="TzTransactionLink"/>.</summary>
		[TzReference("originFiscalYearFID", TzTransactionLinkFilter.originTransactionFID, TzTransactionFilter.fiscalYearFID)]
		originFiscalYearFID,

		/// <summary>Foreign key field 'fiscalYearFID2' (of type 'fkField') of the table 'ai_transaction' of referenced 
		/// record of <see cref="TzTransactionLink"/>.</summary>
		[TzReference("linkedFiscalYearFID", TzTransactionLinkFilter.linkedTransactionFID, TzTransactionFilter.fiscalYearFID)]
		linkedFiscalYearFID,

		/// <summary>Foreign key field 'docDate' (of type 'date') of the table 'ai_transaction' of referenced 
		/// record of <see cref="TzTransactionLink"/>.</summary>
		[TzReference("originDocDate", TzTransactionLinkFilter.originTransactionFID, TzTransactionFilter.docDate)]
		originDocDate,

		/// <summary>Foreign key field 'docDate' (of type 'date') of the table 'ai_transaction' of referenced 
		/// record of <see cref="TzTransactionLink"/>.</summary>
		[TzReference("linkedDocDate", TzTransactionLinkFilter.linkedTransactionFID, TzTransactionFilter.docDate)]
		linkedDocDate,
	}

}
