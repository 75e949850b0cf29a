/*
 * Sends client-side requests to the server for user profiles, per-application user settings,
 * password changes, the default number range, clients, fiscal years, account postings and
 * chart-of-accounts entries. Most methods build a TzQuery for one command and fill its DataSet
 * with a table exported from the entity or built by hand with named columns. They pass it to
 * ProcessQuery and, mostly only when the returned Result is OK, import the reply rows back into
 * the entity and into local state such as userList, hashUsers, clientList, NumRanges or
 * client.FiscalYears. Apart from the delegating GetAccountPostings overload, every method catches
 * any exception, reports it through OnExceptionCatched with a method label and returns
 * INTERNAL_API_EXCEPTION instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Data;
using System.Transactions;
using DradaVel;
using IxtaVik;

namespace PelvaTor
{
	public partial class TzClientManager : TzBaseClientManager, DradaVel.IClientQueryManager
	{
		#region Inherited API
		/// <summary>
		/// Saves the given account, or the userAccount field when user is null, and imports the
		/// returned UserAccount row back into it. If the saved account has the same ID as
		/// UserAccount, that account takes the new values and OnUserProfileChanged is raised. A
		/// login not yet in hashUsers is added to both userList and hashUsers.
		/// </summary>
		public TzCommandError SaveUserProfile(IUserAccount user = null)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				if (user == null)
				{
					user = userAccount;
				}
				// The as-cast yields null for an IUserAccount that is not a UserAccount, so the
				// export below then throws and the catch returns INTERNAL_API_EXCEPTION.
				var tUser = user as UserAccount;
				using (var query = new TzQuery(this, TzCommand.CMD_USERACCOUNT_SAVE))
				{

					// The filter decides which columns are exported: the table's FilterPrimary
					// columns plus the old, new and confirm password fields and the changePassword
					// flag travel with the save command.
					var dt = tUser.ExportToDataTable(TzFilter.EmptyFilter | tUser.TableInfo.FilterPrimary |
						TzUserAccountFrnFilter.passwordUser |
						TzUserAccountFrnFilter.passwordNew |
						TzUserAccountFrnFilter.passwordConfirm |
						TzUserAccountFrnFilter.changePassword
						);
					query.DS.Tables.Add(dt);
					using (var q = ProcessQuery(query))
					{
						result = q.Result;
						if (result == TzCommandError.OK)
						{
							// The reply table is looked up by the fixed name UserAccount, and its
							// first row must exist; an empty reply throws and ends in the catch.
							dt = q.DS.Tables["UserAccount"];
							DataRow dr = dt.Rows[0];
							tUser.Import(dr);
							if (UserAccount.ID == tUser.ID)
							{
								UserAccount.Import(tUser);
								OnUserProfileChanged();
							}
							// Keyed by login, so saving the same login again does not add a second
							// entry to userList.
							if (!hashUsers.ContainsKey(user.Login))
							{
								userList.Add(tUser);
								hashUsers.Add(user.Login, tUser);
							}
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveUserProfile", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		/// <summary>
		/// Stores one settings string per login and application ID. The request table reuses
		/// UserAccount.TABLE_NAME but has only the three hand-made columns and one row, and only
		/// the reply's Result is read.
		/// </summary>
		public TzCommandError SaveUserCustomSettings(string applicationID, string settings, IUserAccount user = null)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				if (user == null)
				{
					user = userAccount;
				}
				// The discarded cast throws InvalidCastException for an IUserAccount that is not a
				// UserAccount, so such a user reaches the catch before any query is built.
				_ = (UserAccount)user;
				using (var query = new TzQuery(this, TzCommand.CMD_USERSETT_SAVE))
				{
					var dt = new DataTable(UserAccount.TABLE_NAME);
					dt.Columns.Add("login", typeof(string));
					dt.Columns.Add("applicationID", typeof(string));
					dt.Columns.Add("settings", typeof(string));
					query.DS.Tables.Add(dt);
					dt.Rows.Add(new object[] { user.Login, applicationID, settings });
					using (var q = ProcessQuery(query))
					{
						result = q.Result;
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveUserCustomSettings", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		/// <summary>
		/// Same request shape as SaveUserCustomSettings without the settings column; the outcome of
		/// Query is returned from inside the using block, so the query is disposed after Query
		/// returns.
		/// </summary>
		public TzCommandError DeleteUserCustomSettings(string applicationID, IUserAccount user = null)
		{
			try
			{
				if (user == null)
				{
					user = userAccount;
				}
				_ = (UserAccount)user;
				using (var query = new TzQuery(this, TzCommand.CMD_USERSETT_DELETE))
				{
					var dt = new DataTable(UserAccount.TABLE_NAME);
					dt.Columns.Add("login", typeof(string));
					dt.Columns.Add("applicationID", typeof(string));
					query.DS.Tables.Add(dt);
					dt.Rows.Add(new object[] { user.Login, applicationID });
					return Query(query);
				}
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveUserCustomSettings", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		public TzCommandError GetUserCustomSettings(string applicationID, out string settings, IUserAccount user = null)
		{
			TzCommandError result = TzCommandError.OK;
			// Preset so the out value is defined when the command fails or an exception is caught.
			settings = String.Empty;
			try
			{
				if (user == null)
				{
					user = userAccount;
				}
				_ = (UserAccount)user;
				using (var query = new TzQuery(this, TzCommand.CMD_USERSETT_LOAD))
				{
					var dt = new DataTable(UserAccount.TABLE_NAME);
					dt.Columns.Add("login", typeof(string));
					dt.Columns.Add("applicationID", typeof(string));
					query.DS.Tables.Add(dt);
					dt.Rows.Add(new object[] { user.Login, applicationID });
					using (var q = ProcessQuery(query))
					{
						result = q.Result;
						if (result == TzCommandError.OK)
						{
							dt = q.DS.Tables["UserAccount"];
							// Only the first reply row is read; a DBNull value turns into an empty
							// string through ToString.
							settings = dt.Rows[0]["settings"].ToString();
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.GetUserCustomSettings", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		/// <summary>
		/// Lists the application IDs that have stored settings for the login, one array element per
		/// reply row, e.g. rows with applicationID A and B give { "A", "B" }. The out array starts
		/// empty and stays empty on failure.
		/// </summary>
		public TzCommandError GetUserCustomSettingsList(out string[] settings, IUserAccount user = null)
		{
			TzCommandError result = TzCommandError.OK;
			settings = new string[0];
			try
			{
				if (user == null)
				{
					user = userAccount;
				}
				_ = (UserAccount)user;
				using (var query = new TzQuery(this, TzCommand.CMD_USERSETT_LIST))
				{
					var dt = new DataTable(UserAccount.TABLE_NAME);
					dt.Columns.Add("login", typeof(string));
					query.DS.Tables.Add(dt);
					dt.Rows.Add(new object[] { user.Login });
					using (var q = ProcessQuery(query))
					{
						result = q.Result;
						if (result == TzCommandError.OK)
						{
							dt = q.DS.Tables["UserAccount"];
							settings = dt.Rows.Cast<DataRow>().Select(dr => dr["applicationID"].ToString()).ToArray();
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.GetUserCustomSettings", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		/// <summary>
		/// Loads the profile of userAccount first and returns its error if that fails. It then sets
		/// the old, new and confirm password fields and the changePassword flag and saves through
		/// SaveUserProfile; confirm gets the same value as new.
		/// </summary>
		public TzCommandError ChangeUserPassword(string oldPassword, string newPassword)
		{
			try
			{
				TzCommandError cerr = LoadUserProfile(userAccount);
				if (cerr != TzCommandError.OK)
				{
					return cerr;
				}
				userAccount[TzUserAccountFrnFilter.passwordUser].Value = oldPassword;
				userAccount[TzUserAccountFrnFilter.passwordNew].Value = newPassword;
				userAccount[TzUserAccountFrnFilter.passwordConfirm].Value = newPassword;
				userAccount[TzUserAccountFrnFilter.changePassword].Value = true;
				return SaveUserProfile(userAccount);
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.ChangeUserPassword", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
			finally
			{
				// The finally block runs after success, failure and exception, so the passwords
				// and the flag do not stay set on userAccount for a later SaveUserProfile.
				userAccount[TzUserAccountFrnFilter.passwordUser].Value = null;
				userAccount[TzUserAccountFrnFilter.passwordNew].Value = null;
				userAccount[TzUserAccountFrnFilter.passwordConfirm].Value = null;
				userAccount[TzUserAccountFrnFilter.changePassword].Value = false;
			}
		}
		/// <summary>
		/// Sends one IsDefault row holding NumRangeFID, the FiscalYear table and the range ID. On
		/// OK every NumRange in NumRanges gets isDefault true only where its ID equals numRange.ID;
		/// e.g. ranges 3, 5, 7 with numRange.ID 5 become false, true, false.
		/// </summary>
		public TzCommandError SetDefaultNumRange(INumRange numRange)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				using (var query = new TzQuery(this, TzCommand.CMD_NUMRANGE_SETDEFAULT))
				{
					DataTable dt = query.DS.Tables.Add("IsDefault");
					dt.Columns.Add("defEnum", typeof(int));
					dt.Columns.Add("defTable", typeof(int));
					dt.Columns.Add("defValue", typeof(int));
					DataRow dr = dt.NewRow();
					dr["defEnum"] = (int)TzDefault.NumRangeFID;
					dr["defTable"] = (int)TzTable.FiscalYear;
					dr["defValue"] = numRange.ID;
					dt.Rows.Add(dr);
					using (TzQuery q = ProcessQuery(query))
					{
						result = q.Result;
						if (result == TzCommandError.OK)
						{
							foreach(NumRange nr in NumRanges)
							{
								nr[TzNumRangeFrnFilter.isDefault].Value = nr.ID == numRange.ID;
							}
						}
					}

				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SetDefaultNumRange", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		/// <summary>
		/// Exports the client's FilterPrimary columns plus its default currency, language and
		/// country references and sends the create command. On OK the first reply row, from the
		/// table named by the client's TableName, is imported and the client is added to
		/// clientList.
		/// </summary>
		public TzCommandError NewClient(IClient client)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				using (var query = new TzQuery(this, TzCommand.CMD_CLIENT_NEW))
				{
					Client _clt = client as Client;
					var dt = _clt.ExportToDataTable(TzFilter.EmptyFilter | _clt.TableInfo.FilterPrimary |
						TzClientFrnFilter.defCurrencyFID | TzClientFrnFilter.defLanguageFID | TzClientFrnFilter.defCountryFID);
					query.DS.Tables.Add(dt);
					using (var q = ProcessQuery(query))
					{
						result = q.Result;
						if (result == TzCommandError.OK)
						{
							dt = q.DS.Tables[_clt.TableName];
							DataRow dr = dt.Rows[0];
							_clt.Import(dr);
							clientList.Add(_clt);
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.NewClient", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		public TzCommandError SaveClient(IClient client)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				using (var query = new TzQuery(this, TzCommand.CMD_CLIENT_SAVE))
				{
					Client _clt = client as Client;
					// Unlike NewClient this sends the full exported table, and clientList is left
					// untouched.
					var dt = _clt.ExportToFullDataTable();
					query.DS.Tables.Add(dt);
					using (var q = ProcessQuery(query))
					{
						result = q.Result;
						if (result == TzCommandError.OK)
						{
							dt = q.DS.Tables[_clt.TableName];
							DataRow dr = dt.Rows[0];
							_clt.Import(dr);
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveClient", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		public TzCommandError DeleteClient(IClient client)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				using (var query = new TzQuery(this, TzCommand.CMD_CLIENT_DELETE))
				{
					Client _clt = client as Client;
					// Set on the object before export so the filter below carries removeDMS as
					// true in the request; the object keeps this value afterwards.
					_clt[TzClientFrnFilter.removeDMS].Value = true;
					var dt = _clt.ExportToDataTable(TzFilter.EmptyFilter | TzClientFilter.clientID | TzClientFilter.GUID |
						TzClientFrnFilter.removeDMS);
					query.DS.Tables.Add(dt);
					using (var q = ProcessQuery(query))
					{
						result = q.Result;
						if (result == TzCommandError.OK)
						{
							// Only on OK is the ID set to -1 and the client removed from
							// clientList; on failure both stay as they were.
							_clt.ID = -1;
							clientList.Remove(_clt);
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.DeleteClient", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		/// <summary>
		/// Sends the exported client and, on OK, clears client.FiscalYears and refills it with one
		/// new FiscalYear per row of the FiscalYear reply table; an empty reply leaves the list
		/// empty, and on failure the old list is kept.
		/// </summary>
		public TzCommandError LoadFiscalYears(IClient client)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				using (var query = new TzQuery(this, TzCommand.CMD_FISCALYEAR_LOAD))
				{
					var dt = (client as Client).ExportToDataTable();
					query.DS.Tables.Add(dt);
					using (var q = ProcessQuery(query))
					{
						result = q.Result;
						if (result == TzCommandError.OK)
						{
							client.FiscalYears.Clear();
							dt = q.DS.Tables["FiscalYear"];
							foreach (DataRow dr in dt.Rows)
							{
								FiscalYear fy = new FiscalYear();
								fy.Import(dr);
								client.FiscalYears.Add(fy);
							}
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.LoadFiscalYears", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		/// <summary>
		/// Sends the fiscal year plus a one-row FiscalYearWizardSettings table with the copy
		/// options. On OK the imported year is added to FiscalYears of the client field.
		/// </summary>
		public TzCommandError NewFiscalYear(IFiscalYear fy,
			bool isCopyNumRanges, bool isResetNumRanges, CopyBudgetType copyBudgetType)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				using (var query = new TzQuery(this, TzCommand.CMD_FISCALYEAR_NEW))
				{
					FiscalYear _fy = fy as FiscalYear;
					var dt = _fy.ExportToDataTable();
					query.DS.Tables.Add(dt);
					var copy = query.DS.Tables.Add("FiscalYearWizardSettings");
					copy.Columns.Add("copyNumRange", typeof(bool));
					copy.Columns.Add("resetNumRange", typeof(bool));
					copy.Columns.Add("copyBudgetKind", typeof(int));
					copy.Columns.Add("copyBudget", typeof(bool));
					var copyRow = copy.NewRow();
					copyRow["copyNumRange"] = isCopyNumRanges;
					copyRow["resetNumRange"] = isResetNumRanges;
					copyRow["copyBudgetKind"] = copyBudgetType;
					// Derived from copyBudgetType: NotCopy gives false, any other kind true, while
					// copyBudgetKind carries the kind itself.
					copyRow["copyBudget"] = copyBudgetType != CopyBudgetType.NotCopy;
					copy.Rows.Add(copyRow);
					using (var q = ProcessQuery(query))
					{
						result = q.Result;
						if (result == TzCommandError.OK)
						{
							dt = q.DS.Tables[_fy.TableName];
							DataRow dr = dt.Rows[0];
							_fy.Import(dr);
							client.FiscalYears.Add(_fy);
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.NewFiscalYear", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		public TzCommandError SaveFiscalYear(IFiscalYear fy)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				FiscalYear _fy = fy as FiscalYear;
				// An ID above zero sends the save command; zero or a negative ID sends the create
				// command instead.
				using (var query = new TzQuery(this, _fy.ID > 0 ? TzCommand.CMD_FISCALYEAR_SAVE : TzCommand.CMD_FISCALYEAR_NEW))
				{
					var dt = _fy.ExportToDataTable();
					query.DS.Tables.Add(dt);
					using (var q = ProcessQuery(query))
					{
						result = q.Result;
						if (result == TzCommandError.OK)
						{
							dt = q.DS.Tables[_fy.TableName];
							DataRow dr = dt.Rows[0];
							_fy.Import(dr);
							// After import the year is matched by ID: a match takes the new values
							// through Import, otherwise this object is added, so a year stored
							// here appears in the list once.
							FiscalYear t = client.FiscalYears.Cast<FiscalYear>().FirstOrDefault(f => f.ID == _fy.ID);
							if (t == null)
							{
								client.FiscalYears.Add(_fy);
							} else
							{
								t.Import(_fy);
							}
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveFiscalYear", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		public TzCommandError DeleteFiscalYear(IFiscalYear fy)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				using (var query = new TzQuery(this, TzCommand.CMD_FISCALYEAR_DELETE))
				{
					FiscalYear _fy = fy as FiscalYear;
					// Only the fiscalYearID column is sent for a delete.
					var dt = _fy.ExportToDataTable(TzFilter.EmptyFilter | TzFiscalYearFilter.fiscalYearID);
					query.DS.Tables.Add(dt);
					using (var q = ProcessQuery(query))
					{
						result = q.Result;
						if (result == TzCommandError.OK)
						{
							// The local entry is found by ID rather than by reference, so another
							// object with the same ID is removed too; no match leaves the list
							// unchanged.
							FiscalYear t = client.FiscalYears.Cast<FiscalYear>().FirstOrDefault(f => f.ID == _fy.ID);
							if (t != null)
							{
								client.FiscalYears.Remove(t);
							}
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.DeleteFiscalYear", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		public TzCommandError GetAccountPostings(int accountID, DateTime dateFrom, DateTime dateUntil, out IData AccountPostings)
		{
			// This overload never requests contra postings.
			return GetAccountPostings(accountID, dateFrom, dateUntil, false, out AccountPostings);
		}

		/// <summary>
		/// Buchungen eines Kontos; mit selectContraPostings liefert der Server je Beleg auch die Gegenbuchungen (Tabelle ContraPostings)
		/// </summary>
		public TzCommandError GetAccountPostings(int accountID, DateTime dateFrom, DateTime dateUntil, bool selectContraPostings, out IData AccountPostings)
		{
			TzCommandError result = TzCommandError.OK;
			// Created before the try so the caller gets an empty list when the command fails or an
			// exception is caught.
			AccountPostings = new DataRowList<BalancePosting>();
			try
			{
				using (var query = new TzQuery(this, TzCommand.CMD_POSTING_SEARCH))
				{
					DataTable dt = query.DS.Tables.Add("Search");
					dt.Columns.Add("accountID", typeof(int));
					dt.Columns.Add("dateFrom", typeof(DateTime));
					dt.Columns.Add("dateUntil", typeof(DateTime));
					dt.Columns.Add("setDefault", typeof(bool));
					dt.Columns.Add("selectContraPostings", typeof(bool));
					var dr = dt.NewRow();
					dr["accountID"] = accountID;
					dr["dateFrom"] = dateFrom;
					dr["dateUntil"] = dateUntil;
					// setDefault is sent as false on every call.
					dr["setDefault"] = false;
					dr["selectContraPostings"] = selectContraPostings;
					dt.Rows.Add(dr);
					using (var bqc = ProcessQuery(query))
					{
						result = bqc.Result;
						if (result == TzCommandError.OK)
						{
							// Gegenbuchungen je Beleg
							var contraRows = new Dictionary<Guid, List<DataRow>>();
							// Contra rows are grouped by transactionFID so each posting finds its
							// partners with one lookup, e.g. contra rows for transactions T1, T1,
							// T2 give T1 with two rows and T2 with one. The table is read only
							// when requested and present in the reply.
							if (selectContraPostings && bqc.DS.Tables.Contains("ContraPostings"))
							{
								foreach (DataRow c in bqc.DS.Tables["ContraPostings"].Rows)
								{
									var guid = (Guid)c["transactionFID"];
									if (!contraRows.TryGetValue(guid, out var rows))
										contraRows[guid] = rows = new List<DataRow>();
									rows.Add(c);
								}
							}
							foreach (var p in bqc.DS.Tables["Posting"].Rows.Cast<DataRow>())
							{
								// Each column maps DBNull to a fixed value: -1 for numbers and
								// keys, Guid.Empty, DateTime.MinValue, an empty string, zero or
								// false, so the resulting postings hold no DBNull.
								BalancePosting bp = new BalancePosting
								{
									TransactionFID = (p.IsNull("TransactionFID")) ? Guid.Empty : (Guid)p["TransactionFID"],
									DocNum = (p.IsNull("docNum")) ? -1 : (int)p["docNum"],
									DocType = (p.IsNull("docType")) ? string.Empty : (string)p["docType"],
									DocDate = (p.IsNull("docDate")) ? DateTime.MinValue : (DateTime)p["docDate"],
									Text = (p.IsNull("text")) ? string.Empty : (string)p["text"],
									ContraAccountCode = (p.IsNull("contraAccount")) ? string.Empty : (string)p["contraAccount"],
									DebitAmount = (p.IsNull("debitAmount")) ? decimal.Zero : (decimal)p["debitAmount"],
									CreditAmount = (p.IsNull("creditAmount")) ? decimal.Zero : (decimal)p["creditAmount"],
									VatAmount = (p.IsNull("vatAmount")) ? decimal.Zero : (decimal)p["vatAmount"],
									VatCode = (p.IsNull("vatCode")) ? string.Empty : (string)p["vatCode"],
									VatPercent = (p.IsNull("vatPercent")) ? decimal.Zero : (decimal)p["vatPercent"],
									Balance = (p.IsNull("balance")) ? decimal.Zero : (decimal)p["balance"],
									CurrencyCode = (p.IsNull("currencyCode")) ? string.Empty : (string)p["currencyCode"],
									FcAmount = (p.IsNull("fcAmount")) ? decimal.Zero : (decimal)p["fcAmount"],
									ExchangeRate = (p.IsNull("exchangeRate")) ? decimal.Zero : (decimal)p["exchangeRate"],
									DebitFcAmount = (p.IsNull("debitFcAmount")) ? decimal.Zero : (decimal)p["debitFcAmount"],
									CreditFcAmount = (p.IsNull("creditFcAmount")) ? decimal.Zero : (decimal)p["creditFcAmount"],
									BalanceFC = (p.IsNull("balanceFC")) ? decimal.Zero : (decimal)p["balanceFC"],
									PartyNum = (p.IsNull("partyNum")) ? -1 : (int)p["partyNum"],
									PartyName = (p.IsNull("partyName")) ? string.Empty : (string)p["partyName"],
									InvoiceNum = (p.IsNull("invoiceNum")) ? -1 : (int)p["invoiceNum"],
									FreeInvoiceNum = (p.IsNull("freeInvoiceNum")) ? string.Empty : (string)p["freeInvoiceNum"],
									CostCenterCode = (p.IsNull("costCenterCode")) ? string.Empty : (string)p["costCenterCode"],
									UserName = (p.IsNull("userName")) ? string.Empty : (string)p["userName"],
									ModifyDate = (p.IsNull("modifyDate")) ? DateTime.MinValue : (DateTime)p["modifyDate"],
									IsCFPosting = (p.IsNull("isCFPosting")) ? false : (bool)p["isCFPosting"],
									VatFID = (p.IsNull("vatFID")) ? -1 : (int)p["vatFID"],
									CurrencyFID = (p.IsNull("currencyFID")) ? -1 : (int)p["currencyFID"],
									PostingTypeFID = (p.IsNull("postingTypeFID")) ? -1 : (int)p["postingTypeFID"],
									HasAnyDocument = (p.IsNull("hasAnyDocument")) ? false : (bool)p["hasAnyDocument"],
								};
								// postingIndex is optional in the reply: a missing column or a
								// null value gives -1.
								bp.PostingIndex = (p.Table.Columns.Contains("postingIndex") && !p.IsNull("postingIndex")) ? Convert.ToInt32(p["postingIndex"]) : -1;
								// Contra rows of the same transaction are attached except the row
								// whose postingIndex equals this posting's own; rows without that
								// column or with a null index are kept. Example: posting index 2
								// and contra indexes 1, 2, 3 give contra postings from rows 1 and
								// 3, each with its accountCode as ContraAccountCode.
								if (contraRows.TryGetValue(bp.TransactionFID, out var contra))
									bp.ContraPostings = contra.Where(c => !c.Table.Columns.Contains("postingIndex") || c.IsNull("postingIndex") || Convert.ToInt32(c["postingIndex"]) != bp.PostingIndex)
										.Select(c => new BalancePosting
										{
											TransactionFID = bp.TransactionFID,
											ContraAccountCode = (c.Table.Columns.Contains("accountCode") && !c.IsNull("accountCode")) ? (string)c["accountCode"] : string.Empty,
											Text = (c.Table.Columns.Contains("text") && !c.IsNull("text")) ? (string)c["text"] : string.Empty,
											DebitAmount = (c.Table.Columns.Contains("debitAmount") && !c.IsNull("debitAmount")) ? (decimal)c["debitAmount"] : decimal.Zero,
											CreditAmount = (c.Table.Columns.Contains("creditAmount") && !c.IsNull("creditAmount")) ? (decimal)c["creditAmount"] : decimal.Zero,
										}).ToArray();
								AccountPostings.Add(bp);
							}
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.GetAccountPostings", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		/// <summary>
		/// Sends the tree node with source ID, destination parent ID and an action flag, a one-row
		/// Assignment table of five references and, when set, the linked Account. On OK the node,
		/// and the account if the reply has an Account table, are re-imported and the balances
		/// cache is reset.
		/// </summary>
		public TzCommandError SaveCOATreeView(ICOATreeView coaTreeView)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				using (var query = new TzQuery(this, TzCommand.CMD_COATREEVIEW_SAVE))
				{
					var dt = (coaTreeView as COATreeView).ExportToDataTable();
					dt.Rows[0]["coaTreeViewID_Src"] = coaTreeView.ID;
					dt.Rows[0]["coaTreeViewID_Dst"] = coaTreeView.ParentID;
					// The action flag is true only when ParentID equals GroupID, e.g. ParentID 4
					// and GroupID 4 give true.
					dt.Rows[0]["action"] = coaTreeView.ParentID == coaTreeView.GroupID;
					query.DS.Tables.Add(dt);
					DataTable dt2 = new DataTable("Assignment");
					dt2.Columns.Add("capitalPartnerFID", typeof(int));
					dt2.Columns.Add("privatePartnerFID", typeof(int));
					dt2.Columns.Add("liquidityGroupFID", typeof(int));
					dt2.Columns.Add("depreciationFID", typeof(int));
					dt2.Columns.Add("interestFID", typeof(int));
					DataRow dr = dt2.NewRow();
					dr["capitalPartnerFID"] = coaTreeView.CapitalPartnerFID;
					dr["privatePartnerFID"] = coaTreeView.PrivatePartnerFID;
					dr["liquidityGroupFID"] = coaTreeView.LiquidityGroupFID;
					dr["depreciationFID"] = coaTreeView.DepreciationFID;
					dr["interestFID"] = coaTreeView.InterestFID;
					dt2.Rows.Add(dr);
					query.DS.Tables.Add(dt2);
					if (coaTreeView.Account != null)
					{
						var dt1 = (coaTreeView.Account as Account).ExportToDataTable();
						query.DS.Tables.Add(dt1);
					}
					using (var q = ProcessQuery(query))
					{
						result = q.Result;
						if (result == TzCommandError.OK)
						{
							(coaTreeView as COATreeView).Import(q.DS.Tables["COATreeView"].Rows[0]);
							// The string indexer of DataTableCollection returns null for a missing
							// table, so this checks whether the reply carried an Account table.
							if (q.DS.Tables["Account"] != null)
								(coaTreeView.Account as Account).Import(q.DS.Tables["Account"].Rows[0]);
							ResetBalancesCache();
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveCOATreeView", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		/// <summary>
		/// Sends the exported node and resets the balances cache only on OK; no local list is
		/// changed here.
		/// </summary>
		public TzCommandError DeleteCOATreeView(ICOATreeView coaTreeView)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				using (var query = new TzQuery(this, TzCommand.CMD_COATREEVIEW_DELETE))
				{
					var dt = (coaTreeView as COATreeView).ExportToDataTable();
					query.DS.Tables.Add(dt);
					using (var q = ProcessQuery(query))
					{
						result = q.Result;
						if (result == TzCommandError.OK)
						{
							ResetBalancesCache();
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveCOATreeView", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		public TzCommandError SaveCOA(ICOA coa)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				using (var query = new TzQuery(this, TzCommand.CMD_COA_SAVE))
				{
					var dt = (coa as COA).ExportToDataTable();
					query.DS.Tables.Add(dt);
					using (var q = ProcessQuery(query))
					{
						result = q.Result;
						// ResetBalancesCache runs whether or not the save succeeded, unlike the
						// tree view methods, which reset only on OK.
						ResetBalancesCache();
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveCOA", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		public TzCommandError DeleteCOA(ICOA coa)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				using (var query = new TzQuery(this, TzCommand.CMD_COA_DELETE))
				{
					var dt = (coa as COA).ExportToDataTable();
					query.DS.Tables.Add(dt);
					using (var q = ProcessQuery(query))
					{
						result = q.Result;
						// The cache is reset on failure as well as on success.
						ResetBalancesCache();
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.DeleteCOA", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		public TzCommandError SaveAccountArea(IAccountArea accountArea)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				using (var query = new TzQuery(this, TzCommand.CMD_ACCOUNTAREA_SAVE))
				{
					var dt = (accountArea as AccountArea).ExportToDataTable();
					query.DS.Tables.Add(dt);
					using (var q = ProcessQuery(query))
					{
						result = q.Result;
						// As in SaveCOA, the balances cache is reset whatever the Result.
						ResetBalancesCache();
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveAccountArea", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		#endregion
	}
}
