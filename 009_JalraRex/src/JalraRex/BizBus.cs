/*
 * Recomputes each account's posting totals for every fiscal year and checks them against stored
 * balance rows. CreateBalances builds one TzFiscalYearBalance per fiscal-year row, each holding a
 * TzBalanceItem for every account. It then links each year to the row that follows it in the
 * table, and links asset and liability items to the same account in the next year. Postings fed
 * through FillPostings add to their account and cascade down those links, and they also reach the
 * next year's result item as carry-forward, so binding has to be done before any postings are
 * filled. Compare, FillBalanceRow and GetCompareString match the totals to a balance row through
 * its BalanceItemID.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// This object is used to calculate fiscal year balance.
	/// Create Tree from fiscal year
	/// </summary>
	class TzFiscalYearBalance
	{
		#region Members

		//from database
		private int m_fiscalYearID;
		//balanceID -> balanceItem
		private System.Collections.Hashtable m_balanceItems;
		/// <summary>
		/// Item of this year's result account, taken from the fiscal year's nResultBalanceID
		/// column; other years' items send carry-forward amounts to it.
		/// </summary>
		private TzBalanceItem m_resultBalanceItem;

		//obj
		private TzFiscalYearBalance m_nextFiscalYearBalance;
		#endregion

		#region Constructors

		public TzFiscalYearBalance(TzDataRow drFiscalYear, TzDataTable dtAccount)
		{
			Init(drFiscalYear, dtAccount);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Returns null for an ID with no item, because the Hashtable indexer yields null on a
		/// missing key; callers below use the result without a check, so the ID must exist.
		/// </summary>
		TzBalanceItem this[int itemID]
		{
			get { return m_balanceItems[itemID] as TzBalanceItem; }
		}

		#endregion

		#region Methods

		#region Init
		private void Init(TzDataRow drFiscalYear, TzDataTable dtAccount)
		{
			m_fiscalYearID = drFiscalYear.PKey.IntValue;
			m_balanceItems = new System.Collections.Hashtable();

			foreach (TzDataRow drAccount in dtAccount.Rows)
			{
				// Every fiscal year is built from the same account table, so each year holds an
				// item under every account key; Hashtable.Add throws on a duplicate key.
				m_balanceItems.Add(drAccount.PKey.IntValue, new TzBalanceItem(drAccount, this));
			}
			// -1 means the year has no result item; m_resultBalanceItem then stays null, and the
			// carry-forward branches test for that.
			if (drFiscalYear[TzFiscalYearFilter.nResultBalanceID].IntValue != -1)
				m_resultBalanceItem = this[drFiscalYear[TzFiscalYearFilter.nResultBalanceID].IntValue];
		}
		#endregion

		#region Binds

		/// <summary>
		/// Finds the row that directly follows this year's row in the table's row order, not by any
		/// date: the loop remembers the previous row's key and returns the current key once that
		/// key equals this year's ID. Example: with rows 5, 7, 9, year 7 gives 9, while year 9 runs
		/// off the end and gives -1, as does an ID not in the table.
		/// </summary>
		private int GetNextFiscalYearBalanceID(TzDataTable dtFiscalYear)
		{
			int fiscalYearImmediatelyAfter = -1;
			foreach (TzDataRow dr in dtFiscalYear.Rows)
			{
				if (fiscalYearImmediatelyAfter == m_fiscalYearID)
					return dr.PKey.IntValue;

				fiscalYearImmediatelyAfter = dr.PKey.IntValue;
			}
			return -1;
		}

		/// <summary>
		/// Must run on the first year of the table: BindNextFiscalYear links every later year from
		/// there, and both loops start only from this year's items, relying on recursion to reach
		/// later years. Sequence links must exist before carry-forward is added, since
		/// AddResultCFAmount passes amounts down them.
		/// </summary>
		private void BindFiscalYearBalances(System.Collections.Hashtable htBalances, TzDataTable dtFiscalYears)
		{
			BindNextFiscalYear(htBalances, dtFiscalYears);

			foreach (TzBalanceItem item in m_balanceItems.Values)
			{
				item.BindSequence();
			}
			foreach (TzBalanceItem item in m_balanceItems.Values)
			{
				item.SetResultCFBaslance();
			}
		}

		/// <summary>
		/// Links this year to the next one and recurses, so one call walks the chain to the last
		/// row; the next year must be present in htBalances, because its entry is dereferenced.
		/// </summary>
		public void BindNextFiscalYear(System.Collections.Hashtable htBalances, TzDataTable dtFiscalYears)
		{
			int nextFiscalYearID = GetNextFiscalYearBalanceID(dtFiscalYears);
			if (nextFiscalYearID != -1)
			{
				m_nextFiscalYearBalance = htBalances[nextFiscalYearID] as TzFiscalYearBalance;
				m_nextFiscalYearBalance.BindNextFiscalYear(htBalances, dtFiscalYears);
			}
		}

		#endregion


		#region Filling
		/// <summary>
		/// Books each posting on this year's item for its account; AddAmount then carries it to the
		/// same account in later years and to the next year's result item. Both account IDs must
		/// exist in this year, since the indexer's null result is called directly.
		/// </summary>
		public void FillPostings(System.Data.DataTable dtPosting)
		{
			foreach (System.Data.DataRow row in dtPosting.Rows)
			{
				TzDataRow dr = new TzDataRow(row);
				int accountID = dr[TzPostingFilter.Account_ID].IntValue;
				int costAllocationAccountID = dr[TzPostingFilter.CostAllocationAccount_ID].IntValue;
				decimal amount = dr[TzPostingFilter.Amount].DecimalValue;
				decimal fcAmount = dr[TzPostingFilter.FCAmount].DecimalValue;
				bool isDebit = dr[TzPostingFilter.IsDebit].BooleanValue;

				this[accountID].AddAmount(amount, fcAmount, isDebit);

				const int NO_COSTALLOCATION_ACCOUNT_ID = -1;
				// -1 marks a posting without a cost allocation account, and an allocation onto the
				// posting's own account is skipped so that account is not booked twice; otherwise
				// the allocation amounts go on the same debit or credit side.
				if (costAllocationAccountID != NO_COSTALLOCATION_ACCOUNT_ID && accountID != costAllocationAccountID)
				{
					decimal costAllocationAmount = dr[TzPostingFilter.CostAllocation_Amount].DecimalValue;
					decimal costAllocationFCAmount = dr[TzPostingFilter.CostAllocation_FCAmount].DecimalValue;

					this[costAllocationAccountID].AddAmount(costAllocationAmount, costAllocationFCAmount, isDebit);
				}
			}
		}


		#endregion

		#region Compares
		/// <summary>
		/// The balance row's BalanceItemID is used as the account key of m_balanceItems.
		/// </summary>
		public bool Compare(TzDataRow drBalance)
		{
			return this[drBalance[TzBalanceFilter.BalanceItemID].IntValue].Compare(drBalance);
		}

		public void FillBalanceRow(TzDataRow drBalance)
		{
			this[drBalance[TzBalanceFilter.BalanceItemID].IntValue].FillBalanceRow(drBalance);
		}


		public string GetCompareString(TzDataRow drBalance)
		{
			return this[drBalance[TzBalanceFilter.BalanceItemID].IntValue].GetCompareString(drBalance);
		}
		#endregion

		#region Static


		#region CreateBalances

		/// <summary>
		/// Keys the result by fiscal-year primary key; the table needs at least one row, since
		/// Rows[0] is read and binding starts from that row.
		/// </summary>
		public static System.Collections.Hashtable CreateBalances(TzDataTable dtFiscalYear, TzDataTable dtAccount)
		{
			System.Collections.Hashtable ht = new System.Collections.Hashtable();
			foreach (TzDataRow dr in dtFiscalYear.Rows)
			{
				ht.Add(dr.PKey.IntValue, new TzFiscalYearBalance(dr, dtAccount));
			}
			(ht[dtFiscalYear.Rows[0].PKey.IntValue] as TzFiscalYearBalance).BindFiscalYearBalances(ht, dtFiscalYear);
			return ht;
		}

		#endregion
		#endregion

		#endregion

		#region TzBalanceItem class

		/// <summary>
		/// This object is a balance for account.
		/// Binded to posting amounts
		/// </summary>
		class TzBalanceItem
		{
			#region Members
			//from database
			private int m_accountID;
			/// <summary>
			/// A posting reaches the next year's result item only when that item has the same
			/// account area.
			/// </summary>
			private int m_accAreaID;

			// Amounts groupped in balance's FiscalYears. 
			private int m_numDebit;
			private int m_numCredit;
			private decimal m_debitAmount;
			private decimal m_creditAmount;
			private decimal m_debitFCAmount;
			private decimal m_creditFCAmount;
			/// <summary>
			/// Carry-forward totals filled by AddResultCFAmount: a debit carry-forward lands in the
			/// credit total and a credit one in the debit total.
			/// </summary>
			private decimal m_resultCFCreditAmount;
			private decimal m_resultCFDebitAmount;

			private TzAccountTypeEnum m_accountType;

			// Balance item in succeeding year with same account ID
			private TzBalanceItem m_sequenceBalanceItem;

			/// <summary>
			/// Read from the account row's StartingBalance and not changed by any method here; its
			/// sign picks the side in IsStartingBalanceDebit.
			/// </summary>
			private decimal m_calculatedStartingBalance;


			//obj
			private TzFiscalYearBalance m_parentBalance;
			#endregion

			#region Constructors
			public TzBalanceItem(TzDataRow drAccount, TzFiscalYearBalance parentBalance)
			{
				m_accountID = drAccount[TzAccountFilter.Account_ID].IntValue;
				m_accAreaID = drAccount[TzAccountFrnFilter.AccountArea_ID].IntValue;
				m_accountType = (TzAccountTypeEnum)(drAccount[TzAccountFilter.Type].IntValue);

				m_calculatedStartingBalance = drAccount[TzAccountFilter.StartingBalance].DecimalValue;

				// The parent gives access to this year's result item and the next year's balance
				// through the properties below.
				m_parentBalance = parentBalance;
			}
			#endregion

			#region Properties

			TzBalanceItem ResultBalanceItem
			{
				get { return m_parentBalance.m_resultBalanceItem; }
			}
			TzFiscalYearBalance NextFiscalYearBalance
			{
				get { return m_parentBalance.m_nextFiscalYearBalance; }
			}

			#endregion

			#region Methods
			/// <summary>
			/// Asset accounts (atAcessAct) count a positive starting balance as debit; any other
			/// type counts a negative one as debit. Example: a liability starting at -50 gives
			/// true.
			/// </summary>
			private bool IsStartingBalanceDebit()
			{
				if (m_accountType == TzAccountTypeEnum.atAcessAct)
					return m_calculatedStartingBalance > 0;
				return m_calculatedStartingBalance < 0;
			}
			#region Binds
			public void BindSequence()
			{
				BindSequence(false);
			}

			/// <summary>
			/// Links this item to the item with the same account ID in the next year, and that one
			/// onward to the last year. Only asset and liability items are linked; other types keep
			/// a null sequence, so their postings stay in their own year. The next year must hold
			/// an item under m_accountID, since the found item is called directly.
			/// </summary>
			private void BindSequence(bool isSequence)
			{
				//sequence is binded only for Assets and Liability accounts
				if (m_accountType != TzAccountTypeEnum.atAcessAct &&
					m_accountType != TzAccountTypeEnum.atPassAct)
					return;

				//if exists succeeding fiscal year
				if (NextFiscalYearBalance == null)
					return;

				m_sequenceBalanceItem = NextFiscalYearBalance[m_accountID];
				m_sequenceBalanceItem.BindSequence(true);
			}
			/// <summary>
			/// Sends the absolute starting balance of an asset or liability to the next year's
			/// result item, on the side chosen by IsStartingBalanceDebit; a zero balance, a last
			/// year or a next year without a result item adds nothing.
			/// </summary>
			public void SetResultCFBaslance()
			{
				if (m_accountType != TzAccountTypeEnum.atAcessAct &&
					m_accountType != TzAccountTypeEnum.atPassAct)
					return;

				if (m_calculatedStartingBalance != 0
					&& NextFiscalYearBalance != null
					&& NextFiscalYearBalance.m_resultBalanceItem != null)
					NextFiscalYearBalance.m_resultBalanceItem.AddResultCFAmount(Math.Abs(m_calculatedStartingBalance), IsStartingBalanceDebit());
			}
			#endregion
			#region Filling amounts

			private bool IsResultDebit(bool postingIsDebit)
			{
				return (m_accountType == TzAccountTypeEnum.atPassAct && postingIsDebit) ||
					(m_accountType == TzAccountTypeEnum.atAcessAct && !postingIsDebit);
			}

			public void AddAmount(decimal amount, decimal fcAmount, bool isDebit)
			{
				AddAmount(amount, fcAmount, isDebit, false);
			}

			/// <summary>
			/// Adds the posting to this year's count and totals, then repeats it on each later
			/// year's item through the sequence chain. Only the first call (isSequenceAdding false)
			/// also feeds the next year's result item, so a posting becomes carry-forward once and
			/// not once per later year. Example: a 100 debit on an asset in year 1 of three raises
			/// the debit total by 100 and the debit count by one in years 1, 2 and 3, and adds 100
			/// to year 2's result credit carry-forward when the areas match.
			/// </summary>
			private void AddAmount(decimal amount, decimal fcAmount, bool isDebit, bool isSequenceAdding)
			{
				if (isDebit)
				{
					m_numDebit++;
					m_debitAmount += amount;
					m_debitFCAmount += fcAmount;
				}
				else
				{
					m_numCredit++;
					m_creditAmount += amount;
					m_creditFCAmount += fcAmount;
				}

				if (m_sequenceBalanceItem != null)
					m_sequenceBalanceItem.AddAmount(amount, fcAmount, isDebit, true);

				//And Next year's result balance has same account area ID as this account area ID
				if (!isSequenceAdding && NextFiscalYearBalance != null && 
					NextFiscalYearBalance.m_resultBalanceItem != null &&
					NextFiscalYearBalance.m_resultBalanceItem.m_accAreaID == m_accAreaID)
					NextFiscalYearBalance.m_resultBalanceItem.AddResultCFAmount(amount, isDebit);
			}

			/// <summary>
			/// Carry-forward also follows the sequence chain, so an amount received by a result
			/// item shows up in the same account in all later years.
			/// </summary>
			private void AddResultCFAmount(decimal CFAmount, bool isDebit)
			{
				if (isDebit)
					m_resultCFCreditAmount += CFAmount;
				else
					m_resultCFDebitAmount += CFAmount;

				if (m_sequenceBalanceItem != null)
					m_sequenceBalanceItem.AddResultCFAmount(CFAmount, isDebit);
			}

			#endregion

			#region Compares
			/// <summary>
			/// True only when all eight totals equal the stored row; decimal equality compares
			/// values, so 10.0 equals 10.00.
			/// </summary>
			public bool Compare(TzDataRow drBalance)
			{
				return (m_numCredit == drBalance[TzBalanceFilter.NumberOfPostingsInCredit].IntValue &&
					m_numDebit == drBalance[TzBalanceFilter.NumberOfPostingsInDebit].IntValue &&
					m_creditAmount == drBalance[TzBalanceFilter.CreditAmount].DecimalValue &&
					m_creditFCAmount == drBalance[TzBalanceFilter.CreditFcAmount].DecimalValue &&
					m_debitAmount == drBalance[TzBalanceFilter.DebitAmount].DecimalValue &&
					m_debitFCAmount == drBalance[TzBalanceFilter.DebitFcAmount].DecimalValue &&
					m_resultCFCreditAmount == drBalance[TzBalanceFilter.ResultCFCreditAmount].DecimalValue &&
					m_resultCFDebitAmount == drBalance[TzBalanceFilter.ResultCFDebitAmount].DecimalValue);
			}

			/// <summary>
			/// Writes the same eight fields that Compare checks.
			/// </summary>
			public void FillBalanceRow(TzDataRow drBalance)
			{
				drBalance[TzBalanceFilter.NumberOfPostingsInCredit].Value = m_numCredit;
				drBalance[TzBalanceFilter.NumberOfPostingsInDebit].Value = m_numDebit;
				drBalance[TzBalanceFilter.CreditAmount].Value = m_creditAmount;
				drBalance[TzBalanceFilter.CreditFcAmount].Value = m_creditFCAmount;
				drBalance[TzBalanceFilter.DebitAmount].Value = m_debitAmount;
				drBalance[TzBalanceFilter.DebitFcAmount].Value = m_debitFCAmount;
				drBalance[TzBalanceFilter.ResultCFCreditAmount].Value = m_resultCFCreditAmount;
				drBalance[TzBalanceFilter.ResultCFDebitAmount].Value = m_resultCFDebitAmount;
			}


			/// <summary>
			/// Empty when the row matches; otherwise a block listing each total as
			/// stored/calculated, ending with credit minus debit carry-forward, e.g. 300 and 100
			/// give 200.
			/// </summary>
			public string GetCompareString(TzDataRow drBalance)
			{
				if (Compare(drBalance))
					return string.Empty;
				return "\n\n\n" +
					" Account code = " + drBalance[TzBalanceFrnFilter.Account_Code].StringTrimValue + ", ID = " + drBalance[TzBalanceFilter.BalanceItemID].StringTrimValue +
					"\n Fiscal Year ID = " + drBalance[TzBalanceFilter.Fiscal_Year_ID].StringTrimValue +
					"\n debit amounts  DB/Calc = " + drBalance[TzBalanceFilter.DebitAmount].StringTrimValue + "/" + m_debitAmount.ToString() +
					"\n credit amounts  DB/Calc = " + drBalance[TzBalanceFilter.CreditAmount].StringTrimValue + "/" + m_creditAmount.ToString() +
					"\n debit FC amounts  DB/Calc = " + drBalance[TzBalanceFilter.DebitFcAmount].StringTrimValue + "/" + m_debitFCAmount.ToString() +
					"\n credit FC amounts  DB/Calc = " + drBalance[TzBalanceFilter.CreditFcAmount].StringTrimValue + "/" + m_creditFCAmount.ToString() +
					"\n number in debit DB/Calc = " + drBalance[TzBalanceFilter.NumberOfPostingsInDebit].StringTrimValue + "/" + m_numDebit.ToString() +
					"\n number in credit DB/Calc = " + drBalance[TzBalanceFilter.NumberOfPostingsInCredit].StringTrimValue + "/" + m_numCredit.ToString() +
					"\n result CF in debit DB/Calc = " + drBalance[TzBalanceFilter.ResultCFDebitAmount].StringTrimValue + "/" + m_resultCFDebitAmount.ToString() +
					"\n result CF in credit DB/Calc = " + drBalance[TzBalanceFilter.ResultCFCreditAmount].StringTrimValue + "/" + m_resultCFCreditAmount.ToString()
					+ "\n result CF balance DB/Calc = " + (drBalance[TzBalanceFilter.ResultCFCreditAmount].DecimalValue -
															drBalance[TzBalanceFilter.ResultCFDebitAmount].DecimalValue).ToString()
													+ "/" + (m_resultCFCreditAmount - m_resultCFDebitAmount).ToString();
			}
			#endregion
			#endregion
		}

		#endregion

	}
}
