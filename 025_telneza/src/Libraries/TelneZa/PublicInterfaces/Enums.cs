namespace TelneZa
{
	/// <summary>
	/// What types of bank accounts are posssible / known?
	/// </summary>
	public enum TzBankAccountType
	{
		/// <summary>
		/// Not yet set
		/// </summary>
		None,
		/// <summary>
		/// Account with an bank
		/// </summary>
		BankAccount,
		/// <summary>
		/// Account with the Post, only able for payment slips, e-banking
		/// </summary>
		PostalAccount,
		/// <summary>
		/// Account without a bank or the post
		/// </summary>
		GLAccount,
	}

	/// <summary>
	/// Describes the different types of accounts which are available.
	/// </summary>
	public enum TzAccountTypeEnum
	{
		/// <summary>
		/// No account was selected
		/// </summary>
		None = 0,
		/// <summary>
		/// Accounts which manage data about asset. In the widest sense, these are all assets of a company.
		/// </summary>
		Assets = 1,
		/// <summary>
		/// Liabilities of a company
		/// </summary>
		Liabilities = 2,
		/// <summary>
		/// Income accounts of a company
		/// </summary>
		Revenue = 3,
		/// <summary>
		/// Expense accounts of a company
		/// </summary>
		Cost = 4,
	}
}
