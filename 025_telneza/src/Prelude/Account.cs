/*
 * Account row holding an account's settings, its stored balances and figures, and a link to its
 * place in the chart-of-accounts tree. The four fill methods ask a manager for the balance in both
 * amounts and copy the results into Balance and BalanceFC only when the call reports success. A
 * failed or throwing call therefore leaves the previous values in place. Two overloads use
 * TzCommandError with a TzClientManager and two use plain int codes with an IManager, and none of
 * them lets an exception escape. Reset gives the row a fresh, empty tree view.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("16D5863B-D754-4947-BB8E-B083F0AE3605")]
	[ComVisible(true)]
	[Map("Account")]
	public class Account : TzDataRow<int>, IAccount
	{
		#region Properties

		/// <summary>
		/// Adds nothing to the base ID; the override only carries this row's Map name.
		/// </summary>
		[Map("accountID")]		public override int ID { get { return base.ID; } set	{ base.ID = value; } }
		[Map("accTypeFID")]		public int AccTypeFID							{ get; set;	}
		[Map("vatFID")]			public int VatFID								{ get; set;	}
		[Map("costCenterFID")]	public int CostCenterFID						{ get; set;	}
		[Map("currencyFID")]	public int CurrencyFID							{ get; set;	}
		[Map("code")]			public string Code								{ get; set;	}
		[Map("name")]			public string Name								{ get; set;	}
		[Map("isMoneyAcc")]		public bool IsMoneyAcc							{ get; set;	}
		[Map("noAccDetails")]	public bool NoAccDetails						{ get; set;	}
		[Map("isCcRequired")]	public bool IsCcRequired						{ get; set;	}
		[Map("noZeroPrint")]	public bool NoZeroPrint							{ get; set;	}
		[Map("noDirectPosting")]public bool NoDirectPosting						{ get; set;	}
		[Map("isInactiv")]		public bool IsInactiv							{ get; set;	}

		[Map("startingBalance")]  	public decimal StartingBalance				{ get; set;	}
		[Map("startingBalanceFC")]	public decimal StartingBalanceFC			{ get; set;	}
		[Map("balance")]		  	public decimal Balance						{ get; set;	}
		[Map("balanceFC")]			public decimal BalanceFC					{ get; set;	}

		[Map("noAccBalance")]		public bool NoAccBalance					{ get; set;	}
		[Map("inclInValuation")]	public bool InclInValuation					{ get; set;	}

		/// <summary>
		/// These figures have internal setters, so code outside the assembly can read them but only
		/// code inside it can fill them.
		/// </summary>
		[Map("debitAmount")]		public decimal DebitAmount					{ get; internal set;	}
		[Map("creditAmount")]		public decimal CreditAmount					{ get; internal set;	}
		[Map("accTypeName")]		public string AccountTypeName				{ get; internal set;	}

		[Map("currencyRate")]		public decimal CurrencyRate					{ get; internal set; }
		[Map("currencyUnit")]		public decimal CurrencyUnit					{ get; internal set; }

		[Map("currencyCode")]		public string CurrencyCode					{ get; internal set; }
		[Map("vatCode")]			public string VATCode						{ get; internal set; }
		[Map("costCenterCode")]		public string CostCenterCode				{ get; internal set; }

		[Map("postingsCount")]		public int PostingsCount					{ get; internal set; }
		[Map("debitPostingsCount")]	public int DebitPostingsCount				{ get; internal set; }
		[Map("creditPostingsCount")]public int CreditPostingsCount				{ get; internal set; }

		/// <summary>
		/// Replaced by a new empty instance in Reset, and shown to COM callers through the
		/// read-only IAccount.COATreeView below.
		/// </summary>
		[MapHide]
		public COATreeView COATreeView { get; internal set; }

		#endregion

		#region IAccount implementation

		[MapHide]
		ICOATreeView IAccount.COATreeView { get { return this.COATreeView; } }

		#endregion

		#region Methods
		
		/// <summary>
		/// Success is TzCommandError.NONE. Any other code is returned as it is and leaves Balance
		/// and BalanceFC untouched. An exception from the manager, including the one a null manager
		/// causes, becomes INTERNAL_API_EXCEPTION.
		/// </summary>
		public TzCommandError FillBalances(TzClientManager manager)
		{
			try
			{
				decimal balance = 0;
				decimal balanceFC = 0;
				TzCommandError result = manager.GetAccountBalance(this, out balance, out balanceFC);
				if (result == TzCommandError.NONE)
				{
					this.Balance = balance;
					this.BalanceFC = balanceFC;
				}
				return result;
			}
			catch (Exception)
			{
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		
		/// <summary>
		/// Works like FillBalances but asks for the balance as of the given date, so afterwards
		/// Balance holds that date's figure rather than the current one.
		/// </summary>
		public TzCommandError FillBalancesByDate(TzClientManager manager, DateTime date)
		{
			try
			{
				decimal balance = 0;
				decimal balanceFC = 0;
				TzCommandError result = manager.GetAccountBalanceByDate(this, date, out balance, out balanceFC);
				if (result == TzCommandError.NONE)
				{
					this.Balance = balance;
					this.BalanceFC = balanceFC;
				}
				return result;
			}
			catch (Exception)
			{
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// The int-coded form for IManager: 0 counts as success, any other code is passed back
		/// unchanged, and a caught exception becomes 9.
		/// </summary>
		public int FillBalances(IManager manager)
		{
			try
			{
				decimal balance = 0;
				decimal balanceFC = 0;
				int result = manager.GetAccountBalance(this, out balance, out balanceFC);
				if (result == 0)
				{
					this.Balance = balance;
					this.BalanceFC = balanceFC;
				}
				return result;
			}
			catch (Exception)
			{
				return 9;
			}
		}

		/// <summary>
		/// Date-based form of the int overload, with the same rule that only a 0 result overwrites
		/// the two balances.
		/// </summary>
		public int FillBalancesByDate(IManager manager, DateTime date)
		{
			try
			{
				decimal balance = 0;
				decimal balanceFC = 0;
				int result = manager.GetAccountBalanceByDate(this, date, out balance, out balanceFC);
				if (result == 0)
				{
					this.Balance = balance;
					this.BalanceFC = balanceFC;
				}
				return result;
			}
			catch (Exception)
			{
				return 9;
			}
		}

		/// <summary>
		/// The tree view is replaced before base.Reset runs, so a reset account starts with an
		/// empty tree view instead of the old one.
		/// </summary>
		public override void Reset()
		{
			this.COATreeView = new COATreeView();
			base.Reset();
		}
		/// <summary>
		/// A null part joins as empty text, so Code "1000" and Name "Cash" give "1000 - Cash", and
		/// a null Code gives " - Cash".
		/// </summary>
		public override string ToString()
		{
			return Code + " - " + Name;
		}
		#endregion
	}
}
