/*
 * Bank account row that links an account and a bank by their IDs and holds the IBAN, account
 * number and credit line. AccountCode, BankCode and CurrencyCode can be set only inside the
 * assembly. BankAccountType is a typed view over BankAccountTypeFID, not a separate value.
 */
using System.Runtime.InteropServices;

namespace TelneZa
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("6E8A8AFF-57B0-4E55-9DEA-C7447E3350F8")]
	[ComVisible(true)]
	[Map("BankAccount")]
	public class BankAccount : TzDataRow<int>, IBankAccount
	{
		#region Properties

		[Map("bankAccountID")]	public override int ID { get { return base.ID; } set { base.ID = value; } }
		[Map("name")]			public string Name { get; set; }
		[Map("iban")]			public string Iban { get; set; }
		[Map("accountNum")]		public string AccountNum { get; set; }
		[Map("creditLine")]		public decimal CreditLine { get; set; }
		[Map("accountFID")]		public int AccountFID { get; set; }
		[Map("bankFID")]		public int BankFID { get; set; }
		[Map("bankAccountTypeFID")] public int BankAccountTypeFID { get; set; }
		[Map("accountCode")]	public string AccountCode { get; internal set; }
		[Map("bankCode")]		public string BankCode { get; internal set; }
		[Map("currencyCode")]	public string CurrencyCode { get; internal set; }

		/// <summary>
		/// Reading casts the stored int straight to TzBankAccountType, and writing stores the
		/// enum's int. There is no range check, so an ID the enum does not define still passes both
		/// ways unchanged.
		/// </summary>
		[MapHide]
		public TzBankAccountType BankAccountType 
		{ 
			get { return (TzBankAccountType)this.BankAccountTypeFID; }
			set { this.BankAccountTypeFID = (int)value; }
		}
			
		
		#endregion

		#region Methods
		
		public override string ToString()
		{
			return Name;
		}
		#endregion
	}
}
