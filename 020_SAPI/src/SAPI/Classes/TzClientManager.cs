/*
 * Sends client commands to a server and maps the answers back onto local objects. These cover
 * account balances, parties with their debtors and creditors, and transactions with their
 * postings; one method also splits gross amounts into net and VAT. Each server method fills input
 * DataTables in the DataSet of a TzQuery and passes it through ProcessQuery. When the result is
 * OK, it reads the named result tables back, usually resetting the caller's object and importing
 * row 0. The party and transaction list loads replace the shared partyList and transactionList
 * only after an OK answer. Exceptions are reported through OnExceptionCatched under the method's
 * name and returned as QueryFailed.
 */
#region Uses

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using DradaVel;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// The Client Manager Class.
	/// </summary>
	public partial class TzClientManager : TzBaseClientManager, IClientQueryManager, IQueryManager
	{
		#region Public Methods

		/// <summary>
		/// Fills the posting with VAT posting amount.
		/// </summary>
		/// <param name="posting">The posting.</param>
		/// <param name="vat">The VAT.</param>
		/// <param name="grossAmount">The gross amount.</param>
		/// <param name="grossFCAmount">The gross amount in reporting currency.</param>
		/// <param name="isInclusive">Sets that posting amount is inclusive</param>
		public void FillVATPostingAmount(Posting posting,
										 VAT vat,
										 decimal grossAmount,
										 decimal grossFCAmount,
										 bool? isInclusive = null)
		{
			// Gross amounts are written first and both VAT amounts zeroed. With no VAT object, or
			// for a simplified-VAT client, the posting therefore keeps the full gross amount and
			// zero VAT.
			posting.Amount = grossAmount;
			posting.FcAmount = grossFCAmount;
			posting.VatAmount = decimal.Zero;
			posting.VatFcAmount = decimal.Zero;

			if (vat is not null)
			{
				// FillVATPosting runs before the isInclusive override, so an explicit argument is
				// the inclusive flag used by both calculations below. A null argument leaves the
				// posting's current flag in place.
				FillVATPosting(posting, vat);

				if (isInclusive.HasValue)
					posting.IsInclusive = isInclusive.Value;

				// The amounts are split into net and VAT only when the client is not on simplified
				// VAT.
				if (!Client.VatSimplefied)
				{
					// amount and vatAmount start as gross and zero and are passed by ref. The
					// return value is then assigned to vatAmount again, so the returned VAT and
					// the ref VAT end up in the same variable.
					decimal amount = grossAmount;
					decimal vatAmount = 0m;

					vatAmount = TzFormat.CalcVATAmount(
						grossAmount: grossAmount,
						rate: vat.Rate,
						quote: vat.Quote,
						isInclusive: posting.IsInclusive,
						isSwissRounded: Client.IsVATSwissRounded,
						ref amount,
						ref vatAmount);

					// The reporting-currency amount is split by a separate call with the same
					// rate, quote, inclusive and Swiss-rounding inputs. The two currencies are
					// each rounded on their own rather than one being derived from the other.
					decimal fcAmount = grossFCAmount;
					decimal vatFCAmount = 0m;

					vatFCAmount = TzFormat.CalcVATAmount(
						grossAmount: grossFCAmount,
						rate: vat.Rate,
						quote: vat.Quote,
						isInclusive: posting.IsInclusive,
						isSwissRounded: Client.IsVATSwissRounded,
						ref fcAmount,
						ref vatFCAmount);

					// The posting is overwritten only here, after both calculations finish, so an
					// exception in the second call leaves the gross values set above.
					posting.Amount = amount;
					posting.FcAmount = fcAmount;

					posting.VatAmount = vatAmount;
					posting.VatFcAmount = vatFCAmount;
				}
			}
		}

		/// <summary>
		/// Gets the account balance until actual date of current fiscal year
		/// </summary>
		/// <param name="account">The account.</param>
		/// <param name="balance">The balance in main currency.</param>
		/// <param name="balanceFC">The balance in reporting currency.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError GetAccountBalance(
			Account account,
			out decimal balance,
			out decimal balanceFC)
		{
			// Delegates to the date variant with the end date of the current fiscal year.
			return GetAccountBalanceByDate(account, FiscalYear.DateUntil, out balance, out balanceFC);
		}

		/// <summary>
		/// Gets the account balance at date
		/// </summary>
		/// <param name="account">The account.</param>
		/// <param name="date">The balance date.</param>
		/// <param name="balance">The balance in main currency.</param>
		/// <param name="balanceFC">The balance in reporting currency.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError GetAccountBalanceByDate(
			Account account,
			DateTime date,
			out decimal balance,
			out decimal balanceFC)
		{
			// Both out values are zeroed before the try block. A non-OK server result therefore
			// leaves them at 0.
			balance = 0m;
			balanceFC = 0m;
			try
			{
				// A null account is sent as id -1 rather than rejected here, so the server's
				// answer decides the result.
				int accountID = -1;
				if (account is not null)
					accountID = account.ID;
				using (TzQuery query = new TzQuery(command: TzCommand.GetAccountBalanceByDate))
				{
					// The table name "Account" and the column names are what the server receives.
					// The answer is read back from a table of the same name.
					DataTable dt_Input = new DataTable(tableName: "Account");
					dt_Input.Columns.Add(columnName: "accountID", typeof(System.Int32));
					dt_Input.Columns.Add(columnName: "date", typeof(System.DateTime));

					DataRow dr = dt_Input.NewRow();
					dr["accountID"] = accountID;
					dr["date"] = date;
					dt_Input.Rows.Add(row: dr);
					query.DS.Tables.Add(table: dt_Input);

					using (TzQuery result = ProcessQuery(query))
					{
						if (result.Result == TzCommandError.OK)
						{
							dt_Input = result.DS.Tables["Account"];

							// Only row 0 is read. The direct decimal casts throw if the row is
							// missing or the value is DBNull, and the catch below turns that into
							// QueryFailed.
							balance = (decimal)dt_Input.Rows[0]["balance"];
							balanceFC = (decimal)dt_Input.Rows[0]["balanceFC"];
						}

						// The server's result code is returned as is, whether or not balances were
						// read.
						return result.Result;
					}
				}
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.GetAccountBalanceByDate", ex);
				return TzCommandError.QueryFailed;
			}
		}

		/// <summary>
		/// Gets the account balance by code until the end of current fiscal year
		/// </summary>
		/// <param name="code">The code of account.</param>
		/// <param name="balance">The balance in main currency.</param>
		/// <param name="balanceFC">The balance in reporting currency.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError GetAccountBalanceByCode(string code, out decimal balance, out decimal balanceFC)
		{
			// If FindAccount yields null for the code, the balance query is sent with account id
			// -1.
			return GetAccountBalanceByDate(FindAccount(code: code), FiscalYear.DateUntil, out balance, out balanceFC);
		}

		/// <summary>
		/// Gets the account balance by code and date.
		/// </summary>
		/// <param name="code">The code of account.</param>
		/// <param name="date">The balance date.</param>
		/// <param name="balance">The balance in main currency.</param>
		/// <param name="balanceFC">The balance in reporting currency.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError GetAccountBalanceByCodeAndDate(
			string code,
			DateTime date,
			out decimal balance,
			out decimal balanceFC)
		{
			// Same as the code lookup above, but with the caller's date instead of the fiscal year
			// end.
			return GetAccountBalanceByDate(account: FindAccount(code: code), date, out balance, out balanceFC);
		}

		/// <summary>
		/// Loads the list of parties. <c>null</c> value of Client.PartyList
		/// means that partiesList wasn't loaded from server
		/// </summary>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError LoadParties()
		{
			// Only the server's result or QueryFailed is returned. The local OK is replaced by the
			// query result.
			TzCommandError result = TzCommandError.OK;

			try
			{
				using (TzQuery query = new TzQuery(
						this, TzCommand.GetPartyList))
				{
					using (TzQuery queryResult = ProcessQuery(query))
					{
						result = queryResult.Result;

						if (result == TzCommandError.OK)
						{
							DataTable tbl = queryResult.DS.Tables["Party"];
							// partyList is cleared only after an OK answer, so a failed load keeps
							// the previously loaded parties. Each "Party" row becomes a new Party
							// imported with the second flag false.
							partyList.Clear();
							foreach (DataRow dr in tbl.Rows)
							{
								Party li_party = new Party();
								li_party.Import(source: dr, false);
								partyList.Add(item: li_party);
							}
						}
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.LoadParties", ex);
				return TzCommandError.QueryFailed;
			}
		}

		/// <summary>
		/// Loads the party.
		/// </summary>
		/// <param name="party">The party.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError LoadParty(Party party)
		{
			TzCommandError result = TzCommandError.OK;

			try
			{
				// li_Party refers to the caller's object, so everything imported below is visible
				// to the caller.
				Party li_Party = party;
				using (TzQuery query = new TzQuery(this, TzCommand.GetParty))
				{
					// Two input tables are sent: "Party" with the id and "Settings" with
					// withAdditionalData set to false.
					DataTable dt_Input = query.DS.Tables.Add("Party");
					dt_Input.Columns.Add("partyID", typeof(int));
					DataRow dr = dt_Input.NewRow();
					dr["partyID"] = party.ID;
					dt_Input.Rows.Add(dr);

					DataTable dt_Settings = query.DS.Tables.Add("Settings");
					dt_Settings.Columns.Add("withAdditionalData", typeof(bool));
					dr = dt_Settings.NewRow();
					dr["withAdditionalData"] = false;
					dt_Settings.Rows.Add(dr);

					using (TzQuery queryResult = ProcessQuery(query))
					{
						result = queryResult.Result;

						if (result == TzCommandError.OK)
						{
							DataTable pdt = queryResult.DS.Tables["Party"];
							DataTable ppdt = queryResult.DS.Tables["PartyPerson"];
							DataTable pdt_debtor = queryResult.DS.Tables["Debtor"];
							DataTable pdtpers_debtor = queryResult.DS.Tables["DebtorPerson"];
							DataTable pdt_creditor = queryResult.DS.Tables["Creditor"];
							DataTable pdtpers_creditor = queryResult.DS.Tables["CreditorPerson"];
							DataTable paymethods = queryResult.DS.Tables["PayMethod"];

							// The party is reset before the row check. If the server returns OK
							// with no "Party" row, the caller gets a reset party and still an OK
							// result.
							li_Party.Reset();
							if (pdt.Rows.Count > 0)
							{
								li_Party.Import(pdt.Rows[0], false);
								// Whenever a party row exists, a "PartyPerson" row 0 is expected.
								// A missing row throws and the method returns QueryFailed.
								li_Party.Person.Import(ppdt.Rows[0], false);
								// IsHaveDebtor is read after the party import, so it reflects the
								// server's data.
								if (li_Party.IsHaveDebtor)
								{
									li_Party.Debtor.Import(pdt_debtor.Rows[0], false);
									li_Party.Debtor.Person.Import(pdtpers_debtor.Rows[0], false);
								}
								else
								{
									// Without a stored debtor, the empty debtor and its person are
									// linked to this party's id. A later SaveDebtor then carries
									// the right party reference.
									li_Party.Debtor.Reset();
									li_Party.Debtor[TzDebtorFilter.PartyFID].Value = li_Party.ID;
									li_Party.Debtor.Person.PartyFID = li_Party.ID;
								}

								if (li_Party.IsHaveCreditor)
								{
									li_Party.Creditor.Import(pdt_creditor.Rows[0], false);
									li_Party.Creditor.Person.Import(pdtpers_creditor.Rows[0], false);
								}
								else
								{
									// The same linking is done for the creditor when none is
									// stored.
									li_Party.Creditor.Reset();
									li_Party.Creditor[TzCreditorFilter.PartyFID].Value = li_Party.ID;
									li_Party.Creditor.Person.PartyFID = li_Party.ID;
								}

								// Pay methods are split by PersonRole into the debtor or creditor
								// list. Rows with any other role are imported and then dropped.
								foreach (DataRow dr1 in paymethods.Rows)
								{
									PayMethod paymethod = new PayMethod();
									paymethod.Import(dr1, false);
									switch ((TzPersonRole)paymethod.PersonRole)
									{
										case TzPersonRole.Debtor:
											party.Debtor.PayMethods.Add(item: paymethod);
											break;
										case TzPersonRole.Creditor:
											party.Creditor.PayMethods.Add(item: paymethod);
											break;
									}
								}
							}
						}
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.LoadParty", ex);
				return TzCommandError.QueryFailed;
			}
		}

		/// <summary>
		/// Saves the party.
		/// </summary>
		/// <param name="party">The party.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError SaveParty(Party party)
		{
			TzCommandError result = TzCommandError.OK;

			try
			{
				using (TzQuery query = new TzQuery(
							this, TzCommand.SaveParty))
				{
					// The party and its person travel as two exported tables. On OK, FillPartyData
					// copies the returned DataSet back into the same party object.
					DataTable dt_Input = party.ExportToDataTable();
					query.DS.Tables.Add(dt_Input);
					DataTable dt_PartyPerson = party.Person.ExportToDataTable();
					query.DS.Tables.Add(dt_PartyPerson);
					using (TzQuery queryResult = ProcessQuery(query))
					{
						result = queryResult.Result;
						if (result == TzCommandError.OK)
							FillPartyData(party, queryResult.DS);
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveParty", ex);
				return TzCommandError.QueryFailed;
			}
		}

		/// <summary>
		/// Deletes the party.
		/// </summary>
		/// <param name="party">The party.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError DeleteParty(Party party)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				Party li_Party = party;
				using (TzQuery query = new TzQuery(this, TzCommand.DeleteParty))
				{
					DataTable dt_Input = query.DS.Tables.Add("Party");
					dt_Input.Columns.Add("partyID", typeof(int));

					DataRow dr = dt_Input.NewRow();
					// Only the party id is sent. On OK the caller's object is reset so it no
					// longer holds the deleted data.
					dr["partyID"] = party.ID;
					dt_Input.Rows.Add(dr);
					using (TzQuery queryResult = ProcessQuery(query))
					{
						result = queryResult.Result;
						if (result == TzCommandError.OK)
							li_Party.Reset();
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.DeleteParty", ex);
				return TzCommandError.QueryFailed;
			}
		}

		/// <summary>
		/// Finds the party by party number.
		/// </summary>
		/// <param name="partyNum">The party number.</param>
		/// <param name="party">The party.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError FindParty(int partyNum, out Party party)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				// out party is a fresh object before the query, so a non-OK result returns an
				// empty Party. Only an exception sets it to null.
				party = new Party();
				using (TzQuery query = new TzQuery(this, TzCommand.GetPartyByNum))
				{
					DataTable dt_Input = query.DS.Tables.Add("Party");
					dt_Input.Columns.Add("partyNum", typeof(int));
					DataRow dr = dt_Input.NewRow();
					dr["partyNum"] = partyNum;
					dt_Input.Rows.Add(dr);

					using (TzQuery queryResult = ProcessQuery(query))
					{
						result = queryResult.Result;
						if (result == TzCommandError.OK)
							FillPartyData(party, queryResult.DS);
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				party = null;
				OnExceptionCatched("TzClientManager.FindParty", ex);
				return TzCommandError.QueryFailed;
			}
		}

		/// <summary>
		/// Finds the party by party UID.
		/// </summary>
		/// <param name="uid">The party UID.</param>
		/// <param name="party">The party.</param>
		/// <param name="withEvents">Generate event on Server..</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError FindPartyByUID(int uid, out Party party, bool withEvents = true)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				party = new Party();
				// Same command as FindParty, but the input column is "uid" instead of "partyNum".
				// withEvents is passed on to ProcessQuery.
				using (TzQuery query = new TzQuery(this, TzCommand.GetPartyByNum))
				{
					DataTable dt_Input = query.DS.Tables.Add("Party");
					dt_Input.Columns.Add("uid", typeof(int));
					DataRow dr = dt_Input.NewRow();
					dr["uid"] = uid;
					dt_Input.Rows.Add(dr);

					using (TzQuery queryResult = ProcessQuery(query, withEvents))
					{
						result = queryResult.Result;
						if (result == TzCommandError.OK)
							FillPartyData(party, queryResult.DS);
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				party = null;
				OnExceptionCatched("TzClientManager.FindPartyByUID", ex);
				return TzCommandError.QueryFailed;
			}
		}

		/// <summary>
		/// Finds the free party.
		/// </summary>
		/// <param name="freePartyNum">The free party number.</param>
		/// <param name="party">The party.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError FindFreeParty(string freePartyNum, out Party party)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				party = new Party();
				// The lookup key is a string sent in the "freePartyNum" column.
				using (TzQuery query = new TzQuery(this, TzCommand.GetPartyByFreeNum))
				{
					DataTable dt_Input = query.DS.Tables.Add("Party");
					dt_Input.Columns.Add("freePartyNum", typeof(string));
					DataRow dr = dt_Input.NewRow();
					dr["freePartyNum"] = freePartyNum;
					dt_Input.Rows.Add(dr);

					using (TzQuery queryResult = ProcessQuery(query))
					{
						result = queryResult.Result;
						if (result == TzCommandError.OK)
						{
							DataTable pdt = queryResult.DS.Tables["Party"];
							DataTable ppdt = queryResult.DS.Tables["PartyPerson"];
							DataTable pdt_debtor = queryResult.DS.Tables["Debtor"];
							DataTable pdtpers_debtor = queryResult.DS.Tables["DebtorPerson"];
							DataTable pdt_creditor = queryResult.DS.Tables["Creditor"];
							DataTable pdtpers_creditor = queryResult.DS.Tables["CreditorPerson"];
							DataTable paymethods = queryResult.DS.Tables["PayMethod"];

							// Unlike LoadParty, a party without a debtor or creditor does not get
							// them linked to its id here.
							party.Reset();
							if (pdt.Rows.Count > 0)
							{
								party.Import(pdt.Rows[0], false);
								party.Person.Import(ppdt.Rows[0], false);
								if (party.IsHaveDebtor)
								{
									party.Debtor.Import(pdt_debtor.Rows[0], false);
									party.Debtor.Person.Import(pdtpers_debtor.Rows[0], false);
								}
								if (party.IsHaveCreditor)
								{
									party.Creditor.Import(pdt_creditor.Rows[0], false);
									party.Creditor.Person.Import(pdtpers_creditor.Rows[0], false);
								}
								// Pay methods are distributed by role as in LoadParty. Roles other
								// than debtor and creditor are ignored.
								foreach (DataRow dr1 in paymethods.Rows)
								{
									PayMethod paymethod = new PayMethod();
									paymethod.Import(dr1, false);
									switch ((TzPersonRole)paymethod.PersonRole)
									{
										case TzPersonRole.Debtor:
											party.Debtor.PayMethods.Add(item: paymethod);
											break;
										case TzPersonRole.Creditor:
											party.Creditor.PayMethods.Add(item: paymethod);
											break;
									}
								}
							}
						}
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				party = null;
				OnExceptionCatched("TzClientManager.FindFreeParty", ex);
				return TzCommandError.QueryFailed;
			}
		}

		/// <summary>
		/// Saves the debtor.
		/// </summary>
		/// <param name="debtor">The debtor.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError SaveDebtor(Debtor debtor)
		{
			TzCommandError result = TzCommandError.OK;

			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.SaveDebtor))
				{
					// Three tables are sent: the debtor, its person, and its pay methods. The
					// pay-method table takes its schema from an empty PayMethod and gets one row
					// per method.
					DataTable dt_Input = debtor.ExportToDataTable();
					query.DS.Tables.Add(dt_Input);
					DataTable dt_person = debtor.Person.ExportToDataTable();
					query.DS.Tables.Add(dt_person);
					DataTable dt_payMethods = new PayMethod().CreateTableSchema();
					foreach (PayMethod payMethod in debtor.PayMethods)
						payMethod.ExportToDataRow(dt_payMethods);
					query.DS.Tables.Add(dt_payMethods);
					using (TzQuery queryResult = ProcessQuery(query))
					{
						result = queryResult.Result;
						if (result == TzCommandError.OK)
						{
							DataTable pdt_debtor = queryResult.DS.Tables["Debtor"];
							// The answer's person table is named "Person", not "DebtorPerson" as
							// in the party queries.
							DataTable pdt_person = queryResult.DS.Tables["Person"];
							DataTable pdt_payMethods = queryResult.DS.Tables["PayMethod"];
							// After a save the debtor is reset and re-imported from the answer, so
							// the object holds the stored state. Row 0 of "Debtor" and "Person"
							// must exist, or the method returns QueryFailed.
							debtor.Reset();
							debtor.Import(pdt_debtor.Rows[0], false);
							debtor.Person.Import(pdt_person.Rows[0], false);
							// Pay methods are rebuilt from the returned "PayMethod" rows.
							foreach (DataRow dr1 in pdt_payMethods.Rows)
							{
								PayMethod payMethod = new PayMethod();
								payMethod.Import(dr1, false);
								debtor.PayMethods.Add(item: payMethod);
							}
						}
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveDebtor", ex);
				return TzCommandError.QueryFailed;
			}
		}

		/// <summary>
		/// Deletes the debtor.
		/// </summary>
		/// <param name="debtor">The debtor.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError DeleteDebtor(Debtor debtor)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.DeleteDebtor))
				{
					DataTable dt_Input = query.DS.Tables.Add("Debtor");
					dt_Input.Columns.Add("partyFID", typeof(int));

					DataRow dr = dt_Input.NewRow();
					// The debtor is identified by its PartyFID, not by a debtor id. On OK the
					// local object is reset.
					dr["partyFID"] = debtor.PartyFID;
					dt_Input.Rows.Add(dr);
					using (TzQuery queryResult = ProcessQuery(query))
					{
						result = queryResult.Result;
						if (result == TzCommandError.OK)
							debtor.Reset();
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.DeleteDebtor", ex);
				return TzCommandError.QueryFailed;
			}
		}

		/// <summary>
		/// Saves the creditor.
		/// </summary>
		/// <param name="creditor">The creditor.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError SaveCreditor(Creditor creditor)
		{
			TzCommandError result = TzCommandError.OK;

			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.SaveCreditor))
				{
					// Mirrors SaveDebtor for the creditor: three tables out, then reset and
					// re-import from "Creditor", "Person" and "PayMethod".
					DataTable dt_Input = creditor.ExportToDataTable();
					query.DS.Tables.Add(dt_Input);
					DataTable dt_person = creditor.Person.ExportToDataTable();
					query.DS.Tables.Add(dt_person);
					DataTable dt_payMethods = new PayMethod().CreateTableSchema();
					foreach (PayMethod payMethod in creditor.PayMethods)
						payMethod.ExportToDataRow(dt_payMethods);
					query.DS.Tables.Add(dt_payMethods);

					using (TzQuery queryResult = ProcessQuery(query))
					{
						result = queryResult.Result;
						if (result == TzCommandError.OK)
						{
							DataTable pdt_creditor = queryResult.DS.Tables["Creditor"];
							DataTable pdt_person = queryResult.DS.Tables["Person"];
							DataTable pdt_payMethods = queryResult.DS.Tables["PayMethod"];
							creditor.Reset();
							creditor.Import(pdt_creditor.Rows[0], false);
							creditor.Person.Import(pdt_person.Rows[0], false);
							foreach (DataRow dr1 in pdt_payMethods.Rows)
							{
								PayMethod payMethod = new PayMethod();
								payMethod.Import(dr1, false);
								creditor.PayMethods.Add(item: payMethod);
							}
						}
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveCreditor", ex);
				return TzCommandError.QueryFailed;
			}
		}

		/// <summary>
		/// Deletes the creditor.
		/// </summary>
		/// <param name="creditor">The creditor.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError DeleteCreditor(Creditor creditor)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				using (TzQuery query = new TzQuery(
							this, TzCommand.DeleteCreditor))
				{
					DataTable dt_Input = query.DS.Tables.Add("Creditor");
					dt_Input.Columns.Add("partyFID", typeof(int));

					DataRow dr = dt_Input.NewRow();
					// The creditor is identified by its PartyFID. On OK the local object is reset.
					dr["partyFID"] = creditor.PartyFID;
					dt_Input.Rows.Add(dr);
					using (TzQuery queryResult = ProcessQuery(query))
					{
						result = queryResult.Result;
						if (result == TzCommandError.OK)
							creditor.Reset();
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.DeleteCreditor", ex);
				return TzCommandError.QueryFailed;
			}
		}

		/// <summary>
		/// Loads the Transactions
		/// </summary>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError LoadTransactions()
		{
			TzCommandError result = TzCommandError.OK;

			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.GetTransactionList))
				{
					using (TzQuery queryResult = ProcessQuery(query))
					{
						result = queryResult.Result;
						if (result == TzCommandError.OK)
						{
							DataTable tbl = queryResult.DS.Tables["Transaction"];
							DataTable tblPostings = queryResult.DS.Tables["Posting"];
							// The dictionary keyed by Guid lets each posting find its transaction
							// through TransactionFID in one pass. A duplicate Guid or a posting
							// with an unknown TransactionFID throws, giving QueryFailed with
							// transactionList only partly filled.
							Dictionary<Guid, Transaction> transactions = new Dictionary<Guid, Transaction>();
							// transactionList is cleared only after an OK answer.
							transactionList.Clear();
							foreach (DataRow dr in tbl.Rows)
							{
								Transaction transaction = new Transaction();
								transaction.Import(source: dr, clearAll: false);
								transactionList.Add(item: transaction);

								transactions.Add(key: transaction.Guid, value: transaction);
							}
							// The "Posting" table may be absent, in which case the transactions
							// are loaded without postings.
							if (tblPostings is not null)
								foreach (DataRow dr in tblPostings.Rows)
								{
									Posting posting = new Posting();
									posting.Import(source: dr, clearAll: false);
									transactions[posting.TransactionFID].Postings.Add(item: posting);
								}
						}
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.LoadTransactions", ex);
				return TzCommandError.QueryFailed;
			}
		}

		/// <summary>
		/// Loads the Transaction
		/// </summary>
		/// <param name="transaction">The transaction.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError LoadTransaction(Transaction transaction)
		{
			TzCommandError result = TzCommandError.OK;

			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.GetTransactionByGuid))
				{
					DataTable dt_Input = new DataTable(tableName: "Transaction");
					// The query sends the transaction's ID together with the Normal transaction
					// type.
					dt_Input.Columns.Add(columnName: "transactionID", typeof(System.Guid));
					dt_Input.Columns.Add(columnName: "transactionTypeFID", typeof(System.Int32));

					DataRow dr = dt_Input.NewRow();
					dr["transactionID"] = transaction.ID;
					dr["transactionTypeFID"] = (int)TzTransactionType.Normal;
					dt_Input.Rows.Add(row: dr);
					query.DS.Tables.Add(table: dt_Input);

					using (TzQuery queryResult = ProcessQuery(query))
					{
						result = queryResult.Result;
						if (result == TzCommandError.OK)
						{
							DataTable tblTransaction = queryResult.DS.Tables["Transaction"];
							DataTable tblPostings = queryResult.DS.Tables["Posting"];
							// The transaction is reset and refilled from row 0 plus every returned
							// posting.
							transaction.Reset();

							transaction.Import(source: tblTransaction.Rows[0], clearAll: false);
							foreach (DataRow dr1 in tblPostings.Rows)
							{
								Posting posting = new Posting();
								posting.Import(source: dr1, clearAll: false);
								transaction.Postings.Add(item: posting);
							}

							// A transaction marked as deleted is still loaded into the object, but
							// the caller gets TransactionNotFound instead of OK.
							if (transaction.IsDeleted)
								return (TzCommandError.TransactionNotFound);
						}
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.LoadTransaction", ex);
				return TzCommandError.QueryFailed;
			}
		}

		/// <summary>
		/// Load a transaction by posting
		/// </summary>
		/// <param name="posting">The unique posting identifier.</param>
		/// <param name="transaction">The transaction.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError LoadTransactionByPosting(IPosting posting, out ITransaction transaction)
		{
			// A new Transaction is given the posting's TransactionFID as its ID. It is assigned to
			// the out parameter before loading, so the caller receives it even when the load
			// fails.
			Transaction transaction1 = new Transaction();
			transaction1.ID = posting.TransactionFID;
			transaction = transaction1;
			return LoadTransaction(transaction1);
		}

		/// <summary>
		/// Saves the transaction.
		/// </summary>
		/// <param name="transaction">The transaction.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError SaveTransaction(Transaction transaction)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				using (TzQuery query = new TzQuery(
							this, TzCommand.SaveTransaction))
				{
					DataTable dt_Input = transaction.ExportToDataTable();
					query.DS.Tables.Add(dt_Input);
					DataTable dt_Postings = new Posting().CreateTableSchema();

					// If any posting has an index of 0 or less, every posting is renumbered from 1
					// in list order. For example, indexes 3, 0, 5 become 1, 2, 3. When all indexes
					// are positive, they are kept.
					bool areNotIndexesSet = transaction.Postings.Any(p => p.PostingIndex <= 0);
					int currentIndex = 0;

					foreach (Posting posting in transaction.Postings)
					{
						if (areNotIndexesSet)
						{
							currentIndex += 1;
							posting.PostingIndex = currentIndex;
						}

						// Each posting is tied to the transaction's ID before export, whatever
						// TransactionFID it held before.
						posting.TransactionFID = transaction.ID;
						posting.ExportToDataRow(dt_Postings);
					}
					query.DS.Tables.Add(dt_Postings);

					using (TzQuery queryResult = ProcessQuery(query))
					{
						result = queryResult.Result;
						if (result == TzCommandError.OK)
						{
							// The balance cache is cleared only when AutoResetBalanceCache is set
							// and the save succeeded.
							if (AutoResetBalanceCache)
								ResetBalancesCache();

							// Fiscal-year defaults are taken from the answer before the
							// transaction is re-imported.
							FillDefaultsFromUserFiscalYear(queryResult.DS);

							DataTable tblTransaction = queryResult.DS.Tables["Transaction"];
							dt_Postings = queryResult.DS.Tables["Posting"];
							// The transaction is rebuilt from the answer, so the postings are new
							// objects and the ones exported above are no longer in its list.
							transaction.Reset();
							transaction.Import(tblTransaction.Rows[0], false);
							foreach (DataRow dr1 in dt_Postings.Rows)
							{
								Posting posting = new Posting();
								posting.Import(dr1, false);
								transaction.Postings.Add(posting);
							}

							// The number range is refreshed from the same answer after the import.
							RefreshNumRange(queryResult);
						}
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveTransaction", ex);
				return TzCommandError.QueryFailed;
			}
		}

		/// <summary>
		/// Deletes the transaction.
		/// </summary>
		/// <param name="transaction">The transaction.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError DeleteTransaction(Transaction transaction)
		{
			// Wraps the single transaction in a one-item list and passes null settings, so the
			// default settings and dialog flow apply.
			var list = new DataRowList<Transaction>();
			list.Add(transaction);
			return DeleteTransactions(list, null);
		}

		/// <summary>
		/// Deletes the transactions.
		/// </summary>
		/// <param name="transactionIDs">List of unique identifiers <c>Transaction ID</c>.</param>
		/// <param name="dt_Settings">Additional setup for the query.</param>
		/// <returns>
		/// <typeparamref name="TzCommandError" />: Result of the method execution.
		/// </returns>
		public TzCommandError DeleteTransactions(List<Guid> transactionIDs, DataTable dt_Settings)
		{
			TzCommandError result = TzCommandError.OK;
			try
			{
				using (TzQuery query = new TzQuery(this, TzCommand.DeleteTransaction))
				{

					// One row per id is added. An empty list still sends the table, with no rows.
					DataTable dt_input = new DataTable("Transaction");
					dt_input.Columns.Add("transactionID", typeof(Guid));

					foreach (Guid transactionID in transactionIDs)
					{
						DataRow dr = dt_input.NewRow();
						dr["transactionID"] = transactionID;
						dt_input.Rows.Add(dr);
					}

					query.DS.Tables.Add(dt_input);

					// With null settings, a "Settings" table with one empty row is created so that
					// Rows[0] exists. A caller's table with no rows makes Rows[0] throw, giving
					// QueryFailed.
					if (dt_Settings is null)
					{
						dt_Settings = new DataTable("Settings");
						DataRow dr = dt_Settings.NewRow();
						dt_Settings.Rows.Add(dr);
					}
					// The settings table is added to the query before columns are added or values
					// set. Later changes to it are in the same object, so every repeated pass
					// sends the current flags.
					query.DS.Tables.Add(dt_Settings);
					if (!dt_Settings.Columns.Contains("withWarning"))
						dt_Settings.Columns.Add("withWarning", typeof(bool));

					// The first pass always asks the server with withWarning set to true.
					bool repeat = false;
					bool withWarning = true;
					dt_Settings.Rows[0]["withWarning"] = withWarning;
					do
					{
						repeat = false;

						using (TzQuery queryResult = ProcessQuery(query, false))
						{
							result = queryResult.Result;
							// Each pass that returns OK clears the balance cache when
							// AutoResetBalanceCache is set.
							if (result == TzCommandError.OK && AutoResetBalanceCache)
								ResetBalancesCache();
							// Dialogs appear only for this application with a GUI, and only on the
							// pass with warnings on. withWarning is cleared at once, so a repeat
							// runs without warnings and no dialog shows twice. Example: the first
							// pass returns FiscalYearClosed and the user answers Yes. The second
							// pass runs with withWarning false and skips this block.
							if (TzTypesSettings.IsPelvaTorApplication(appID) && withWarning && withGUI)
							{
								dt_Settings.Rows[0]["withWarning"] = withWarning = false;
								DialogResult mbResult = DialogResult.None;
								if (result == TzCommandError.FiscalYearClosed)
								{
									mbResult = MessageBox.Show(
										ActiveForm,
										TzLocalization.CreateToolTipText(TzLocalization.iFiscalYearClosedDelTrans_c, "Fiscal Year closed.{x}Do you really want to delete transaction(s)?"),
										TzLocalization.CreateText(TzLocalization.iFiscalYearClosedDelTrans_c, "Delete transaction(s)"),
										MessageBoxButtons.YesNo,
										MessageBoxIcon.Question,
										MessageBoxDefaultButton.Button2);
								}
								else if (result == TzCommandError.PostingDateOutOfRange)
								{
									mbResult = MessageBox.Show(
										ActiveForm,
										TzLocalization.CreateToolTipText(TzLocalization.iDatePostingDateOutOfRangeDelTrans_c, "Date is beyond the range Post From/Until.{x}Do you really want to delete transaction(s)?"),
										TzLocalization.CreateText(TzLocalization.iDatePostingDateOutOfRangeDelTrans_c, "Delete transaction(s)"),
										MessageBoxButtons.YesNo,
										MessageBoxIcon.Question,
										MessageBoxDefaultButton.Button2);
								}
								else if (result == TzCommandError.TransactionLinkedWithDocument)
								{
									mbResult = MessageBox.Show(
										ActiveForm,
										TzLocalization.CreateToolTipText(TzLocalization.iTransactionLinkedWithDocument_c, "There is a document linked to transaction.{x} Do you want to remove it?"),
										TzLocalization.CreateText(TzLocalization.iTransactionLinkedWithDocument_c, "Delete transaction(s)"),
										MessageBoxButtons.YesNo,
										MessageBoxIcon.Question,
										MessageBoxDefaultButton.Button2);
									// The answer to the linked-document question is stored in
									// delLinkedDoc. The query is repeated whether the user chose
									// Yes or No.
									if (!dt_Settings.Columns.Contains("delLinkedDoc"))
										dt_Settings.Columns.Add("delLinkedDoc", typeof(bool));
									dt_Settings.Rows[0]["delLinkedDoc"] = mbResult == DialogResult.Yes ? true : false;
									repeat = true;
									continue;
								}
								else if (result == TzCommandError.CannotDeleteBackPosting)
								{
									mbResult = MessageBox.Show(
										ActiveForm,
										TzLocalization.CreateToolTipText(TzLocalization.iTransactionIsBackPosting_c, "This transaction is linked to a back posting. Both transactions will be deleted"),
										TzLocalization.CreateText(TzLocalization.iTransactionIsBackPosting_c, "Delete transaction(s)"),
										MessageBoxButtons.OKCancel,
										MessageBoxIcon.Question);

									// Cancel returns the server's warning result without deleting.
									// OK sets delBackPosting and repeats, so the back posting is
									// deleted as well.
									if (mbResult == DialogResult.Cancel)
										return result;

									if (!dt_Settings.Columns.Contains("delBackPosting"))
										dt_Settings.Columns.Add("delBackPosting", typeof(bool));
									dt_Settings.Rows[0]["delBackPosting"] = true;

									repeat = true;
									continue;
								}

								// Yes repeats the query without warnings. No returns the warning
								// result. Any other result leaves mbResult at None and falls
								// through to event generation.
								if (mbResult == DialogResult.Yes)
								{
									repeat = true;
									continue;
								}
								else if (mbResult == DialogResult.No)
								{
									return result;
								}

							}
							// continue jumps straight to the loop condition, so events are
							// generated only on a pass that ends the loop without returning.
							if (TzTypesSettings.IsPelvaTorApplication(appID))
								GenerateEvents(queryResult);
						}
					}
					while (repeat);
				}

				// The result of the last pass is returned.
				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.DeleteTransactions", ex);
				return TzCommandError.QueryFailed;
			}
		}

		#endregion
	}
}
