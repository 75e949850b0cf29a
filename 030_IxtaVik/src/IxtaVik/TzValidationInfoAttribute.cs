/*
 * Validation info attributes, one per link between two tables, each overriding base hooks for its
 * own link. OnCreateDataRow fills a new linked row from the validated row's values, and returns
 * false to stop without calling the base. Where Commitable is true, OnCommitValidation copies
 * values between the linked row and the validated row. OnCheckSelectedRows narrows the candidate
 * linked rows.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace IxtaVik
{
	internal class TzAccountCOAVTreeViewalidationInfoAttribute : TzValidationInfoAttribute
	{
		// Properties
		public override bool ValidateByJoin
		{
			get
			{
				return true;
			}
		}
	}

	internal class TzCOAAccAreaValidationInfoAttribute : TzValidationInfoAttribute
	{
		// Methods
		protected override bool OnCreateDataRow(TzDataRow dr)
		{
			// The new account area takes its balance/nominal flag from the tree view value of the
			// validated row.
			dr[TzAccountAreaFilter.balanceOrNominal].Value = base[TzCOATreeViewFrnFilter.balanceOrNominal];
			return base.OnCreateDataRow(dr);
		}
	}

	internal class TzCOAAccountValidationInfoAttribute : TzValidationInfoAttribute
	{
		// Properties
		protected override bool Commitable
		{
			get
			{
				return true;
			}
		}

		// Methods
		protected override bool OnCreateDataRow(TzDataRow dr)
		{
			string tmp = base[TzAccountFrnFilter.code].ToString().Trim();
			// An account type is derived from the code only when no type is set and a code is
			// given.
			if (base.IsDefault(TzAccountFilter.accTypeFID) && 
				!base.IsDefault(TzAccountFrnFilter.code))
			{
				// The comparison is on strings, not numbers: "2500" is below "3000" and becomes
				// Debit, while "10000" is below "2000" and becomes Balance.
				if (tmp.CompareTo("2000") < 0)
					base[TzAccountFilter.accTypeFID] = (int)TzAccountTypeEnum.Balance;
				else if (tmp.CompareTo("3000") < 0)
					base[TzAccountFilter.accTypeFID] = (int)TzAccountTypeEnum.Debit;
				else if (tmp.CompareTo("4000") < 0)
					base[TzAccountFilter.accTypeFID] = (int)TzAccountTypeEnum.Credit;
				else
					base[TzAccountFilter.accTypeFID] = (int)TzAccountTypeEnum.Nominal;
			}
			// Balance and Debit map to a balance flag of true, and Credit and Nominal to false;
			// any other type returns false.
			switch ((TzAccountTypeEnum) ((int) base[TzAccountFilter.accTypeFID]))
			{
				case TzAccountTypeEnum.Balance:
				case TzAccountTypeEnum.Debit:
				{
					dr[TzCOATreeViewFrnFilter.balanceOrNominal].Value = true;
					break;
				}
				case TzAccountTypeEnum.Credit:
				case TzAccountTypeEnum.Nominal:
				{
					dr[TzCOATreeViewFrnFilter.balanceOrNominal].Value = false;
					break;
				}
				default:
				{
					return false;
				}
			}
			dr[TzCOATreeViewFrnFilter.isMaster].Value = true;
			dr[TzCOATreeViewFilter.type].Value = TzCOATreeViewTypeEnum.Account;
			// An account node with a blank name is named after its code.
			if (dr[TzCOATreeViewFilter.name].StringTrimValue == string.Empty)
			{
				dr[TzCOATreeViewFilter.name].Value = dr[TzCOATreeViewFilter.code].Value;
			}
			return true;
		}

		protected override void OnCommitValidation(TzDataRow linkedRow)
		{
			// After commit, the tree node is linked to the validated account through the account's
			// ID.
			linkedRow[TzCOATreeViewFilter.accountFID].Value = this[TzAccountFilter.accountID];
			base.OnCommitValidation(linkedRow);
		}

		protected override DataRow[] OnCheckSelectedRows(DataRow[] selectedRows)
		{
			List<DataRow> retList = new List<DataRow>(selectedRows);
			base.OnCheckSelectedRows(selectedRows);
			// Only tree nodes of type Account remain candidates. The i-- after RemoveAt re-checks
			// the element that moved into slot i.
			for (int i = 0; i < retList.Count; i++)
			{
				TzDataRow dr = new TzDataRow(retList[i]);
				if (dr[TzCOATreeViewFilter.type].IntValue != (int)TzCOATreeViewTypeEnum.Account)
				{
					retList.RemoveAt(i--);
				}
			}
			return retList.ToArray();
		}
	}

	internal class TzDebtorCreditorValidationInfoAttribute : TzValidationInfoAttribute
	{
		// Methods
		protected override bool OnCreateDataRow(TzDataRow dr)
		{
			dr[TzPayTermFilter.description].Value = dr[TzPayTermFilter.code].Value;
			return base.OnCreateDataRow(dr);
		}
	}


	internal class TzInvoicePartyValidationInfoAttribute : TzValidationInfoAttribute
	{
		// Methods
		protected override bool OnCreateDataRow(TzDataRow dr)
		{
			// Party numbers are copied only for debtor or creditor roles, and the role decides
			// whether the debtor or the creditor fields are filled.
			if ((((TzPersonRole)((int)base[TzInvoiceFilter.personRoleFID])) == TzPersonRole.DebtorPerson) ||
				(((TzPersonRole)((int)base[TzInvoiceFilter.personRoleFID])) == TzPersonRole.CreditorPerson)
			)
			{
				if (!base.IsDefault(TzInvoiceFrnFilter.partyNum))
				{
					if ((((TzPersonRole)((int) base[TzInvoiceFilter.personRoleFID])) == TzPersonRole.DebtorPerson))
					{
						dr[TzPartyFrnFilter.debtorPartyNum].Value = base[TzInvoiceFrnFilter.partyNum];
					}
					else
					{
						dr[TzPartyFrnFilter.creditorPartyNum].Value = base[TzInvoiceFrnFilter.partyNum];
					}
				}
				if (!base.IsDefault(TzInvoiceFrnFilter.freePartyNum))
				{
					if ((((TzPersonRole)((int)base[TzInvoiceFilter.personRoleFID])) == TzPersonRole.DebtorPerson))
					{
						dr[TzPartyFrnFilter.debtorPartyFreeNum].Value = base[TzInvoiceFrnFilter.freePartyNum];
					}
					else
					{
						dr[TzPartyFrnFilter.creditorPartyFreeNum].Value = base[TzInvoiceFrnFilter.freePartyNum];
					}
				}
			}

			return base.OnCreateDataRow(dr);
		}
	}

	internal class TzInvoicePaymethodValidationInfoAttribute : TzValidationInfoAttribute
	{
		// Properties
		protected override bool Commitable
		{
			get
			{
				return true;
			}
		}

		// Methods
		protected override void OnCommitValidation(TzDataRow linkedRow)
		{
			// The invoice takes the pay method's person role only when its own role is still the
			// default.
			if (base.IsDefault(TzInvoiceFilter.personRoleFID))
			{
				base[TzInvoiceFilter.personRoleFID] = linkedRow[TzPayMethodFilter.personRole].Value;
			}
			base.OnCommitValidation(linkedRow);
		}

		protected override bool OnCreateDataRow(TzDataRow dr)
		{
			if (!base.IsDefault(TzInvoiceFrnFilter.partyNum))
			{
				dr[TzPayMethodFrnFilter.partyNum].Value = base[TzInvoiceFrnFilter.partyNum];
			}
			if (!base.IsDefault(TzInvoiceFrnFilter.freePartyNum))
			{
				dr[TzPayMethodFrnFilter.freePartyNum].Value = base[TzInvoiceFrnFilter.freePartyNum];
			}
			if (!base.IsDefault(TzInvoiceFilter.personRoleFID))
			{
				dr[TzPayMethodFilter.personRole].Value = base[TzInvoiceFilter.personRoleFID];
			}

			return base.OnCreateDataRow(dr);
		}

		protected override DataRow[] OnCheckSelectedRows(DataRow[] selectedRows)
		{
			List<DataRow> retList = new List<DataRow>(selectedRows);
			base.OnCheckSelectedRows(selectedRows);
			TzDataRow validationRow = new TzDataRow(this.ValidationRow);
			// When the invoice has a real party number, pay methods bound to a different party are
			// dropped, and pay methods with no party remain. Only when no party number is set is
			// the free party number compared in the same way.
			if (validationRow[TzInvoiceFrnFilter.partyNum].Assigned && 
				(validationRow[TzInvoiceFrnFilter.partyNum].IntValue != (int)validationRow[TzInvoiceFrnFilter.partyNum].DefValue)
			)
			{
				for (int i = 0; i < retList.Count; i++)
				{
					TzDataRow dr = new TzDataRow(retList[i]);
					if (dr[TzPayMethodFrnFilter.partyNum].Assigned && 
						(dr[TzPayMethodFrnFilter.partyNum].IntValue != (int)dr[TzPayMethodFrnFilter.partyNum].DefValue) &&
						(dr[TzPayMethodFrnFilter.partyNum].IntValue != validationRow[TzInvoiceFrnFilter.partyNum].IntValue)
					)
					{
						retList.RemoveAt(i--);
					}
				}
			}
			else if (validationRow[TzInvoiceFrnFilter.freePartyNum].Assigned && 
				(validationRow[TzInvoiceFrnFilter.freePartyNum].StringValue != (string)validationRow[TzInvoiceFrnFilter.freePartyNum].DefValue)
			)
			{
				for (int i = 0; i < retList.Count; i++)
				{
					TzDataRow dr = new TzDataRow(retList[i]);
					if (dr[TzPayMethodFrnFilter.freePartyNum].Assigned &&
						(dr[TzPayMethodFrnFilter.freePartyNum].StringValue != (string)dr[TzPayMethodFrnFilter.freePartyNum].DefValue) &&
						(dr[TzPayMethodFrnFilter.freePartyNum].StringValue != validationRow[TzInvoiceFrnFilter.freePartyNum].StringValue)
					)
					{
						retList.RemoveAt(i--);
					}
				}
			}
			return retList.ToArray();
		}

	}

	internal class TzInvoicePaytermValidationInfoAttribute : TzValidationInfoAttribute
	{
		// Methods
		protected override bool OnCreateDataRow(TzDataRow dr)
		{
			dr[TzPayTermFilter.description].Value = dr[TzPayTermFilter.code].Value;
			return base.OnCreateDataRow(dr);
		}
	}

	internal class TzPaytypePaymethodValidationInfoAttribute : TzValidationInfoAttribute
	{
		// Methods
		protected override void OnAfterInit()
		{
			// The join field column is added as int when missing, so that the validated row's
			// table has it before values are read.
			if (!this.ValidationRow.Table.Columns.Contains(this.JoinIntem.JoinFieldName))
			{
				this.ValidationRow.Table.Columns.Add(this.JoinIntem.JoinFieldName, typeof(int));
			}
			// A pay type of -1 is replaced by Income for debtors and Outlay for creditors; for
			// other roles it stays -1.
			if ((int)base[TzPayMethodFilter.payTypeFID] == -1)
			{
				switch ((TzPersonRole)((int)base[TzPayMethodFilter.personRole]))
			{
				case TzPersonRole.DebtorPerson:
					{
						base[TzPayMethodFilter.payTypeFID] = TzPaymentType.Income;
						break;
					}
				case TzPersonRole.CreditorPerson:
					{
						base[TzPayMethodFilter.payTypeFID] = TzPaymentType.Outlay;
						break;
					}
			}
			}
		}
	}

	internal class TzPostingCostCenterValidationInfoAttribute : TzValidationInfoAttribute
	{
		// Methods
		protected override DataRow[] OnCheckSelectedRows(DataRow[] selectedRows)
		{
			List<DataRow> retList = new List<DataRow>(selectedRows);
			base.OnCheckSelectedRows(selectedRows);
			for (int i = 0; i < retList.Count; i++)
			{
				TzDataRow dr = new TzDataRow(retList[i]);
				// Cost center groups are removed, so only leaf cost centers can be chosen.
				if (dr[TzCostCenterFilter.isGroup].BooleanValue == true)
				{
					retList.RemoveAt(i--);
				}
			}
			return retList.ToArray();
		}
	}

	internal class TzPostingInvoiceValidationInfoAttribute : TzValidationInfoAttribute
	{
		// Methods
		protected override bool OnCreateDataRow(TzDataRow dr)
		{
			// Posting validation never creates an invoice row.
			return false;
		}
	}

	internal class TzPostingVATValidationInfoAttribute : TzValidationInfoAttribute
	{
		// Properties
		protected override bool Commitable
		{
			get
			{
				return true;
			}
		}

		// Methods
		protected override bool OnCreateDataRow(TzDataRow dr)
		{
			// The new VAT row takes its quote, rate and account code from the posting.
			dr[TzVATFrnFilter.quote].Value = base[TzPostingFilter.vatQuote];
			dr[TzVATFrnFilter.rate].Value = base[TzPostingFilter.vatPercent];
			dr[TzVATFrnFilter.accountCode].Value = base[TzPostingFrnFilter.vatAccountCode];
			return base.OnCreateDataRow(dr);
		}
	}

	internal class TzTransactionUserValidationInfoAttribute : TzValidationInfoAttribute
	{
		// Methods
		protected override bool OnCreateDataRow(TzDataRow dr)
		{
			// A user with neither a login nor a name is not created. Otherwise the missing one is
			// derived from the other: a name of "Front Desk" gives the login "FrontDesk".
			if (dr[TzUserAccountFilter.login].StringTrimValue == string.Empty &&
				dr[TzUserAccountFilter.name].StringTrimValue == string.Empty			
			)
				return false;
			if (dr[TzUserAccountFilter.login].StringTrimValue == string.Empty)
			{
				dr[TzUserAccountFilter.login].Value = dr[TzUserAccountFilter.name].StringTrimValue.Replace(" ", "");
			}
			if (dr[TzUserAccountFilter.name].StringTrimValue == string.Empty)
			{
				dr[TzUserAccountFilter.name].Value = dr[TzUserAccountFilter.login].StringTrimValue;
			}
			//Глобальное значение в User Account (администраторы и т.п.) запрещаем добавлять -- чтобы случайно не открылся неконтролируемый доступ.
			dr[TzUserAccountFilter.isInactive].Value = true;
			//Группа -- "Без группы" или без нее невозможно будет открыть пользователю Аккаунт
			dr[TzUserAccountFilter.userGroupFID].Value = -1;
			return base.OnCreateDataRow(dr);
		}
	}
}
