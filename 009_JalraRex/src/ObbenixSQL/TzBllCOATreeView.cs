/*
 * Validates one tree item posted in ds_in's "COATreeView" table for the current client, saves it,
 * and writes the saved rows and related data to ds_out. The flow runs in a fixed order: check the
 * input shape, check access for the item type, then load the parent COA, whose isApplied flag
 * decides whether Account items insert or update real account rows here. Next come the source and
 * destination item lookups and the type-specific checks, then either bllNewCOATreeView for a new
 * item or an update of the existing row that spreads name changes to linked Account_Title rows.
 * One TzDBManager, dbm, is reused for every query; most steps set Table, filters and Criteria just
 * before their call. Any step that yields an error other than None returns it at once, so the
 * later steps do not run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	public partial class TzNetClient
	{
		#region bllSaveCOATreeItem

		/// <summary>
		/// Returns TzCommandError.None when every step succeeds. Input comes from ds_in (tables
		/// "COATreeView" and, depending on the type, "Account" and "Assignment"), and results are
		/// added to ds_out. coaTreeViewID_Src, coaTreeViewID_Dst and action are extra columns of
		/// the item row that are not part of the tree item itself.
		/// </summary>
		internal TzCommandError bllSaveCOATreeItem()
		{
			TzCommandError ce;
			const string tableName = "COATreeView";

			// Each column is given as a name and a type. The string columns add a number, and name
			// adds a second one. Any result other than None ends the save before any row is read.
			ce = CheckOnInputValues(ds_in, tableName, 1, new object[]
			{
				"coaTreeViewID_Src", typeof(System.Int32),
				"coaTreeViewID_Dst", typeof(System.Int32),
				"action", typeof(System.Boolean),
				"coaFID", typeof(System.Int32),
				"accAreaFID", typeof(System.Int32),
				"accountFID", typeof(System.Int32),
				"name", typeof(String), 255, 1,
				"name2", typeof(System.String), 255,
				"name2usage", typeof(System.Boolean),
				"code", typeof(System.String), 22,
				"remarks", typeof(System.String), 256,
				"type", typeof(System.Byte),
				"linesBefore", typeof(System.Int32),
				"isInvisible", typeof(System.Boolean),
				"pageBefore", typeof(System.Boolean),
				"isCredit", typeof(System.Boolean),
				"compareFID", typeof(System.Int32),
				"noAccBalance", typeof(System.Boolean)
			});

			if (ce != TzCommandError.None)
			{
				return ce;
			}

			// Only the first row of the posted table is used. Any further rows are ignored.
			var dtP = ds_in.Tables[tableName];
			var drP = dtP.Rows[0];

			// coatvRow is the account working row. Account items fill it from the posted "Account"
			// table or from the database. For other item types it stays as created here, so later
			// reads of its accTypeFID and ID see this fresh row.
			var coatvRow = new TzDataRow(TzTable.Account);
			// coatvNew wraps the posted item and is changed along the way (accountFID, accAreaFID,
			// ID, user and time stamps) before it is saved.
			var coatvNew = new TzDataRow(dtP.Rows[0]);

			var dbm = new TzDBManager(this, TzTable.COATreeViewFRN);

			int coaTreeViewID_Src = (int)drP["coaTreeViewID_Src"];
			int coaTreeViewID_Dst = (int)drP["coaTreeViewID_Dst"];
			bool action = (bool)drP["action"];
			// An ID of -1 marks a new item. This flag picks Add or Modify for the access check and
			// later chooses between bllNewCOATreeView and an update of the existing row.
			bool coatvNewItem = (coatvNew[TzCOATreeViewFilter.coaTreeViewID].IntValue == -1);
			int coatvNew_coaFID = coatvNew[TzCOATreeViewFilter.coaFID].IntValue;
			// The posted byte is cast to TzTreeItemType. A value that matches no case of the
			// switch below returns COA_UnknownItem.
			var type = (TzTreeItemType)(byte)drP["type"];
			var accessMethod = (coatvNewItem ? TzAccessMethod.Add : TzAccessMethod.Modify);

			// A linesBefore value equal to MAX_LINE_BEFORE still passes. Only larger values are
			// refused.
			if (coatvNew[TzCOATreeViewFilter.linesBefore].IntValue > MAX_LINE_BEFORE)
			{
				return TzCommandError.COA_LinesBeforeMaxValue;
			}

			// Each item type maps to its own access area, checked with the access method chosen
			// above. For example, an existing Account_Title needs Modify on AccountTitle.
			switch (type)
			{
				case TzTreeItemType.Account:
					if (!Access(TzAccessArea.Account, accessMethod))
					{
						return TzCommandError.Ex_AccessDenied;
					}
					break;

				case TzTreeItemType.Account_SubTitle:
					if (!Access(TzAccessArea.AccountSubTitle, accessMethod))
					{
						return TzCommandError.Ex_AccessDenied;
					}
					break;

				case TzTreeItemType.Account_Title:
					if (!Access(TzAccessArea.AccountTitle, accessMethod))
					{
						return TzCommandError.Ex_AccessDenied;
					}
					break;

				case TzTreeItemType.Account_Area:
					if (!Access(TzAccessArea.AccountArea, accessMethod))
					{
						return TzCommandError.Ex_AccessDenied;
					}
					break;

				case TzTreeItemType.BalanceTitle:
					if (!Access(TzAccessArea.BalanceTitle, accessMethod))
					{
						return TzCommandError.Ex_AccessDenied;
					}
					break;

				case TzTreeItemType.COA:
					if (!Access(TzAccessArea.COAStructure, accessMethod))
					{
						return TzCommandError.Ex_AccessDenied;
					}
					break;

				case TzTreeItemType.Account_SubLink:
					if (!Access(TzAccessArea.AccountSubLink, accessMethod))
					{
						return TzCommandError.Ex_AccessDenied;
					}
					break;

				default:
					return TzCommandError.COA_UnknownItem;
			}

			// ========================================================================

			TzDataTable coatv_Dst = null;

			// Loads the COA the item belongs to. Despite its name, coatv_Dst holds rows of the COA
			// table here.
			dbm.Table = TzTable.COA;
			dbm.SelFlt = (TzCOAFilter.isApplied | TzCOAFilter.clientID);
			dbm.Criteria.Add(TzCOAFilter.coaID, TzSQLOperator.EqualTo, coatvNew_coaFID);

			ce = dbm.dbSelect(out coatv_Dst);

			if (ce != TzCommandError.None)
			{
				return ce;
			}

			// An unknown COA, or one whose clientID is not this client's, returns
			// COA_ParentNotFound. This stops an item from being attached to another client's COA.
			if (coatv_Dst.Rows.Count == 0 || coatv_Dst.Rows[0][TzCOAFilter.clientID].IntValue != this.ClientID)
			{
				return TzCommandError.COA_ParentNotFound;
			}

			// When coaIsApplied is false, Account items must point to an account that already
			// exists and are not written to the Account table. When it is true, accounts are
			// inserted or updated below, and Account_SubTitle saves are refused.
			var coaIsApplied = coatv_Dst.Rows[0][TzCOAFilter.isApplied].BooleanValue;

			// ========================================================================

			if (type == TzTreeItemType.Account)
			{
				// Account items carry a second input table, "Account", that holds the account's
				// own fields.
				ce = CheckOnInputValues(ds_in, "Account", 1, new object[]
				{
					"accTypeFID", typeof(System.Int32),
					"currencyFID", typeof(System.Int32),
					"vatFID", typeof(System.Int32),
					"costCenterFID", typeof(System.Int32),
					"noAccDetails", typeof(System.Boolean),
					"isCcRequired", typeof(System.Boolean),
					"noZeroPrint", typeof(System.Boolean),
					"noDirectPosting", typeof(System.Boolean),
					"startingBalance", typeof(System.Decimal),
					"startingBalanceFC", typeof(System.Decimal),
					"inclInValuation", typeof(System.Boolean)
				});

				if (ce != TzCommandError.None)
				{
					return ce;
				}

				coatvRow.Import(ds_in.Tables["Account"].Rows[0], false);

				// In an unapplied COA, the account ID comes from the item's accountFID if one is
				// set, otherwise from the imported row. An ID of -1 is refused. The account is
				// then reloaded for TZ_CI.ClientID, and the loaded row replaces the posted values
				// completely.
				if (!coaIsApplied)
				{
					if (coatvNew[TzCOATreeViewFilter.accountFID].IntValue != -1)
					{
						coatvRow.ID = coatvNew[TzCOATreeViewFilter.accountFID].IntValue;
					}

					if (coatvRow.ID == -1)
					{
						return TzCommandError.COA_AccountIDNotSet;
					}

					dbm.Table = TzTable.Account;
					dbm.SelFlt = TzAccountFilter.ALL;
					dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.EqualTo, coatvRow.ID);
					dbm.Criteria.Add(TzAccountFrnFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID);

					TzDataTable dtAcc_;

					ce = dbm.dbSelect(out dtAcc_);

					if (ce != TzCommandError.None)
					{
						return ce;
					}

					if (dtAcc_.Rows.Count == 0)
					{
						return TzCommandError.COA_AccountNotFound;
					}

					// ----------

					coatvRow = dtAcc_.Rows[0];
					// Writes the resolved ID back so the tree item refers to the account that was
					// actually loaded.
					coatvNew[TzCOATreeViewFilter.accountFID].Value = coatvRow.ID;
				}
			}

			// ========================================================================

			var currencyID_Src = -1;
			// A negative account type ID is set to 0 before the cast, so the enum never receives a
			// negative value.
			var accTypeFID_Src = (TzAccountTypeEnum)(coatvRow[TzAccountFilter.accTypeFID].IntValue < 0 ? 0 : coatvRow[TzAccountFilter.accTypeFID].IntValue);
			var balanceOrNominal_Src = true;

			// A source item (any ID other than -1) supplies its currency, account type and
			// balanceOrNominal flag through foreign fields. These feed the currency-change check
			// and the balance recalculation decision further down.
			if (coaTreeViewID_Src != -1)
			{
				TzDataTable coatv_Src = null;

				dbm.Table = TzTable.COATreeViewFRN;
				dbm.FrnFlt = (TzCOATreeViewFrnFilter.currencyFID |
					TzCOATreeViewFrnFilter.balanceOrNominal |
					TzCOATreeViewFrnFilter.accTypeFID);
				dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.EqualTo, coaTreeViewID_Src);
				dbm.Criteria.Add(TzCOATreeViewFrnFilter.clientFID, TzSQLOperator.EqualTo, ClientID);

				ce = dbm.dbSelect(out coatv_Src);

				if (ce != TzCommandError.None)
				{
					return ce;
				}

				// A source ID that does not exist for this client returns the generic Exception
				// error.
				if (coatv_Src.Rows.Count == 0)
				{
					return TzCommandError.Exception;
				}

				currencyID_Src = coatv_Src.Rows[0][TzCOATreeViewFrnFilter.currencyFID].IntValue;
				// The posted account's type wins. The source item's account type is used only when
				// the posted type is null_.
				accTypeFID_Src = accTypeFID_Src == TzAccountTypeEnum.null_ ? (TzAccountTypeEnum)coatv_Src.Rows[0][TzCOATreeViewFrnFilter.accTypeFID].IntValue : accTypeFID_Src;
				balanceOrNominal_Src = coatv_Src.Rows[0][TzCOATreeViewFrnFilter.balanceOrNominal].BooleanValue;
			}

			// ========================================================================

			if (coaTreeViewID_Dst > 0)
			{
				TzDataTable coatv_Dst2;

				dbm.Table = TzTable.COATreeViewFRN;
				dbm.SelFlt = TzCOATreeViewFilter.accAreaFID;
				dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.EqualTo, coaTreeViewID_Dst);
				dbm.Criteria.Add(TzCOATreeViewFrnFilter.clientFID, TzSQLOperator.EqualTo, ClientID);

				ce = dbm.dbSelect(out coatv_Dst2);

				if (ce != TzCommandError.None)
				{
					return ce;
				}

				if (coatv_Dst2.Rows.Count == 0)
				{
					return TzCommandError.COA_UnknownItem;
				}

				coatvNew[TzCOATreeViewFilter.accAreaFID].Value = coatv_Dst2.Rows[0][TzCOATreeViewFilter.accAreaFID].Value;
			}

			// ========================================================================

			if (type == TzTreeItemType.Account)
			{
				dbm.Table = TzTable.AccountArea;
				dbm.SelFlt = (TzAccountAreaFilter.isCredit);
				dbm.Criteria.Add(TzAccountAreaFilter.accAreaID, TzSQLOperator.EqualTo, coatvNew[TzCOATreeViewFilter.accAreaFID].IntValue);

				TzDataTable dtAccA;

				dbm.dbSelect(out dtAccA);

				if (ce != TzCommandError.None)
				{
					return ce;
				}

				if (dtAccA.Rows.Count == 0)
				{
					return TzCommandError.COA_AccountAreaNotFound;
				}

				// The account area's isCredit flag must agree with the account type. A credit area
				// refuses Assets and Liability, and a non-credit area refuses Cost and Revenue.
				// For example, Revenue in an area with isCredit false returns
				// COA_TypeAndAccAreaMismatch, as do null_ and undefined type values.
				if (accTypeFID_Src == TzAccountTypeEnum.null_ ||
					!Enum.IsDefined(typeof(TzAccountTypeEnum), accTypeFID_Src) ||
					(dtAccA.Rows[0][TzAccountAreaFilter.isCredit].BooleanValue && (accTypeFID_Src == TzAccountTypeEnum.Assets || accTypeFID_Src == TzAccountTypeEnum.Liability)) ||
					(!dtAccA.Rows[0][TzAccountAreaFilter.isCredit].BooleanValue && (accTypeFID_Src == TzAccountTypeEnum.Cost || accTypeFID_Src == TzAccountTypeEnum.Revenue))
				)
				{
					return TzCommandError.COA_TypeAndAccAreaMismatch;
				}
			}

			// ========================================================================

			int accountSetNew_ID = -1;

			// A COA item with a blank trimmed name goes through CheckCode instead. Any other type
			// with a blank name returns COA_TitleNameNotSet. A COA item that has a name skips both
			// checks.
			if (type == TzTreeItemType.COA && string.IsNullOrEmpty(coatvNew[TzCOATreeViewFilter.name].StringTrimValue))
			{
				ce = CheckCode(coatvNew);

				if (ce != TzCommandError.None)
				{
					return ce;
				}
			}
			else if (string.IsNullOrEmpty(coatvNew[TzCOATreeViewFilter.name].StringTrimValue))
			{
				return TzCommandError.COA_TitleNameNotSet;
			}

			// items check

			if (type != TzTreeItemType.Account_SubTitle && type != TzTreeItemType.Account_Title && type != TzTreeItemType.Account_SubLink)
			{
				int dtC = 0;

				// Item names must be unique within one COA. The count leaves out Account_SubTitle
				// and Account_Title rows and, for an existing item, the item itself (the
				// conditional AddCriteria applies only when ID is not -1). For example, renaming
				// item 12 to "Cash" while item 30 in the same COA is an Account named "Cash" gives
				// a count of 1 and returns COA_ItemNameAlreadyUsed.
				ce = dbm.SetTable(TzTable.COATreeViewFRN)
					.AddCriteria(TzCOATreeViewFilter.name, TzSQLOperator.EqualTo, coatvNew[TzCOATreeViewFilter.name].Value)
					.AddCriteria(TzCOATreeViewFilter.coaFID, TzSQLOperator.EqualTo, coatvNew[TzCOATreeViewFilter.coaFID].Value)
					.AddCriteria(TzCOATreeViewFilter.typeFID, TzSQLOperator.NotEqualTo, (int)TzTreeItemType.Account_SubTitle)
					.AddCriteria(TzCOATreeViewFilter.typeFID, TzSQLOperator.NotEqualTo, (int)TzTreeItemType.Account_Title)
					.AddCriteria(coatvNew.ID != -1, TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.NotEqualTo, coatvNew.ID)
					.dbCount(out dtC);

				if (ce != TzCommandError.None)
				{
					return ce;
				}

				if (dtC != 0)
				{
					return TzCommandError.COA_ItemNameAlreadyUsed;
				}
			}

			// ========================================================================

			switch (type)
			{
				// The Account case resolves the currency and VAT, then creates or updates the
				// account row when the COA is applied.
				case TzTreeItemType.Account:
				{
					dbm.Table = TzTable.Currency;
					dbm.SelFlt = TzCurrencyFilter.currencyID;
					dbm.Criteria.Add(TzCurrencyFrnFilter.isReportingCurrency, TzSQLOperator.EqualTo, true);
					dbm.Criteria.Add(TzCurrencyFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID);

					TzDataTable dtCurr;
					dbm.dbSelect(out dtCurr);

					if (ce != TzCommandError.None)
					{
						return ce;
					}

					// A client without a reporting currency cannot save accounts. Its currencyID
					// serves both as the default currency and as the test for isForeignCurrency.
					if (dtCurr.Rows.Count == 0)
					{
						return TzCommandError.COA_CurrencyIDNotFound;
					}

					// ----------

					if (coatvRow[TzAccountFilter.currencyFID].IntValue > 0)
					{
						// A posted currency above 0 must exist for this client. Otherwise the
						// reporting currency's ID is filled in.
						dbm.Table = TzTable.Currency;
						dbm.Criteria.Add(TzCurrencyFilter.currencyID, TzSQLOperator.EqualTo, coatvRow[TzAccountFilter.currencyFID].IntValue);
						dbm.Criteria.Add(TzCurrencyFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID);

						ce = dbm.dbCount(out int dbCount);

						if (ce != TzCommandError.None)
						{
							return ce;
						}

						if (dbCount == 0)
						{
							return TzCommandError.COA_CurrencyIDNotFound;
						}
					}
					else
					{
						coatvRow[TzAccountFilter.currencyFID].Value = dtCurr.Rows[0].ID;
					}

					// An account in the reporting currency is marked as not foreign. With any
					// other currency, isForeignCurrency keeps the posted or loaded value.
					if (coatvRow[TzAccountFilter.currencyFID].IntValue == dtCurr.Rows[0].ID)
					{
						coatvRow[TzAccountFilter.isForeignCurrency].Value = false;
					}

					// ----------

					if (coatvRow[TzAccountFilter.vatFID].IntValue != -1)
					{
						// A VAT ID other than -1 must exist for this client, or VAT_VATIDNotFound
						// is returned.
						dbm.Table = TzTable.VAT;
						dbm.Criteria.Add(TzVATFilter.vatID, TzSQLOperator.EqualTo, coatvRow[TzAccountFilter.vatFID].IntValue);
						dbm.Criteria.Add(TzVATFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID);

						ce = dbm.dbCount(out int dbCount);

						if (ce != TzCommandError.None)
						{
							return ce;
						}

						if (dbCount == 0)
						{
							return TzCommandError.VAT_VATIDNotFound;
						}
					}

					// ----------

					if (coaIsApplied)
					{
						// An accountFID of -1 means no account exists yet, so one is inserted. The
						// starting balance is held back, inserted as 0 and then applied through
						// SetStartingBalance. For example, a posted 500 is inserted as 0, then
						// SetStartingBalance(newID, 500, ClientID) runs, and the row shows 500
						// again.
						if (coatvNew[TzCOATreeViewFilter.accountFID].IntValue == -1)
						{
							var dtBal1 = coatvRow[TzAccountFilter.startingBalance].DecimalValue;
							coatvRow[TzAccountFilter.startingBalance].Value = 0;

							dbm.DataRow = coatvRow;
							dbm.SelFlt = TzAccountFilter.ALL;

							ce = dbm.dbInsert(out TzDataTable dtAcc);

							if (ce != TzCommandError.None)
							{
								return ce;
							}

							coatvRow = dtAcc.Rows[0];

							ce = TzResultManager.SetStartingBalance(this, coatvRow[TzAccountFilter.accountID].IntValue, dtBal1, ClientID);

							if (ce != TzCommandError.None)
							{
								return ce;
							}

							coatvRow[TzAccountFilter.startingBalance].Value = dtBal1;

							// The new account's ID is kept so that, after the tree item exists,
							// the account's coaTreeViewFID can be set to it further down.
							accountSetNew_ID = coatvRow[TzAccountFilter.accountID].IntValue;
							coatvNew[TzCOATreeViewFilter.accountFID].Value = coatvRow.ID;

							// ----------

							dbm.Table = TzTable.FiscalYear;
							// Fetches the client's fiscal years, ordered by clientNr, so a zero
							// balance row can be created for each one.
							dbm.SelFlt = TzFiscalYearFilter.fiscalYearID;
							dbm.Criteria.Add(TzFiscalYearFilter.clientID, TzSQLOperator.EqualTo, ClientID);
							dbm.Order.Add(TzFiscalYearFilter.clientNr, SortOrder.Ascending);

							TzDataTable dtFY;
							ce = dbm.dbSelect(out dtFY);

							if (ce != TzCommandError.None)
							{
								return ce;
							}

							dbm.Table = TzTable.AccountBalances;

							dbm.DataRow[TzBalanceFilter.accountFID].Value = coatvRow[TzAccountFilter.accountID].IntValue;
							dbm.DataRow[TzBalanceFilter.debit].Value = 0;
							dbm.DataRow[TzBalanceFilter.credit].Value = 0;
							dbm.DataRow[TzBalanceFilter.debitFC].Value = 0;
							dbm.DataRow[TzBalanceFilter.creditFC].Value = 0;
							dbm.DataRow[TzBalanceFilter.qty].Value = 0;
							dbm.DataRow[TzBalanceFilter.qtyUnitFID].Value = 0;

							TzDataTable dtBal;
							// Only fiscalYearFID changes between inserts. A client with no fiscal
							// years gets no balance rows.
							for (int j = 0; j < dtFY.Rows.Count; j++)
							{
								dbm.DataRow[TzBalanceFilter.fiscalYearFID].Value = dtFY.Rows[j][TzFiscalYearFilter.fiscalYearID].IntValue;

								ce = dbm.dbInsert(out dtBal);

								if (ce != TzCommandError.None)
								{
									return ce;
								}
							}
						}
						else
						{
							// An existing account whose type is not Revenue is refused while any
							// fiscal year of the client references it through accountFID.
							if (type == TzTreeItemType.Account && coatvRow[TzAccountFilter.accTypeFID].IntValue != (int)TzAccountTypeEnum.Revenue)
							{
								dbm.Table = TzTable.FiscalYear;
								dbm.Criteria.Add(TzFiscalYearFilter.clientID, TzSQLOperator.EqualTo, ClientID);
								dbm.Criteria.Add(TzFiscalYearFilter.accountFID, TzSQLOperator.EqualTo, coatvNew[TzCOATreeViewFilter.accountFID].IntValue);

								ce = dbm.dbCount(out int dbCount);

								if (ce != TzCommandError.None)
								{
									return ce;
								}

								if (dbCount != 0)
								{
									return TzCommandError.COA_FAExistsInFY;
								}
							}

							// A currency that differs from the source item's currency triggers the
							// postings check, and erTmp set to true returns Exception. When no
							// source was given, currencyID_Src is -1, so any real currency differs
							// and the check always runs.
							if (currencyID_Src != coatvRow[TzAccountFilter.currencyFID].IntValue)
							{
								{

									var erTmp = false;
									var dtTA1 = new DataTable();
									var erTmp2 = new ArrayList() { coatvNew[TzCOATreeViewFilter.accountFID].IntValue };
									ce = JalraRex.SqlQueries.TransactionCommon.Posting.dbIsAccountsUsedInPostings(this, ref dtTA1, ref erTmp, erTmp2, string.Empty);

									if (ce != TzCommandError.None)
									{
										return ce;
									}

									if (erTmp)
									{
										return TzCommandError.Exception;
									}
								}
							}

							// ----------

							TzDataTable dt8;

							// Reads the stored account type so that a type change can be detected
							// before the update.
							dbm.Table = TzTable.Account;
							dbm.SelFlt = (TzAccountFilter.accTypeFID);
							dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.EqualTo, coatvRow[TzAccountFilter.accountID].IntValue);
							dbm.dbSelect(out dt8);

							if (ce != TzCommandError.None)
							{
								return ce;
							}

							// ----------

							if (dt8.Rows[0][TzAccountFilter.accTypeFID].IntValue != coatvRow[TzAccountFilter.accTypeFID].IntValue)
							{
								// When the account type changes, the stored starting balance is
								// first reset to 0. The posted value is applied again after the
								// update.
								ce = TzResultManager.SetStartingBalance(this, coatvRow[TzAccountFilter.accountID].IntValue, 0);

								if (ce != TzCommandError.None)
								{
									return ce;
								}
							}

							dbm.DataRow = coatvRow;
							dbm.SelFlt = TzAccountFilter.None;
							// The XOR takes accountID, coaTreeViewFID and startingBalance out of
							// ALL. The key and the tree link stay unchanged, and the starting
							// balance is written only through SetStartingBalance below.
							dbm.UpdFlt = (TzAccountFilter.ALL ^ TzAccountFilter.accountID ^ TzAccountFilter.coaTreeViewFID ^ TzAccountFilter.startingBalance);
							dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.EqualTo, coatvRow[TzAccountFilter.accountID].IntValue);

							ce = dbm.dbUpdate(out dt8);

							if (ce != TzCommandError.None)
							{
								return ce;
							}

							ce = TzResultManager.SetStartingBalance(this, coatvRow[TzAccountFilter.accountID].IntValue, coatvRow[TzAccountFilter.startingBalance].DecimalValue);

							if (ce != TzCommandError.None)
							{
								return ce;
							}
						}
					}
				}
				break;

				case TzTreeItemType.Account_SubTitle:
				{
					// Subtitles cannot be saved once the COA is applied. A new subtitle is refused
					// if the same COA and account already have one.
					if (coaIsApplied)
					{
						return TzCommandError.COA_UpdateSubTitle;
					}

					if (coatvNew.PKey.IntValue == -1)
					{
						dbm.Table = TzTable.COATreeViewFRN;
						dbm.SelFlt = TzCOATreeViewFilter.coaTreeViewID;
						dbm.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.EqualTo, coatvNew[TzCOATreeViewFilter.coaFID].IntValue);
						dbm.Criteria.Add(TzCOATreeViewFilter.accountFID, TzSQLOperator.EqualTo, coatvNew[TzCOATreeViewFilter.accountFID].IntValue);
						dbm.Criteria.Add(TzCOATreeViewFilter.typeFID, TzSQLOperator.EqualTo, (byte)TzTreeItemType.Account_SubTitle);

						TzDataTable dt;
						ce = dbm.dbSelect(out dt);

						if (ce != TzCommandError.None)
						{
							return ce;
						}

						if (dt != null && dt.Rows.Count != 0)
						{
							return TzCommandError.COA_TitleExists;
						}
					}
				}
				break;

				case TzTreeItemType.Account_SubLink:
				{
					// A sublink needs a non-blank code, and a missing one reports the same error
					// as a missing name. Only one sublink is allowed per COA and account area; a
					// second new one returns COA_AdvSumAlreadyExists.
					if (string.IsNullOrWhiteSpace(coatvNew[TzCOATreeViewFilter.code].StringTrimValue))
					{
						return TzCommandError.COA_TitleNameNotSet;
					}

					if (coatvNewItem)
					{
						dbm.Table = TzTable.COATreeViewFRN;
						dbm.SelFlt = TzCOATreeViewFilter.coaTreeViewID;
						dbm.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.EqualTo, coatvNew[TzCOATreeViewFilter.coaFID].IntValue);
						dbm.Criteria.Add(TzCOATreeViewFilter.accAreaFID, TzSQLOperator.EqualTo, coatvNew[TzCOATreeViewFilter.accAreaFID].IntValue);
						dbm.Criteria.Add(TzCOATreeViewFilter.typeFID, TzSQLOperator.EqualTo, (byte)TzTreeItemType.Account_SubLink);
						dbm.Order.Add(TzCOATreeViewFilter.name, SortOrder.Ascending);

						ce = dbm.dbCount(out int dbc);

						if (ce != TzCommandError.None)
						{
							return ce;
						}

						if (dbc > 0)
						{
							return TzCommandError.COA_AdvSumAlreadyExists;
						}
					}
				}
				break;
			}

			// ========================================================================

			coatvNew[TzCOATreeViewFilter.coaTreeViewID].Value = coaTreeViewID_Src;

			// ========================================================================

			coatvNew[TzCOATreeViewFilter.updateUserFID].Value = this.UserID;
			// Every save stamps the item with the current user and the server's local time.
			coatvNew[TzCOATreeViewFilter.lastUsedDateTime].Value = DateTime.Now;

			// ========================================================================
			var changedTVs = new List<int>();

			// coatvNewItem was computed before coatvNew's ID was set to coaTreeViewID_Src, so the
			// branch still follows the ID that was posted.
			if (coatvNewItem)
			{
				// bllNewCOATreeView receives coatvNew by reference. Its ID afterwards is taken as
				// the new item's ID, both for the account link below and for the result rows.
				ce = bllNewCOATreeView(ref coatvNew, coaTreeViewID_Dst, action);

				if (ce != TzCommandError.None)
				{
					return ce;
				}

				// ----------

				if (accountSetNew_ID != -1)
				{
					// Links the account inserted earlier back to the new tree item by updating
					// only its coaTreeViewFID.
					dbm.Table = TzTable.Account;

					dbm.DataRow[TzAccountFilter.coaTreeViewFID].Value = coatvNew[TzCOATreeViewFilter.coaTreeViewID].IntValue;
					dbm.UpdFlt = TzAccountFilter.None | TzAccountFilter.coaTreeViewFID;
					dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.EqualTo, accountSetNew_ID);

					ce = dbm.dbUpdate(out TzDataTable dt);

					if (ce != TzCommandError.None)
					{
						return ce;
					}
				}

				// ----------

				if (type == TzTreeItemType.Account_Title)
				{
					// A new Account_Title also returns the Account item with the same COA and
					// accountFID, so the caller receives that row as well.
					int coatvNew_AccountFID = coatvNew[TzCOATreeViewFilter.accountFID].IntValue;

					dbm.Table = TzTable.COATreeViewFRN;
					dbm.SelFlt = TzCOATreeViewFilter.PKey;
					dbm.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.EqualTo, coatvNew_coaFID);
					dbm.Criteria.Add(TzCOATreeViewFilter.accountFID, TzSQLOperator.EqualTo, coatvNew_AccountFID);
					dbm.Criteria.Add(TzCOATreeViewFilter.typeFID, TzSQLOperator.EqualTo, (int)TzTreeItemType.Account);

					TzDataTable dt;
					ce = dbm.dbSelect(out dt);

					if (ce != TzCommandError.None)
					{
						return ce;
					}

					if (dt.Rows.Count > 0)
					{
						changedTVs.Add(dt.Rows[0].ID);
					}
				}
			}
			else
			{
				// get old name,... values
				TzDataTable tmpDt_COATV_Old;

				// The old name, name2 and code are loaded before the update. This lets child
				// titles that still carry the old values be recognised afterwards. A missing row
				// returns COA_UnknownItem.
				dbm.Table = TzTable.COATreeViewFRN;
				dbm.SelFlt = TzCOATreeViewFilter.PKey | TzCOATreeViewFilter.name | TzCOATreeViewFilter.name2 | TzCOATreeViewFilter.code;
				dbm.Criteria.Add(TzCOATreeViewFilter.PKey, TzSQLOperator.EqualTo, coatvNew[TzCOATreeViewFilter.PKey].IntValue);
				dbm.Criteria.Add(TzCOATreeViewFrnFilter.clientFID, TzSQLOperator.EqualTo, ClientID);
				ce = dbm.dbSelect(out tmpDt_COATV_Old);

				if (ce != TzCommandError.None)
				{
					return ce;
				}

				if (tmpDt_COATV_Old.Rows.Count == 0)
				{
					return TzCommandError.COA_UnknownItem;
				}

				// ----------

				TzDataTable tmpDt_COATV_Upd;

				dbm.DataRow = coatvNew;
				dbm.SelFlt = TzCOATreeViewFilter.accountFID | TzCOATreeViewFilter.coaFID;
				dbm.FrnFlt = (TzCOATreeViewFrnFilter.isChildSettingInheritance
					| TzCOATreeViewFrnFilter.balanceOrNominal
					| TzCOATreeViewFrnFilter.accTypeFID);
				// The update leaves out the key, typeFID, isApplied, the parent ID, accAreaFID and
				// coaFID, so an existing item cannot be retyped or moved here. The selected and
				// foreign fields come back in tmpDt_COATV_Upd for the steps below.
				dbm.UpdFlt = TzCOATreeViewFilter.ALL ^ TzCOATreeViewFilter.PKey ^ TzCOATreeViewFilter.typeFID ^ TzCOATreeViewFilter.isApplied
					^ TzCOATreeViewFilter.coaTreeViewParentID ^ TzCOATreeViewFilter.accAreaFID
					^ TzCOATreeViewFilter.coaFID;
				dbm.Criteria.Add(TzCOATreeViewFilter.PKey, TzSQLOperator.EqualTo, coatvNew[TzCOATreeViewFilter.PKey].IntValue);

				ce = dbm.dbUpdate(out tmpDt_COATV_Upd);

				if (ce != TzCommandError.None)
				{
					return ce;
				}

				// balance recalc ---------------

				var oldAccTypeID = (TzAccountTypeEnum)tmpDt_COATV_Upd.Rows[0][TzCOATreeViewFrnFilter.accTypeFID].IntValue;
				// oldAccTypeID and oldIsForeign are read from the row returned by the update,
				// through its foreign fields.
				var oldIsForeign = tmpDt_COATV_Upd.Rows[0][TzCOATreeViewFrnFilter.balanceOrNominal].BooleanValue;

				// The whole client's balance is recalculated only when the source pattern
				// (balanceOrNominal false with Cost or Revenue, or true with Assets or Liability)
				// meets the reverse pattern in the returned row. For example, a source with false
				// and Revenue, and a returned row with true and Revenue, triggers
				// UpdateClientBalance.
				if (
					(!balanceOrNominal_Src && (accTypeFID_Src == TzAccountTypeEnum.Cost || accTypeFID_Src == TzAccountTypeEnum.Revenue) ||
					 balanceOrNominal_Src && (accTypeFID_Src == TzAccountTypeEnum.Assets || accTypeFID_Src == TzAccountTypeEnum.Liability)))
				{
					if ((oldIsForeign && (oldAccTypeID == TzAccountTypeEnum.Cost || oldAccTypeID == TzAccountTypeEnum.Revenue) ||
						(!oldIsForeign && (oldAccTypeID == TzAccountTypeEnum.Assets || oldAccTypeID == TzAccountTypeEnum.Liability))))
					{
						var qe_UpdateBalance = new TzBalanceRecalculator(this.TZ_CI);

						ce = qe_UpdateBalance.UpdateClientBalance(TZ_CI.ClientID, out _);

						if (ce != TzCommandError.None)
						{
							return ce;
						}
					}
				}

				// With isChildSettingInheritance set, every Account_Title that shares this item's
				// accountFID and coaFID takes over the new name. name2 and code are copied only
				// where the child's trimmed value equals the old one. For example, an old code
				// "1000" replaces a child code "1000" but leaves "1000A" alone.
				if (tmpDt_COATV_Upd.Rows[0][TzCOATreeViewFrnFilter.isChildSettingInheritance].BooleanValue)
				{
					TzDataTable dtChildItem;

					dbm.Table = TzTable.COATreeViewFRN;
					dbm.SelFlt = TzCOATreeViewFilter.PKey | TzCOATreeViewFilter.name | TzCOATreeViewFilter.name2 | TzCOATreeViewFilter.code;
					dbm.Criteria.Add(TzCOATreeViewFilter.accountFID, TzSQLOperator.EqualTo, tmpDt_COATV_Upd.Rows[0][TzCOATreeViewFilter.accountFID].IntValue);
					dbm.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.EqualTo, tmpDt_COATV_Upd.Rows[0][TzCOATreeViewFilter.coaFID].IntValue);
					dbm.Criteria.Add(TzCOATreeViewFilter.typeFID, TzSQLOperator.EqualTo, (int)TzTreeItemType.Account_Title);

					ce = dbm.dbSelect(out dtChildItem);

					if (ce != TzCommandError.None)
					{
						return ce;
					}

					// ----------

					foreach (TzDataRow drChildItem in dtChildItem.Rows)
					{
						// The values come from coatvNew, while the criteria target the child's ID.
						// UpdFlt starts with name only and grows per child.
						dbm.DataRow = coatvNew;
						dbm.SelFlt = (TzCOATreeViewFilter.coaTreeViewID | TzCOATreeViewFilter.name);
						dbm.UpdFlt = (TzCOATreeViewFilter.name);

						// -------- name 2
						if (drChildItem[TzCOATreeViewFilter.name2].StringTrimValue == tmpDt_COATV_Old.Rows[0][TzCOATreeViewFilter.name2].StringTrimValue)
						{
							dbm.UpdFlt |= TzCOATreeViewFilter.name2;
						}

						// -------- code
						if (drChildItem[TzCOATreeViewFilter.code].StringTrimValue == tmpDt_COATV_Old.Rows[0][TzCOATreeViewFilter.code].StringTrimValue)
						{
							dbm.UpdFlt |= TzCOATreeViewFilter.code;
						}

						dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.EqualTo, drChildItem.ID);
						ce = dbm.dbUpdate(out _);

						if (ce != TzCommandError.None)
						{
							return ce;
						}

						// -------- store for return dataset

						changedTVs.Add(drChildItem.ID);
					}
				}
			}

			// ========================================================================

			changedTVs.Insert(0, coatvNew.ID);

			// ========================================================================

			dbm.Table = TzTable.COATreeViewFRN;
			// changedTVs holds the saved item first, followed by any linked rows. All of them are
			// reloaded in one In query limited to this client and added to ds_out.
			dbm.SelFlt = TzCOATreeViewFilter.ALL;
			dbm.FrnFlt = TzCOATreeViewFrnFilter.clientNr | TzCOATreeViewFrnFilter.isChildSettingInheritance;
			dbm.Criteria.Add(TzCOATreeViewFilter.PKey, TzSQLOperator.In, changedTVs);
			dbm.Criteria.Add(TzCOATreeViewFrnFilter.clientFID, TzSQLOperator.EqualTo, ClientID);

			ce = dbm.dbSelect(out DataTable dt_COATV_All);

			if (ce != TzCommandError.None)
			{
				return ce;
			}

			// ========================================================================

			ds_out.Tables.Add(dt_COATV_All);

			// ========================================================================

			var pKey = coatvNew.PKey.IntValue;

			// For a real account in an applied COA, the account is reloaded with its currency,
			// VAT, balance and usage fields. ClientID and FiscalYearID are passed as parameters of
			// the query.
			if (coatvRow.ID != -1 && coaIsApplied)
			{
				dbm.Table = TzTable.Account;
				dbm.SelFlt = TzAccountFilter.ALL;
				dbm.FrnFlt = (TzAccountFrnFilter.currency
					| TzAccountFrnFilter.vat
					| TzAccountFrnFilter.startingBalanceFC_WithMechs
					| TzAccountFrnFilter.startingBalanceFC
					| TzAccountFrnFilter.costCenter
					| TzAccountFrnFilter.hasMechs
					| TzAccountFrnFilter.lastUsedDateTimeFIFO
					| TzAccountFrnFilter.lastUsedDateTime);

				dbm.SetParam(TzFieldParam.ClientID, ClientID);
				dbm.SetParam(TzFieldParam.FiscalYearID, FiscalYearID);

				dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.EqualTo, coatvRow.ID);

				ce = dbm.dbSelect(out TzDataTable dtAccount);

				if (ce != TzCommandError.None)
				{
					return ce;
				}

				// For accounts with isMechsSetting, any non-zero foreign-currency starting balance
				// (with or without mechs) returns COA_AccMechsAlreadyUsed.
				if (dtAccount.Rows[0][TzAccountFilter.isMechsSetting].BooleanValue)
				{
					if (dtAccount.Rows[0][TzAccountFrnFilter.startingBalanceFC_WithMechs].DecimalValue != 0
						|| dtAccount.Rows[0][TzAccountFrnFilter.startingBalanceFC].DecimalValue != 0)
					{
						return TzCommandError.COA_AccMechsAlreadyUsed;
					}

					// ----------

					var ce_forreplace = readQuery.IsAllowError(TzCommandError.MasterData_AccountAlreadyInUseInCOAStructureWithDebtorOrCreditorInTransactions);

					// ce_forreplace is returned only when debtors (and below, creditors) of this
					// client reference the account. Otherwise the accountFID of those rows is
					// updated.
					dbm.Table = TzTable.Debtor;
					dbm.SelFlt = TzDebtorFilter.debtorID;
					dbm.Criteria.Add(TzDebtorFilter.accountFID, TzSQLOperator.EqualTo, coatvRow.ID);
					dbm.Criteria.Add(TzDebtorFrnFilter.clientFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);

					ce = dbm.dbSelect(out DataTable dtDebIDsOfAccountFID);

					if (ce != TzCommandError.None)
					{
						return ce;
					}

					if (dtDebIDsOfAccountFID.Rows.Count > 0)
					{
						if (ce_forreplace != TzCommandError.None)
						{
							return ce_forreplace;
						}

						dbm.Table = TzTable.Debtor;
						dbm.UpdFlt = TzDebtorFilter.accountFID;
						dbm.Criteria.Add(TzDebtorFilter.debtorID, TzSQLOperator.In, dtDebIDsOfAccountFID.ToIntList());

						ce = dbm.dbUpdate();

						if (ce != TzCommandError.None)
						{
							return ce;
						}
					}

					// CreditorList with Account

					dbm.Table = TzTable.Creditor;
					dbm.SelFlt = TzCreditorFilter.creditorID;
					dbm.Criteria.Add(TzCreditorFilter.accountFID, TzSQLOperator.EqualTo, coatvRow.ID);
					dbm.Criteria.Add(TzCreditorFrnFilter.clientFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);

					ce = dbm.dbSelect(out DataTable dtCreIDsOfAccountFID);

					if (ce != TzCommandError.None)
					{
						return ce;
					}

					if (dtCreIDsOfAccountFID.Rows.Count > 0)
					{
						if (ce_forreplace != TzCommandError.None)
						{
							return ce_forreplace;
						}

						dbm.Table = TzTable.Creditor;
						dbm.UpdFlt = TzCreditorFilter.accountFID;
						dbm.Criteria.Add(TzCreditorFilter.creditorID, TzSQLOperator.In, dtCreIDsOfAccountFID.ToIntList());

						ce = dbm.dbUpdate();

						if (ce != TzCommandError.None)
						{
							return ce;
						}
					}

					// Remover -------------------------

					var mechs_tables = new List<Enum>()
					{
						TzTable.COATreeViewFRN,
						TzTable.ArticleAccount,
						TzTable.Debtor,
						TzTable.Creditor,
						TzTable.StockMovement,
						TzTable.BankAccount,
						TzTable.pdfLetterAccountData,
						TzTable.pdfLetterCOAData,
						TzIsDefaultFilter.AccountFID_Cost,
						TzIsDefaultFilter.AccountFID_Revenue
					};

					// The exported account row and the listed tables go to TzRemover. Its output
					// is written into ds_out.
					ce = new TzRemover(dtAccount.Export(), mechs_tables)
					{
						ShowTopItem = false,
					}
					.Remove(this, this.ds_out, false);

					if (ce != TzCommandError.None)
					{
						return ce;
					}

					// Afterwards, any bank account that references this account and is not a
					// total-balance account returns COA_AccUsedForManualPosting.
					dbm.Table = TzTable.BankAccount;
					dbm.SelFlt = TzBankAccountFilter.ALL;
					dbm.Criteria.Add(TzBankAccountFilter.accountFID, TzSQLOperator.EqualTo, dtAccount.Rows[0].ID);
					dbm.Criteria.Add(TzBankAccountFilter.isTotalBalance, TzSQLOperator.EqualTo, false);

					ce = dbm.dbCount(out int dbc2);

					if (ce != TzCommandError.None)
					{
						return ce;
					}

					if (dbc2 > 0)
					{
						return TzCommandError.COA_AccUsedForManualPosting;
					}
				}

				// The reloaded account row is added to the output.
				AddOutTable(dtAccount);
			}

			// ----------

			var dtBalance = new System.Data.DataTable("Balance") { Columns = { { "balance", typeof(decimal) }, { "balanceFC", typeof(decimal) } } }.NewRow();
			// str_list collects the account IDs whose balance is summed for a sublink. It stays
			// empty for every other type.
			string str_list = string.Empty;

			if (type == TzTreeItemType.Account_Area && ce != TzCommandError.None)
			{
				return ce;
			}

			// A sublink's balance covers all Account items in the same COA and account area.
			// TableRowsToList turns their accountFID values into the list passed to the balance
			// query.
			if (type == TzTreeItemType.Account_SubLink)
			{
				dbm.Table = TzTable.COATreeViewFRN;
				dbm.SelFlt = TzCOATreeViewFilter.accountFID;
				dbm.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.EqualTo, coatvNew[TzCOATreeViewFilter.coaFID].IntValue);
				dbm.Criteria.Add(TzCOATreeViewFilter.accAreaFID, TzSQLOperator.EqualTo, coatvNew[TzCOATreeViewFilter.accAreaFID].IntValue);
				dbm.Criteria.Add(TzCOATreeViewFilter.typeFID, TzSQLOperator.EqualTo, (byte)TzTreeItemType.Account);

				ce = dbm.dbSelect(out DataTable dt_acc);

				if (ce != TzCommandError.None)
				{
					return ce;
				}

				str_list = TableRowsToList(dt_acc, "accountFID");
			}

			decimal balance = 0, balanceFC = 0;

			// A balance title's balance comes from its counter detail rows. When it has none,
			// balance and balanceFC stay 0.
			if (type == TzTreeItemType.BalanceTitle)
			{
				dbm.Table = TzTable.CounterDetail;
				dbm.SelFlt = dbm.SelFlt | TzCounterDetailFilter.accountFID
					| TzCounterDetailFilter.needsToBeBalanced;

				dbm.Criteria.Add(TzCounterDetailFilter.coaTreeViewFID, TzSQLOperator.EqualTo, coatvNew[TzCOATreeViewFilter.coaTreeViewID].IntValue);

				ce = dbm.dbSelect(out DataTable dtCS);

				if (ce != TzCommandError.None)
				{
					return ce;
				}

				if (dtCS.Rows.Count != 0)
				{
					ce = SqlQueries.Balance.CalculateBalance(this, ref balance, ref balanceFC, dtCS, this.FiscalYearID);
				}
				else
				{
					dtBalance["balance"] = 0;
					dtBalance["balanceFC"] = 0;
				}
			}
			else
			{
				balance = 0;

				// An empty account list skips the query, so balance and balanceFC stay at their
				// initial 0.
				if (str_list.Length != 0)
				{
					ce = SqlQueries.Balance.CalculateBalanceByAccountListAndFiscalYearFID(this, ref balance, ref balanceFC, str_list, this.FiscalYearID);

					if (ce != TzCommandError.None)
					{
						return ce;
					}
				}

				dtBalance["balance"] = balance;
				dtBalance["balanceFC"] = balanceFC;
			}

			// Whatever branch ran, the row ends up holding the current balance and balanceFC
			// values.
			dtBalance["balance"] = balance;
			dtBalance["balanceFC"] = balanceFC;

			if (type == TzTreeItemType.Account
				|| type == TzTreeItemType.Account_Area
				|| type == TzTreeItemType.Account_SubLink
				|| type == TzTreeItemType.BalanceTitle
				|| type == TzTreeItemType.Account_Title
			)
			{
				// These five item types also save an Assignment. The input must carry an
				// "Assignment" table with five Int32 foreign keys.
				ce = CheckOnInputValues(ds_in, "Assignment", 1, new object[]
				{
					"capitalPartnerFID", typeof(System.Int32),
					"interestFID", typeof(System.Int32),
					"liquidityGroupFID", typeof(System.Int32),
					"privatePartnerFID", typeof(System.Int32),
					"depreciationFID", typeof(System.Int32)
				});

				if (ce != TzCommandError.None)
				{
					return ce;
				}

				// -------

				var assRow = new TzDataRow(TzTable.Assignment);

				// The assignment is tied to the saved item's key. A new row is assumed (-1) until
				// an existing assignment for that item is found, whose assignmentID then turns the
				// save into an update.
				assRow.Import(ds_in.Tables["Assignment"].Rows[0], false);
				assRow.PKey.Value = -1;
				assRow[TzAssignmentFilter.coaTreeViewFID].Value = pKey;

				DataTable coaAssTbl = null;

				dbm.Table = TzTable.Assignment;
				dbm.SelFlt = TzAssignmentFilter.assignmentFID;
				dbm.Criteria.Add(TzAssignmentFilter.coaTreeViewFID, TzSQLOperator.EqualTo, assRow[TzAssignmentFilter.coaTreeViewFID].IntValue);

				ce = dbm.dbSelect(out coaAssTbl);

				if (ce != TzCommandError.None)
				{
					return ce;
				}

				if (coaAssTbl.Rows.Count > 0)
				{
					assRow.PKey.Value = (int)coaAssTbl.Rows[0]["assignmentID"];
				}

				// When all five keys are -1, an existing assignment is deleted and the result
				// returned. If there is none, control falls through to the final return.
				if (assRow[TzAssignmentFilter.capitalPartnerFID].IntValue == -1
					&& assRow[TzAssignmentFilter.interestFID].IntValue == -1
					&& assRow[TzAssignmentFilter.liquidityGroupFID].IntValue == -1
					&& assRow[TzAssignmentFilter.privatePartnerFID].IntValue == -1
					&& assRow[TzAssignmentFilter.depreciationFID].IntValue == -1)
				{
					if (assRow.PKey.IntValue != -1)
					{
						dbm.Criteria.Add(TzAssignmentFilter.assignmentFID, TzSQLOperator.EqualTo, assRow.PKey.IntValue);

						ce = dbm.dbDelete();

						return ce;
					}
				}
				else
				{
					dbm.DataRow = assRow;

					// Without an existing row the assignment is inserted. Otherwise every column
					// except assignmentFID and coaTreeViewFID is updated. Either result is
					// returned directly.
					if (assRow.PKey.IntValue == -1)
					{
						ce = dbm.dbInsert();

						return ce;
					}
					else
					{
						dbm.UpdFlt = (TzAssignmentFilter.ALL) ^ (TzAssignmentFilter.assignmentFID) ^ (TzAssignmentFilter.coaTreeViewFID);
						dbm.Criteria.Add(TzAssignmentFilter.assignmentFID, TzSQLOperator.EqualTo, assRow.PKey.IntValue);

						ce = dbm.dbUpdate();

						return ce;
					}
				}
			}

			// Types without an assignment, and empty assignments with no stored row, end here with
			// the last step's result.
			return ce;
		}

		#endregion bllSaveCOATreeItem
	}
}
