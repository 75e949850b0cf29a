using System;
using IxtaVik;

// Account TAF
namespace ATM
{
	#region Account
    /// <summary>
    /// Account TAF bank type.
    /// </summary>
	public enum TAFBAccType
	{ 
        /// <summary>
        /// Normal bank account.
        /// </summary>
		Normal, 
        /// <summary>
        /// Literal bank account.
        /// </summary>
        Literal,
        /// <summary>
        /// Post-Check account.
        /// </summary>
		PostCheck 
	};

    /// <summary>
    /// Account data field indices.
    /// </summary>
	public enum TAFBAccEnum
	{
        /// <summary>
        /// Account ID (chart of accounts ID).
        /// </summary>
		[TAFFieldAttribute(IxtaVik.TzBankAccountFrnFilter.AccID, typeof(string))]
		AccId = 0, 
        /// <summary>
        /// Bank account ID.
        /// </summary>
		[TAFFieldAttribute(IxtaVik.TzBankAccountFilter.BankAccount, typeof(string))]
		BnkAc, 
        /// <summary>
        /// Bank ID.
        /// </summary>
		[TAFFieldAttribute(IxtaVik.TzBankAccountFrnFilter.BankID, typeof(string))]
		BnkId, 
        /// <summary>
        /// Bank code.
        /// </summary>
		[TAFFieldAttribute(typeof(string))]
		BnkNr, 
        /// <summary>
        /// Bank account type.
        /// </summary>
		[TAFFieldAttribute(typeof(int))]
		Type
	};
	#endregion

	#region Posting transaction
	public enum TAFBkEnum
	{ 
        /// <summary>
        /// Account ID.
        /// </summary>
		[TAFFieldAttribute(IxtaVik.TzPostingFrnFilter.AccID, typeof(string), "Kto")]
		AccId = 0, 
        /// <summary>
        /// Posting type.
        /// </summary>
		[TAFFieldAttribute(typeof(int), "BTyp")] 
		BType, 
        [TAFFieldAttribute(IxtaVik.TzPostingFrnFilter.CostAcc ,typeof(string), "GKto")] 
		CAcc,
        [TAFFieldAttribute(typeof(int), "KIdx", "Kldx")] 
		CIdx, 
        [TAFFieldAttribute(IxtaVik.TzPostingFilter.TxtMarker ,typeof(string))]
		Code,
        [TAFFieldAttribute(IxtaVik.TzPostingFrnFilter.PostingDate, typeof(System.DateTime), "Datum")]
		Date, 
		[TAFFieldAttribute(typeof(int), "Flag")] 
		Flags, 
        [TAFFieldAttribute(typeof(string))]  
		MkKstB, 
		[TAFFieldAttribute(typeof(int))] 
		MkTxB,
        [TAFFieldAttribute(typeof(bool))] 
		NetIn,
		[TAFFieldAttribute(typeof(bool))] 
		OnlyLW,
        [TAFFieldAttribute(IxtaVik.TzPostingFrnFilter.OpID, typeof(string))] 
		OpId,
		[TAFFieldAttribute(typeof(long))] 
		PkKey,
        [TAFFieldAttribute(IxtaVik.TzPostingFilter.Quote, typeof(decimal))]
		Quote,
        [TAFFieldAttribute(IxtaVik.TzPostingFilter.Rate, typeof(decimal))]
		Rate,
		[TAFFieldAttribute(IxtaVik.TzPostingFrnFilter.TaxID, typeof(string), "SId", "Sld")] 
		TaxId,
        /// <summary>
        /// Text field 1.
        /// </summary>
		[TAFFieldAttribute(IxtaVik.TzPostingFilter.Text1, typeof(string), "Tx1")] 
		Text, 
        /// <summary>
        /// Text field 2.
        /// </summary>
		[TAFFieldAttribute(typeof(string), "Tx2")] 
        Text2,
		[TAFFieldAttribute(typeof(int), "SIdx", "Sldx")]
		TIdx, 
		[TAFFieldAttribute(typeof(bool), "S/H")]
		Type, 
		[TAFFieldAttribute(IxtaVik.TzPostingFrnFilter.ValueBT, typeof(decimal))]
        ValBt, 
		[TAFFieldAttribute(IxtaVik.TzPostingFrnFilter.ValueBTFW, typeof(decimal))]
        ValBtFW, 
		[TAFFieldAttribute(IxtaVik.TzPostingFilter.CurrencyValue, typeof(decimal), "FW-Betrag")] 
		ValFW, 
		[TAFFieldAttribute(IxtaVik.TzPostingFilter.NetValue, typeof(decimal), "Netto")] 
		ValNt,
        [TAFFieldAttribute(IxtaVik.TzPostingFilter.TaxValue, typeof(decimal), "Steuer")] 
		ValTx,
        [TAFFieldAttribute(IxtaVik.TzPostingFrnFilter.ID, typeof(long), "Blg")] 
		BlgNr,
        [TAFFieldAttribute(typeof(string))] 
		Grp,
        [TAFFieldAttribute(typeof(int), "MTyp")] 
		MType, 
		[TAFFieldAttribute(typeof(int))] 
		Orig
	};
	#endregion

	#region Posting transaction
	public enum TAFBlgEnum
	{
		[TAFFieldAttribute(IxtaVik.TzTransactionFilter.PostingID, typeof(long), "Blg")]
		BlgNr = 0,
		[TAFFieldAttribute(typeof(long))]
		GFNr,
        [TAFFieldAttribute(typeof(string))]
		Grp, 
        [TAFFieldAttribute(IxtaVik.TzTransactionFilter.PostingDate, typeof(DateTime), "Datum")]
		Date,
        /// <summary>
        /// 0 - banking transaction
        /// 1 - purchse invoice transaction
        /// 2 - sales invoice transaction
        /// </summary>
		[TAFFieldAttribute(typeof(int))]
		MType, 
        /// <summary>
        /// 0 - Financial Accounting
        /// 1 - Debtors
        /// 2 - Creditors
        /// 3 - other
        /// </summary>
		[TAFFieldAttribute(typeof(int))]                
		Orig 
	};
	/// <summary>
	/// Indicates (existing) source of posting transaction.
	/// </summary>
	public enum TAFBlgOrig {  FibuNT, DebiNT, KrediNT, Other };

	/// <summary>
	/// Posting transaction type.
	/// </summary>
	public enum TAFBkType { Debit, Credit };
	/// <summary>
	/// Posting transaction flags.
	/// </summary>
	public enum TAFBkFlags
    {   FirstOne = 0x0001,
        /// <summary>
        /// 'Verstecktes Feld'
        /// </summary>
        Hidden = 0x0010,
        /// <summary>
        /// 'ReturnStorno'
        /// </summary>
        Return = 0x0020
    };
	#endregion

	#region Text
	public enum TAFBTextEnum { [TAFFieldAttribute(typeof(string))] TxtId = 0, [TAFFieldAttribute(typeof(string))]Text };

	#endregion
}
