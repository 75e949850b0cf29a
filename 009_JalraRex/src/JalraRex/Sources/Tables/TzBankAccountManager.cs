/*
 * Import manager for tzStammBankkonto bank accounts that normalises and validates IBANs, detects
 * duplicate numbers and remaps foreign IDs. For local imports, OnCheckRow counts the client's
 * existing accounts that share the IBAN or account number and maps the linked account through
 * FindID. For other imports it keeps the account reference in a FixTag and blanks the column, and
 * OnFixRow adds each tag's intData1 and dbID pair to hash_Account, exposed as Accounts. PostImport
 * updates the client's default bank account in tzHaupt when requested. It then either scans all
 * stored accounts for shared numbers and reports warnings, or, for local imports, refreshes the
 * client cache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

using IxtaVik;
using IxtaVik.IBAN;
using ZenveRa;
using JalraRex.Utils;

namespace JalraRex
{
	internal class TzBankAccountManager : TzTableManager
	{
		#region Private Variables
		/// <summary>
		/// Maps the account reference of a non-local import row, carried in FixTag.intData1, to the
		/// tag's dbID; it is filled only by OnFixRow.
		/// </summary>
		private TzImportHashtable hash_Account;
		#endregion

		#region Properties
		internal override TzTable TableEnum
		{
			get { return TzTable.tzStammBankkonto; }
		}

		internal TzImportHashtable Accounts
		{
			get { return hash_Account; }
		}
		#endregion

		#region Override Functions
		internal override void Init()
		{
			base.Init();
			hash_Account			= new TzImportHashtable();
			isRemoveDuplicatedRows	= true;
		}

		internal override TzCommandError OnCheckRow(TzDataRow row)
		{
			int tmpInt;

			if (row[TzBankAccountFilter.tzIBAN].StringTrimValue != string.Empty)
			{
				string ibanCheck	= row[TzBankAccountFilter.tzIBAN].StringTrimValue.ToUpper();
				// Upper-casing and stripping all whitespace turns "ch93 0076 2011" into
				// "CH9300762011", so the stored value, the IBAN check and the duplicate search all
				// use one form.
				ibanCheck			= Regex.Replace(ibanCheck, @"\s", "");

				row[TzBankAccountFilter.tzIBAN].Value			= ibanCheck; // To check spaces and UPPER cases
				TzCommandError ine	= IBANNumber.CheckIBAN(row[TzBankAccountFilter.tzIBAN].StringTrimValue);
				if (ine != TzCommandError.None)
					return ine;
			}
			
			// Duplications
			if (parent.IsLocal == true && !row[TzBankAccountFilter.tzDefault].BooleanValue)
			{
				// The duplicate query runs only for non-default rows of a local import that have
				// at least one of IBAN or account number filled.
				if (row[TzBankAccountFilter.tzIBAN].StringTrimValue != string.Empty ||
					row[TzBankAccountFilter.tzAccountNumber].StringTrimValue != string.Empty)
				{
					dbm.Table				= TzTable.tzStammBankkonto;

					// Search for [NUMBER] OR [IBAN]
					dbm.Criteria.BeginGroup();
					if (row[TzBankAccountFilter.tzIBAN].StringTrimValue != string.Empty)
						dbm.Criteria.Add(TzBankAccountFilter.tzIBAN, TzSQLOperator.tzEqual,
										 row[TzBankAccountFilter.tzIBAN].StringTrimValue, true);
					// Each Add is conditional, so the OR group holds a single term when only one
					// of the two numbers is present.
					dbm.Criteria.GroupOperator(TzSQLGroupOperator.tzOr);
					if (row[TzBankAccountFilter.tzAccountNumber].StringTrimValue != string.Empty)
						dbm.Criteria.Add(TzBankAccountFilter.tzAccountNumber, TzSQLOperator.tzEqual,
										 row[TzBankAccountFilter.tzAccountNumber].StringTrimValue, true);
					dbm.Criteria.EndGroup();

					// Avoid update row
					dbm.Criteria.GroupOperator(TzSQLGroupOperator.tzAnd);
					// A row that already has an ID is excluded from its own count, so updating an
					// existing account does not find itself as a duplicate.
					if (row.ID != -1)
						dbm.Criteria.Add(TzBankAccountFilter.tzID, TzSQLOperator.tzNotEqual, row.ID, true);

					dbm.Criteria.Add(TzBankAccountFilter.tzClient_ID, TzSQLOperator.tzEqual,
								     parent.clientID, true);

					TzCommandError cerr		= dbm.dbCount(out tmpInt);
					if (cerr != TzCommandError.None)
						return cerr;

					if (tmpInt > 0)
						return TzCommandError.tzBANKACCOUNT_DUPLICATED;
				}
			}

			if (parent.IsLocal)
			{
				tmpInt						= row[TzBankAccountFilter.tzAccount_ID].IntValue;

				if (tmpInt != -1)
				{
					int tmpID				= -1;

					if (parent.FindID(TzTable.tzABRKonto, tmpInt, ref tmpID))
						row[TzBankAccountFilter.tzAccount_ID].Value	= tmpID;
					else
						return TzCommandError.tzBANKACCOUNT_KONTO_NOT_FOUND;
				}
			}
			else
			{
				// Outside local imports the account link is not resolved here: positive values are
				// kept in a FixTag and the column is forced to -1, so the row is stored without
				// the link.
				tmpInt					= row[TzBankAccountFilter.tzAccount_ID].IntValue;
				if (tmpInt > 0)
					AddFixTag(row, new FixTag(){ intData1 = tmpInt });
				// Allways -1
				row[TzBankAccountFilter.tzAccount_ID].Value	= -1;
			}

			// Bank and bank-connection links follow the same rule in both modes: -1 is left alone,
			// and any other value must resolve or the row fails.
			tmpInt						= row[TzBankAccountFilter.tzBank_ID].IntValue;

			if (tmpInt != -1)
			{
				int tmpID				= -1;

				if (parent.FindID(TzTable.tzStammBank, tmpInt, ref tmpID))
					row[TzBankAccountFilter.tzBank_ID].Value		= tmpID;
				else
					return TzCommandError.tzBANKACCOUNT_BANK_NOT_FOUND;
			}

			tmpInt						= row[TzBankAccountFilter.tzBankConnection_ID].IntValue;

			if (tmpInt != -1)
			{
				int tmpID				= -1;

				if (parent.FindID(TzTable.tzStammBankschnittstelle, tmpInt, ref tmpID))
					row[TzBankAccountFilter.tzBankConnection_ID].Value		= tmpID;
				else
					return TzCommandError.tzBANKACCOUNT_BANKCONNECTION_NOT_FOUND;
			}

			return base.OnCheckRow(row);
		}

		internal override void OnFixRow(FixTag tag)
		{
			hash_Account.Add(tag.intData1, tag.dbID);
		}

		internal override TzCommandError PostImport()
		{
			TzCommandError err		= TzCommandError.None;

			if (parent.isUpdateDefaults)
			{
				// With no default set, the first value enumerated from hashIDs.Values is taken; if
				// that collection is empty, the default stays -1.
				if (parent.defBankAccountFID == -1)
				{
					foreach (int id in hashIDs.Values)
					{
						parent.defBankAccountFID	= id;
						break;
					}
				}
				else
				{
					int dbID							= -1;
					// An existing default is translated through FindID, and whatever FindID leaves
					// in dbID, which starts at -1, becomes the new default.
					parent.FindID(TzTable.tzStammBankkonto, parent.defBankAccountFID, ref dbID, true);
					parent.defBankAccountFID			= dbID;
				}

				dbm.Table				= TzTable.tzHaupt;
				dbm.DataRow[TzIsDefaultFilter.tzStdBankkontoFID].Value	= parent.defBankAccountFID;
				// UpdFlt limits the tzHaupt update to the single default column, and the criterion
				// limits it to this client's row.
				dbm.UpdFlt				= dbm.UpdFlt.Empty | TzIsDefaultFilter.tzStdBankkontoFID;
				dbm.Criteria.Add(TzIsDefaultFilter.tzClient_ID, TzSQLOperator.tzEqual,
								 parent.clientID, true);
				err						= dbm.dbUpdate();
				if (err != TzCommandError.None)
					return err;
			}

			if (parent.IsLocal == false)
			{
				// Import duplication detection
				dbm.Table				= TzTable.tzStammBankkonto;
				dbm.SelFlt				= dbm.SelFlt.All;
				dbm.Criteria.Add(TzBankAccountFilter.tzClient_ID, TzSQLOperator.tzEqual,
								 parent.clientID, true);
				TzDataTable	tmpTable;
				err						= dbm.dbSelect(out tmpTable);
				if (err != TzCommandError.None)
					return err;

				// accountNumIBANs maps each number to the first row seen with it; duplications
				// collects, keyed by row ID, every row that shares a number with another.
				Dictionary<string, TzDataRow> accountNumIBANs
										= new Dictionary<string, TzDataRow>();
				Dictionary<int, TzDataRow> duplications	= new Dictionary<int, TzDataRow>();
				foreach (TzDataRow dr in tmpTable.Rows)
				{
					// IBANs and account numbers go into one dictionary, so an IBAN equal to
					// another row's account number also counts as a duplicate.
					CheckNumber(dr[TzBankAccountFilter.tzIBAN].StringTrimValue, dr, accountNumIBANs, duplications);
					CheckNumber(dr[TzBankAccountFilter.tzAccountNumber].StringTrimValue, dr, accountNumIBANs, duplications);
				}

				// Since duplications is keyed by row ID, each duplicated row yields exactly one
				// warning however many numbers it shares.
				foreach (TzDataRow dr in duplications.Values)
				{
					AddError(
						new TzWarningItem(TzCommandError.tzBANKACCOUNT_DUPLICATED, dr)
					);
				}
			}
			else
			{
				// Refresh client cache
				err		= ClientHelper.RefreshClientCache(TZ_CI, parent.clientGUID);
				return err;
			}

			return err;
		}

		/// <summary>
		/// Example: rows 5 and 9 both have account number 123. Row 5 is stored first; when row 9
		/// arrives, both 5 and 9 enter duplications, and a third row 12 with 123 adds only 12. Null
		/// or empty numbers are ignored.
		/// </summary>
		private void CheckNumber(string number,
								 TzDataRow dr,
								 Dictionary<string, TzDataRow> accountNumIBANs,
								 Dictionary<int, TzDataRow> duplications)
		{
			if (!string.IsNullOrEmpty(number))
			{
				TzDataRow av;
				if (accountNumIBANs.TryGetValue(number, out av))
				{
					if (!duplications.ContainsKey(av.ID))
						duplications.Add(av.ID, av);

					if (!duplications.ContainsKey(dr.ID))
						duplications.Add(dr.ID, dr);
				}
				else
				{
					accountNumIBANs.Add(number, dr);
				}
			}
		}
		#endregion
	}
}
