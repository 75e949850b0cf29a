/*
 * Turns client-level operations into server commands: password change, default number range,
 * client and fiscal-year create/save/delete, account postings, chart-of-accounts tree save, report
 * language, paged data views, cost-center amounts and FR trees. Most methods build a TzQuery for
 * one TzCommand, add request tables to its DataSet, send it through ProcessQuery, and only on
 * NoError copy the returned rows into local objects and shared state (userAccount, client,
 * clientList, NumRanges, repLanguage, frTreeList, frCache). Methods that catch exceptions report
 * them through OnExceptionCatched and return TzCommandError.Exception, so callers see one error
 * code instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Collections;
using System.Runtime.InteropServices;
using IxtaVik;
using DradaVel;
using IxtaVik.DataView;
using DradaVel.DataCache;
using DradaVel.DataCache.ObbenixCache;

namespace JalveTo
{
	public partial class TzClientManager : TzBaseClientManager, IClientQueryManager
	{
		#region IClientManager Members

		/// <summary>
		/// Uses the shared userAccount object as a carrier: it loads the profile, puts the password
		/// fields on it, and saves it. The finally block then resets those fields on every path,
		/// including an early return after a failed load.
		/// </summary>
		public IxtaVik.TzCommandError ChangeUserPassword(string oldPassword, string newPassword)
		{
			try
			{
				TzCommandError result;

				// Loading first refreshes the profile, so SaveUserProfile sends current profile
				// data along with the password fields.
				result = LoadUserProfile(userAccount);
				if (result != TzCommandError.NoError)
				{
					return result;
				}

				userAccount[TzUserAccountFrnFilter.OldPassword].Value = oldPassword;
				userAccount[TzUserAccountFrnFilter.NewPassword].Value = newPassword;
				// NewPassword2 gets the same value as NewPassword, so the confirmation always
				// matches what was sent.
				userAccount[TzUserAccountFrnFilter.NewPassword2].Value = newPassword;
				userAccount[TzUserAccountFrnFilter.IsChangePassword].Value = true;
				return SaveUserProfile(userAccount);
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.ChangeUserPassword", ex);
				return TzCommandError.Exception;
			}
			finally
			{
				// The passwords are nulled and the change flag is cleared whether the save
				// succeeded, failed or threw. Later profile saves therefore do not resend a
				// password change.
				userAccount[TzUserAccountFrnFilter.OldPassword].Value = null;
				userAccount[TzUserAccountFrnFilter.NewPassword].Value = null;
				userAccount[TzUserAccountFrnFilter.NewPassword2].Value = null;
				userAccount[TzUserAccountFrnFilter.IsChangePassword].Value = false;
			}
		}

		/// <summary>
		/// Set pravouhelniku (Default) pro jednotlivé číselné řady, které můžeme poté najít na listu číselných řad.
		/// </summary>
		public TzCommandError SetDefaultNumRange(INumRange numRange)
		{
			// The request is one row in an "IsDefault" table: which default flag, which table, and
			// the chosen number range ID. A null numRange throws on numRange.ID inside the try and
			// comes back as Exception.
			TzCommandError result = TzCommandError.NoError;

			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.ClientSetDefaultNumRange))
				{
					DataTable tblName = query.DS.Tables.Add("IsDefault");
					tblName.Columns.Add("defEnum", typeof(int));
					tblName.Columns.Add("defTable", typeof(int));
					tblName.Columns.Add("defValue", typeof(int));

					DataRow dr = tblName.NewRow();
					dr["defEnum"] = (int)TzDefaultFilter.NumRangeIsDefault;
					dr["defTable"] = (int)TzTable.NumRange;
					dr["defValue"] = numRange.ID;
					tblName.Rows.Add(dr);

					using (TzQuery outQuery = ProcessQuery(query))
					{
						result = outQuery.Result;
						if (result == TzCommandError.NoError)
						{
							// Mirrors the server change locally without reloading: every cached
							// range whose ID equals numRange.ID becomes default and all others
							// lose the flag.
							foreach (NumRange item in NumRanges)
								item[TzNumRangeFrnFilter.IsDefault].Value = (item.ID == numRange.ID ? true : false);
						}
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SetDefaultNumRange", ex);
				return TzCommandError.Exception;
			}
		}

		public TzCommandError NewClient(IClient client)
		{
			TzCommandError result = TzCommandError.NoError;

			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.NewClient))
				{
					// A non-Client argument gives null here, so the export below throws and the
					// method returns Exception.
					Client cls = client as Client;
					// Only the primary-key fields plus AccountingYearID, CountryCode and
					// FiscalYear are sent. The server fills in the rest.
					DataTable tblName = cls.ExportToDataTable(TzFilter.EmptyFilter | cls.TableInfo.FilterPrimary | TzClientFrnFilter.AccountingYearID | TzClientFrnFilter.CountryCode | TzClientFrnFilter.FiscalYear);
					query.DS.Tables.Add(tblName);

					using (TzQuery outQuery = ProcessQuery(query))
					{
						result = outQuery.Result;
						if (result == TzCommandError.NoError)
						{
							// The server answers in a table named like the client's own table. Its
							// first row is imported back into the same object, so the caller's
							// reference receives the server-assigned values.
							tblName = outQuery.DS.Tables[cls.TableName];
							DataRow dr = tblName.Rows[0];
							cls.Import(dr);

							//tzclient není do této kolekce vkládán automaticky
							//všechny klienti musí být v listu, který poté aktualizuje pohledy
							clientList.Add(cls);
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.NewClient", ex);
				return TzCommandError.Exception;
			}
		}

		public TzCommandError SaveClient(IClient client)
		{
			TzCommandError result = TzCommandError.NoError;

			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.SaveClient))
				{
					Client cls = client as Client;
					// Unlike NewClient, the full record is exported, and the server's row is
					// re-imported so local values match what was stored.
					DataTable tblName = cls.ExportToFullDataTable();
					query.DS.Tables.Add(tblName);

					using (TzQuery outQuery = ProcessQuery(query))
					{
						result = outQuery.Result;
						if (result == TzCommandError.NoError)
						{
							tblName = outQuery.DS.Tables[cls.TableName];
							DataRow dr = tblName.Rows[0];
							cls.Import(dr);
						}
					}
				}


				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveClient", ex);
				return TzCommandError.Exception;
			}
		}

		public TzCommandError DeleteClient(IClient client)
		{
			TzCommandError result = TzCommandError.NoError;

			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.ClientDelete))
				{
					Client cls = client as Client;

					// The delete is expressed as a flagged record: IsDelete is set on the object
					// itself, and only ID, GUID and that flag are sent.
					cls[TzClientFrnFilter.IsDelete].Value = true;
					DataTable tblName = cls.ExportToDataTable(TzFilter.EmptyFilter | TzClientFilter.ID | TzClientFilter.GUID | TzClientFrnFilter.IsDelete);
					query.DS.Tables.Add(tblName);

					using (TzQuery outQuery = ProcessQuery(query))
					{
						result = outQuery.Result;
						if (result == TzCommandError.NoError)
						{
							// An ID of -1 marks the object as no longer stored. Removing it from
							// clientList keeps the views built from that list in step.
							cls.ID = -1;
							clientList.Remove(cls);
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.DeleteClient", ex);
				return TzCommandError.Exception;
			}
		}

		#endregion

		#region IFiscalYearManager

		public TzCommandError LoadFiscalYears(IClient client)
		{
			TzCommandError result = TzCommandError.NoError;
			
			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.FiscalYearLoadAll))
				{
					// The whole client row is sent as the key for the load.
					DataTable tblName = (client as Client).ExportToDataTable();
					query.DS.Tables.Add(tblName);

					using (TzQuery outQuery = ProcessQuery(query))
					{
						result = outQuery.Result;
						if (result == TzCommandError.NoError)
						{
							// The list of the client passed in is cleared only after a successful
							// reply, so on any error the previous fiscal years stay in place.
							client.FiscalYears.Clear();
							tblName = outQuery.DS.Tables["FiscalYear"];
							foreach (DataRow dr in tblName.Rows)
							{
								FiscalYear cls = new FiscalYear();
								cls.Import(dr);
								client.FiscalYears.Add(cls);
							}
						}
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.LoadFiscalYears", ex);
				return TzCommandError.Exception;
			}
		}

		public TzCommandError NewFiscalYear(IFiscalYear fy, bool isCopyNumRanges, bool isResetNumRanges, CopyBudgetType copyBudgetType)
		{
			TzCommandError result = TzCommandError.NoError;

			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.NewFiscalYear))
				{
					FiscalYear cls = fy as FiscalYear;
					DataTable tblName = cls.ExportToDataTable();
					query.DS.Tables.Add(tblName);

					#region Parameters

					// A second table carries the wizard options next to the fiscal-year row.
					DataTable tblSettings = query.DS.Tables.Add("FiscalYearWizardSettings");
					tblSettings.Columns.Add("copyNumRange", typeof(Boolean));
					tblSettings.Columns.Add("resetNumRange", typeof(Boolean));
					tblSettings.Columns.Add("copyBudgetKind", typeof(Int32));
					tblSettings.Columns.Add("copyBudget", typeof(Boolean));

					DataRow dr = tblSettings.NewRow();
					dr["copyNumRange"] = isCopyNumRanges;
					dr["resetNumRange"] = isResetNumRanges;
					dr["copyBudgetKind"] = (int)copyBudgetType;
					// Derived from the budget kind: CopyBudgetType.NotCopy gives false, and any
					// other value gives true, so the two budget columns cannot disagree.
					dr["copyBudget"] = (copyBudgetType == CopyBudgetType.NotCopy ? false : true);
					tblSettings.Rows.Add(dr);

					#endregion

					using (TzQuery outQuery = ProcessQuery(query))
					{
						result = outQuery.Result;
						if (result == TzCommandError.NoError)
						{
							tblName = outQuery.DS.Tables[cls.TableName];
							DataRow drResult = tblName.Rows[0];
							cls.Import(drResult);

							// The new year is added to the manager's client field, not to a client
							// passed by the caller.
							client.FiscalYears.Add(cls);
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.NewFiscalYear", ex);
				return TzCommandError.Exception;
			}
		}

		public TzCommandError SaveFiscalYear(IFiscalYear fy)
		{
			TzCommandError result = TzCommandError.NoError;

			try
			{
				FiscalYear cls = fy as FiscalYear;
				
				// The command depends on the ID. A positive ID saves an existing year, while 0 or
				// -1 (as left by DeleteFiscalYear) sends NewFiscalYear. That path sends no wizard
				// settings table and does not add the year to client.FiscalYears.
				using (TzQuery query = new TzQuery(this, cls.ID > 0 ? TzCommand.FiscalYearSave : TzCommand.NewFiscalYear))
				{
					DataTable tblName = cls.ExportToDataTable();
					query.DS.Tables.Add(tblName);

					using (TzQuery outQuery = ProcessQuery(query))
					{
						result = outQuery.Result;
						if (result == TzCommandError.NoError)
						{
							tblName = outQuery.DS.Tables[cls.TableName];
							DataRow dr = tblName.Rows[0];
							cls.Import(dr);
						}
					}
				}


				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveFiscalYear", ex);
				return TzCommandError.Exception;
			}
		}

		public TzCommandError DeleteFiscalYear(IFiscalYear fy)
		{
			TzCommandError result = TzCommandError.NoError;

			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.FiscalYearDelete))
				{
					FiscalYear cls = fy as FiscalYear;
					// Only the ID column is sent, which is enough for the server to find the row.
					DataTable tblName = cls.ExportToDataTable(TzFilter.EmptyFilter | TzFiscalYearFilter.ID);
					query.DS.Tables.Add(tblName);

					using (TzQuery outQuery = ProcessQuery(query))
					{
						result = outQuery.Result;
						if (result == TzCommandError.NoError)
						{
							// As with clients, -1 marks the object as deleted, and it is dropped
							// from the current client's fiscal-year list.
							cls.ID = -1;
							client.FiscalYears.Remove(cls);
						}
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.DeleteFiscalYear", ex);
				return TzCommandError.Exception;
			}
		}

		public TzCommandError GetAccountPostings(int accountID, DateTime dateFrom, DateTime dateUntil, out IData AccountPostings)
		{
			TzCommandError result = TzCommandError.NoError;

			// The out list is created before the try block, so the caller always gets a list:
			// empty on failure, or holding the rows mapped before an exception.
			AccountPostings = new DataRowList<BalancePosting>();

			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.ViewAccountPosting2))
				{
					DataTable myTable = query.DS.Tables.Add("Search");
					myTable.Columns.Add("accountID", typeof(Int32));
					myTable.Columns.Add("dateFrom", typeof(DateTime));
					myTable.Columns.Add("dateUntil", typeof(DateTime));
					myTable.Columns.Add("setDefault", typeof(Boolean));

					DataRow dr = myTable.NewRow();
					dr["accountID"] = accountID;
					dr["dateFrom"] = dateFrom;
					dr["dateUntil"] = dateUntil;
					// setDefault is always sent as false from here.
					dr["setDefault"] = false;
					myTable.Rows.Add(dr);

					using (TzQuery outQuery = ProcessQuery(query))
					{
						result = outQuery.Result;
						if (result == TzCommandError.NoError)
						{
							// Each column is mapped with a null fallback: -1 for numbers and
							// foreign keys, Guid.Empty, DateTime.MinValue, an empty string, 0 for
							// amounts, and false. Non-null values are unboxed directly, so a
							// column returned with another type (for example Int64 for docNum)
							// throws InvalidCastException and the call ends as Exception.
							foreach (DataRow row in outQuery.DS.Tables["Posting"].Rows)
							{
								BalancePosting item = new BalancePosting();
								item.TransactionFID = (row.IsNull("TransactionFID") ? Guid.Empty : (Guid)row["TransactionFID"]);
								item.DocNum = (row.IsNull("docNum") ? -1 : (Int32)row["docNum"]);
								item.DocDate = (row.IsNull("docDate") ? DateTime.MinValue : (DateTime)row["docDate"]);
								item.Text = (row.IsNull("text") ? String.Empty : (String)row["text"]);
								item.ContraAccountCode = (row.IsNull("contraAccount") ? String.Empty : (String)row["contraAccount"]);
								item.DebitAmount = (row.IsNull("debitAmount") ? 0 : (Decimal)row["debitAmount"]);
								item.CreditAmount = (row.IsNull("creditAmount") ? 0 : (Decimal)row["creditAmount"]);
								item.VatAmount = (row.IsNull("vatAmount") ? 0 : (Decimal)row["vatAmount"]);
								item.VatCode = (row.IsNull("vatCode") ? String.Empty : (String)row["vatCode"]);
								item.VatPercent = (row.IsNull("vatPercent") ? 0 : (Decimal)row["vatPercent"]);
								item.Balance = (row.IsNull("balance") ? 0 : (Decimal)row["balance"]);
								item.CurrencyCode = (row.IsNull("currencyCode") ? String.Empty : (String)row["currencyCode"]);
								item.FcAmount = (row.IsNull("fcAmount") ? 0 : (Decimal)row["fcAmount"]);
								item.ExchangeRate = (row.IsNull("exchangeRate") ? 0 : (Decimal)row["exchangeRate"]);
								item.DebitFcAmount = (row.IsNull("debitFcAmount") ? 0 : (Decimal)row["debitFcAmount"]);
								item.CreditFcAmount = (row.IsNull("creditFcAmount") ? 0 : (Decimal)row["creditFcAmount"]);
								item.BalanceFC = (row.IsNull("balanceFC") ? 0 : (Decimal)row["balanceFC"]);
								item.PartyNum = (row.IsNull("partyNum") ? -1 : (Int32)row["partyNum"]);
								item.PartyName = (row.IsNull("partyName") ? String.Empty : (String)row["partyName"]);
								item.InvoiceNum = (row.IsNull("invoiceNum") ? -1 : (Int32)row["invoiceNum"]);
								item.FreeInvoiceNum = (row.IsNull("freeInvoiceNum") ? String.Empty : (String)row["freeInvoiceNum"]);
								item.CostCenterCode = (row.IsNull("costCenterCode") ? String.Empty : (String)row["costCenterCode"]);
								item.UserName = (row.IsNull("userName") ? String.Empty : (String)row["userName"]);
								item.ModifyDate = (row.IsNull("modifyDate") ? DateTime.MinValue : (DateTime)row["modifyDate"]);
								item.IsCFPosting = (row.IsNull("isCFPosting") ? false : (Boolean)row["isCFPosting"]);
								item.VatFID = (row.IsNull("vatFID") ? -1 : (int)row["vatFID"]);
								item.CurrencyFID = (row.IsNull("currencyFID") ? -1 : (int)row["currencyFID"]);
								item.PostingTypeFID = (row.IsNull("postingTypeFID") ? -1 : (int)row["postingTypeFID"]);

								AccountPostings.Add(item);
							}
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.GetAccountPostings", ex);
				return TzCommandError.Exception;
			}
		}

		#endregion

		#region TzClient

		public TzCommandError SaveCOATreeView(ICOATreeView coaTreeView)
		{
			TzCommandError result = TzCommandError.NoError;

			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.ChartOfAccountsSaveTreeView))
				{
					// The exported tree-view row is reused as the request. Its source column gets
					// the node's own ID, its destination column gets ParentID, and action is
					// false. This relies on the export returning at least one row with those three
					// columns.
					DataTable tblName = ((coaTreeView as COATreeView).ExportToDataTable());
					tblName.Rows[0]["coaTreeViewID_Src"] = coaTreeView.ID;
					tblName.Rows[0]["coaTreeViewID_Dst"] = coaTreeView.ParentID;
					tblName.Rows[0]["action"] = false;
					query.DS.Tables.Add(tblName);

					// The five assignment foreign keys go in a separate one-row "Assignment" table
					// rather than in the tree-view row.
					tblName = new DataTable("Assignment");
					tblName.Columns.Add("capitalPartnerFID", typeof(int));
					tblName.Columns.Add("privatePartnerFID", typeof(int));
					tblName.Columns.Add("liquidityGroupFID", typeof(int));
					tblName.Columns.Add("depreciationFID", typeof(int));
					tblName.Columns.Add("interestFID", typeof(int));

					DataRow dr = tblName.NewRow();
					dr["capitalPartnerFID"] = coaTreeView.CapitalPartnerFID;
					dr["privatePartnerFID"] = coaTreeView.PrivatePartnerFID;
					dr["liquidityGroupFID"] = coaTreeView.LiquidityGroupFID;
					dr["depreciationFID"] = coaTreeView.DepreciationFID;
					dr["interestFID"] = coaTreeView.InterestFID;

					tblName.Rows.Add(dr);
					query.DS.Tables.Add(tblName);

					// The account table is added only when a linked account exists. The server
					// must therefore accept requests both with and without it.
					if (coaTreeView.Account != null)
					{
						tblName = (coaTreeView.Account as Account).ExportToDataTable();
						query.DS.Tables.Add(tblName);
					}

					using (TzQuery outQuery = ProcessQuery(query))
					{
						// Only the result code is used. Nothing from the reply is imported, so the
						// caller's objects keep their local values.
						result = outQuery.Result;
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveCOATreeView", ex);
				return TzCommandError.Exception;
			}
		}


		public TzCommandError SetRepLanguage(RepLanguage repLanguage)
		{
			TzCommandError result = TzCommandError.NoError;

			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.UpdateRepLanguage))
				{
					// The current report language is sent as one column in a one-row "Global"
					// table.
					DataTable tblName = query.DS.Tables.Add("Global");
					tblName.Columns.Add("currRepLanguageFID", typeof(Int32));

					DataRow dr = tblName.NewRow();
					dr["currRepLanguageFID"] = repLanguage.ID;
					tblName.Rows.Add(dr);

					using (TzQuery outQuery = ProcessQuery(query))
					{
						result = outQuery.Result;
						if (result == TzCommandError.NoError)
						{
							// On success the passed language's data is imported into the manager's
							// own repLanguage field. That field is a different object from the
							// parameter of the same name.
							this.repLanguage.Import((TzDataRow)repLanguage);
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SetRepLanguage", ex);
				return TzCommandError.Exception;
			}
		}
		#endregion

		/// <summary>
		/// Passing 0, 0, 0 asks for a non-virtual, non-top load of every row. The row count is
		/// discarded.
		/// </summary>
		[ComVisible(false)]
		public TzCommandError GetDataView<TDataView, TClass>(DataViewManager<TDataView, TClass> dataViewManager, out IList<TClass> list)
			where TDataView : TzDataView, new()
			where TClass : new()
		{
			return this.GetDataView(dataViewManager, 0, 0, 0, out list, out int totalItems);
		}

		/// <summary>
		/// Forwards the paging arguments unchanged. totalItems then comes from the data view's row
		/// count, but only when the manager's runtime type derives from VirtualDataViewManager.
		/// </summary>
		public TzCommandError GetVirtualDataView<TDataView, TClass>(VirtualDataViewManager<TDataView, TClass> dataViewManager, int topValue, int startIndex, int itemsCount, out IList<TClass> list, out int totalItems)
			where TDataView : TzDataView, new()
			where TClass : new()
		{
			return this.GetDataView(dataViewManager, topValue, startIndex, itemsCount, out list, out totalItems);
		}

		/// <summary>
		/// Only a top value is passed. With itemsCount 0 the request stays non-virtual.
		/// </summary>
		public TzCommandError GetVirtualDataViewTop<TDataView, TClass>(DataViewManager<TDataView, TClass> dataViewManager, int topValue, out IList<TClass> list)
			where TDataView : TzDataView, new()
			where TClass : new()
		{
			return this.GetDataView(dataViewManager, topValue, 0, 0, out list, out int totalItems);
		}

		public CCDataAmount GetCCAmounts(string clientName, string code, string ccCode, DateTime dateFrom, DateTime dateUntil, out string msg)
		{
			// The message "OK" means success. Every failure returns null and leaves a different
			// text in msg.
			msg = "OK";
			Client cl = this.FindClientByName(clientName, out msg);
			if (msg != "OK")
				return null;

			// Dates are compared with the first fiscal year in the list, which therefore must
			// exist, but are replaced with the current FiscalYear's dates. For example, a dateFrom
			// before that start becomes the current year's start, and a dateUntil before that
			// start becomes the current year's end.
			if (dateFrom < cl.FiscalYears[0].DateFrom)
				dateFrom = cl.FiscalYear.DateFrom;
			if (dateUntil < cl.FiscalYears[0].DateFrom)
				dateUntil = cl.FiscalYear.DateUntil;
			// If the range is still reversed, it collapses to the single day dateFrom.
			if (dateUntil < dateFrom)
				dateUntil = dateFrom;

			ClientKey clientKey = new ClientKey(cl.ID);
			CodeKey key = new CodeKey(ccCode);
			BalKey fyKey = new BalKey(dateFrom, dateUntil);
			// The cache is keyed by client, CC code and date range. A miss triggers one load for
			// that key, and a load error is turned into msg.
			if (ccAmountCache.GetData(clientKey, key, fyKey) == null)
			{
				TzCommandError error = this.LoadCCAmounts(clientKey, key, fyKey);
				if (error != TzCommandError.NoError)
				{
					msg = this.GetErrorMessage(error);
					return null;
				}
			}

			// The second lookup adds the account code as a fourth key. A null result here means
			// that code was not among the loaded amounts.
			object data = ccAmountCache.GetData(clientKey, key, fyKey, new CodeKey(code));
			if (data == null) // třeba není správný název CC kódu
			{
				msg = "#error: Please enter valid Code and CC Code";
				return null;
			}
			return data as CCDataAmount;
		}

		#region helpers

		public TzCommandError GetDataView<TDataView, TClass>(DataViewManager<TDataView, TClass> dataViewManager, int topValue, int startIndex, int itemsCount, out IList<TClass> list, out int totalItems)
			where TDataView : TzDataView, new()
			where TClass : new()
		{
			totalItems = 0;
			list = new List<TClass>();
			try
			{
				using (TzQuery query = new TzQuery(this, dataViewManager.Command))
				{
					var dataView = dataViewManager.GetDataView();
					dataView.IgnoreIncomingRowItemCount = true;
					dataView.WithSchema = false;
					dataView.Action = TzDVActionEnum.Prev;
					// topValue 0 requests sizing. Any other value asks the server for at most that
					// many rows.
					dataView.State = topValue == 0 ? TzDataViewState.Sizing : TzDataViewState.BTopValue;
					dataView.TopValue = topValue;
					// The buffer is half the page, and the start index is moved by it. For
					// example, startIndex 100 with itemsCount 50 gives BufferSize 25 and
					// StartIndex 125. With itemsCount 0 both stay at 0 and startIndex.
					dataView.BufferSize = itemsCount / 2;
					dataView.StartIndex = startIndex + dataView.BufferSize;
					// A page size of 0 turns virtual mode off, so the whole result is requested in
					// one go.
					if (itemsCount == 0)
					{
						dataView.VirtualModeOn = false;
						dataView.IsNotVirtualrequest = true;
					}
					else
					{
						dataView.VirtualModeOn = true;
						dataView.IsNotVirtualrequest = false;
					}
					dataView.PrepareDataSet(query.DS);
					using (TzQuery outQuery = ProcessQuery(query))
					{
						if (outQuery.Result != TzCommandError.NoError)
							return outQuery.Result;

						
						list = dataViewManager.MapData(outQuery.DS.Tables[dataView.TableName]);
						// totalItems first counts every mapped row, before any local paging.
						totalItems = list.Count;
						// A manager that is not a VirtualDataViewManager subclass gets paged here
						// in memory. For example, 300 rows with startIndex 100 and itemsCount 50
						// keep rows 100 to 149, and totalItems stays 300. Type.IsSubclassOf is
						// false for the exact VirtualDataViewManager type itself, so only derived
						// managers skip this.
						if (itemsCount > 0 && !dataViewManager.GetType().IsSubclassOf(typeof(VirtualDataViewManager<TDataView, TClass>)))
						{
							list = list.Skip(startIndex).Take(itemsCount).ToList();
						}
						dataView.FillData(outQuery.DS, true);
						// For virtual managers the count is replaced by the data view's RowsCount,
						// filled by FillData on the previous line.
						if (dataViewManager.GetType().IsSubclassOf(typeof(VirtualDataViewManager<TDataView, TClass>)))
							totalItems = dataView.RowsCount;
					}
				}
				return TzCommandError.NoError;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.GetDataView", ex);
				return TzCommandError.Exception;
			}
		}
		#endregion

		#region FR tree

		/// <summary>
		/// query po načtení dat
		/// </summary>
		private TzCommandError LoadFrTree(int clientFID = -1)
		{
			TzCommandError result = TzCommandError.NoError;

			try
			{
				// Any ID of zero or less selects the current client.
				if (clientFID <= 0)
					clientFID = client.ID;

				using (TzQuery query = new TzQuery(this, TzCommand.FrTreeViewListByClient))
				{
					DataTable dt = query.DS.Tables.Add("FrTreeView");
					dt.Columns.Add("clientFID", typeof(Int32));
					dt.Columns.Add("clientGUID", typeof(Guid));

					DataRow dr = dt.NewRow();
					dt.Rows.Add(dr);
					dt.Rows[0]["clientFID"] = clientFID;
					// The GUID comes from dictIdClients. An ID missing from that dictionary throws
					// KeyNotFoundException, which is caught and returned as Exception. The row is
					// added first and then filled through Rows[0].
					dt.Rows[0]["clientGUID"] = this.dictIdClients[clientFID].GUID;

					using (TzQuery outQuery = ProcessQuery(query))
					{
						result = outQuery.Result;
						if (result != TzCommandError.NoError)
							return result;
						TzDataTable source = new TzDataTable(outQuery.DS.Tables["FrTreeView"]);

						ClientKey key = new ClientKey(clientFID);
						// The client's cache entries are reset only after a successful reply, so a
						// failed load keeps the old entries. Each returned row is then stored
						// under its own row key.
						frCache.ResetCache(key);
						foreach (TzDataRow row in source.Rows)
						{
							frCache.AddData(row, key, new TzDataRowKey(row));
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.LoadFrTree", ex);
				return TzCommandError.Exception;
			}
		}

		public TzCommandError LoadFrTrees()
		{
			TzCommandError result = TzCommandError.NoError;

			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.FrTreeViewList))
				{
					using (TzQuery outQuery = ProcessQuery(query))
					{
						result = outQuery.Result;
						if (result != TzCommandError.NoError)
							return result;

						// The reply holds every tree in "FrTree" and all nodes of all trees in one
						// "FrTreeView" table.
						TzDataTable tblFrTree = new TzDataTable(outQuery.DS.Tables["FrTree"]);
						DataTable tblFrTreeView = outQuery.DS.Tables["FrTreeView"];
						Dictionary<int, DataTable> dictFrTreeView = new Dictionary<int, DataTable>();
						// Node rows are split by frTreeFID into per-tree tables. Clone copies only
						// the schema, and ImportRow then copies each row into its tree's table,
						// keeping the original row order.
						foreach (DataRow dr in tblFrTreeView.Rows)
						{
							DataTable frTreeView = null;
							if (!dictFrTreeView.TryGetValue((int)dr["frTreeFID"], out frTreeView))
							{
								frTreeView = tblFrTreeView.Clone();
								dictFrTreeView.Add((int)dr["frTreeFID"], frTreeView);
							}

							frTreeView.ImportRow(dr);
						}
						// The list is cleared only after a successful reply, then rebuilt from the
						// FrTree rows.
						frTreeList.Clear();
						foreach (TzDataRow dr in tblFrTree.Rows)
						{
							FrTree item = new FrTree();
							item.Import(dr);

							frTreeList.Add(item);

							// Only trees that own node rows get a node hierarchy. TzDBTree builds
							// it from the flat table, and LoadFrTreeNodes copies it into the
							// FrTree's Nodes.
							if (dictFrTreeView.ContainsKey(item.ID))
							{
								TzDBTree dbTree = new TzDBTree(new TzFRTreeViewDataRow());
								dbTree.Load(dictFrTreeView[item.ID]);
								LoadFrTreeNodes(item.Nodes as DataRowList<FrTreeView>, dbTree.Nodes);
							}
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.LoadFrTrees", ex);
				return TzCommandError.Exception;
			}
		}

		/// <summary>
		/// Walks the hierarchy depth first. Each node's children are filled into the new item
		/// before the item is appended to its parent list, so the order of nodes at each level
		/// follows the source.
		/// </summary>
		private void LoadFrTreeNodes(DataRowList<FrTreeView> nodes, TzDBTreeNodes treeNodes)
		{
			foreach (TzDBTreeNode treeNode in treeNodes)
			{
				FrTreeView item = new FrTreeView();
				item.Import(treeNode.DataRow);
				if (treeNode.Nodes.Count > 0)
					LoadFrTreeNodes(item.Nodes as DataRowList<FrTreeView>, treeNode.Nodes);

				nodes.Add(item);
			}
		}
		#endregion
	}
}
