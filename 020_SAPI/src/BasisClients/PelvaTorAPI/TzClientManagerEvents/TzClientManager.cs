/*
 * Handles client-side prompts and data loads for the client manager. Server-initiated
 * authentication queries are answered through modal dialogs or an injected token delegate. Data
 * loads build a request DataSet with one parameter row, send it through ProcessQuery, and rebuild
 * lists, dictionaries and ObbenixCache buckets from the returned tables. LoadCOATreeCore is the
 * main path: it refills the COA and account-area lookups, fills ctvCache for the full period and
 * for each month, links the nodes, and loads accounts through LoadAccountsCore when they are not
 * yet cached. Report printing turns a filter interface into a concrete filter table and moves the
 * returned file into place.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DradaVel;
using DradaVel.DataCache;
using IxtaVik;
using IxtaVik.Shared.Types.ClientCommands;

namespace PelvaTor
{
	public partial class TzClientManager : TzBaseClientManager, IClientQueryManager, IQueryManager
	{
		/// <summary>
		/// Shows a modal dialog with the device code and link, then replies with cancel set to true
		/// unless the dialog returned OK. Nothing happens without a GUI or when the payload is not
		/// a DeviceCodeRequest. The dialog is kept in _form so that ShowDeviceCodeCompletedRequest
		/// can reach it while ShowDialog blocks this thread.
		/// </summary>
		private void ShowDeviceCodeRequest(TzQuery query)
		{
			if (withGUI)
			{
				try
				{
					var request = query.GetObject<DeviceCodeRequest>();

					if (request == null)
						return;

					// _form is assigned before ShowDialog so that a completion query handled on
					// another thread finds the open dialog.
					_form = new TzFormDeviceCodeRequest();
					_form.Code = request.Code;
					_form.Link = request.Url;

					AllowHandle(_form);

					DeviceCodeResponse deviceCodeResponse;

					// Any result other than OK, including closing the window, is sent as a
					// cancellation.
					if (_form.ShowDialog(ActiveForm) != DialogResult.OK)
						deviceCodeResponse = new DeviceCodeResponse(cancel: true);
					else
						deviceCodeResponse = new DeviceCodeResponse(cancel: false);

					SendClientResponse(deviceCodeResponse, query);
				}
				finally
				{
					// Runs even when sending the response throws, so _form is always cleared, and
					// a later completion query then finds null and returns.
					_form?.Dispose();
					_form = null;
				}
			}
		}

		/// <summary>
		/// Tells the open device-code dialog that the flow has finished. When no dialog is open
		/// (_form is null), the query is ignored. Invoke runs Complete on the form's UI thread when
		/// the call arrives from another thread.
		/// </summary>
		private void ShowDeviceCodeCompletedRequest(TzQuery query)
		{
			if (withGUI)
			{
				if (_form == null)
					return;

				if (_form.InvokeRequired)
					_form.Invoke(new MethodInvoker(() => _form.Complete()));
				else
					_form.Complete();
			}
		}

		/// <summary>
		/// Runs AquireTokenInteractivelyFunc with the request's timeout and blocks until it
		/// finishes, then replies with the token and a failed flag. An unassigned delegate throws
		/// to the caller instead of sending a reply. A payload that is not an InteractiveRequest
		/// yields no reply.
		/// </summary>
		private void InteractiveAuthRequest(TzQuery query)
		{
			if (withGUI)
			{
				if (AquireTokenInteractivelyFunc == null)
					throw new Exception("Can't aquire AquireTokenInteractivelyFunc is not assigned");

				var request = query.GetObject<InteractiveRequest>();

				if (request == null)
					return;

				var failed = false;

				var cancellationTokenSourse = new CancellationTokenSource();
				// Timeout is given in seconds and converted to milliseconds, so 120 becomes
				// 120000. The token only stops work where the delegate observes it.
				cancellationTokenSourse.CancelAfter(
					(int)TimeSpan.FromSeconds(request.Timeout).TotalMilliseconds);

				var cancellationToken = cancellationTokenSourse.Token;

				// Task.Run moves the await onto a thread-pool thread, so blocking on .Result here
				// does not wait on a synchronization context captured from this thread.
				var accessToken = Task.Run(async () =>
				{
					try
					{
						return await AquireTokenInteractivelyFunc(request, cancellationToken);
					}
					catch
					{
						// Any exception, including cancellation after the timeout, becomes failed
						// = true with a null token rather than propagating.
						failed = true;

						return null;
					}
				}).Result;

				var interactiveResponse = new InteractiveResponse(accessToken: accessToken, failed: failed);

				SendClientResponse(interactiveResponse, query);
			}
		}

		/// <summary>
		/// Empties all client-specific lists, lookup hashes and dictionaries, sets the VAT period
		/// collection to null, and resets the COA tree cache for the current client. client must be
		/// set, because its ID builds the cache key.
		/// </summary>
		private void ClearListAndHash()
		{
			allVatPeriodsCollection = null;
			costCenterCache.Clear();
			currencyCache.Clear();
			countryList.Clear();
			partnerList.Clear();
			interestList.Clear();
			depreciationList.Clear();
			languageList.Clear();
			bankList.Clear();
			budgetList.Clear();
			bankAccountList.Clear();
			numRangeCache.Clear();
			payTypeList.Clear();
			payTermList.Clear();
			partyList.Clear();

			transactionList.Clear();
			invoiceList.Clear();
			manualPaymentList.Clear();

			coaList.Clear();
			accAreaList.Clear();
			userList.Clear();
			userGroupList.Clear();

			hashCountries.Clear();
			hashInterests.Clear();
			hashDepreciation.Clear();
			hashPartners.Clear();
			hashLanguages.Clear();
			hashBanks.Clear();
			hashBankAccounts.Clear();
			hashPayTypes.Clear();
			hashPayTerms.Clear();
			hashUsers.Clear();
			dictCOAs.Clear();
			dictAccAreas.Clear();

			// Only ctvCache is reset for the client here; accCache and ccAmountCache keep their
			// buckets.
			var clientKey = new ObbenixCache.ClientKey(client.ID);

			ctvCache.ResetCache(clientKey);
		}

		/// <summary>
		/// Sends ReadAccounts for one client and period. On success it replaces the accCache bucket
		/// for (clientKey, balanceKey) with the returned Account rows, each keyed by TzDataRowKey.
		/// A server error returns that error and leaves the cache untouched. Exceptions are
		/// reported and mapped to TZERR_UNKNOWN.
		/// </summary>
		private TzCommandError LoadAccountsCore(ObbenixCache.ClientKey clientKey, ObbenixCache.BalanceKey balanceKey)
		{
			var result = TzCommandError.TZERR_NONE;

			try
			{
				using (var query = new TzQuery(this, TzCommand.ReadAccounts))
				{
					var tableAccount = query.DS.Tables.Add("Account");

					tableAccount.Columns.Add("clientFID", typeof(int));
					tableAccount.Columns.Add("clientGUID", typeof(Guid));
					tableAccount.Columns.Add("dateFrom", typeof(DateTime));
					tableAccount.Columns.Add("dateUntil", typeof(DateTime));

					tableAccount.Rows.Add(tableAccount.NewRow());
					tableAccount.Rows[0]["clientFID"] = clientKey.clientID;
					// The client ID must be present in dictIdClients; otherwise the indexer
					// throws, and the catch below returns TZERR_UNKNOWN.
					tableAccount.Rows[0]["clientGUID"] = dictIdClients[clientKey.clientID].GUID;
					tableAccount.Rows[0]["dateFrom"] = balanceKey.dateFrom;
					tableAccount.Rows[0]["dateUntil"] = balanceKey.dateUntil;

					using (var readQuery = ProcessQuery(query))
					{
						result = readQuery.Result;

						if (result == TzCommandError.TZERR_NONE)
						{
							var tableAccountRead = readQuery.DS.Tables["Account"];

							// The bucket is reset before rows are added so that a reload does not
							// keep rows from an earlier load.
							accCache.ResetCache(clientKey, balanceKey);

							foreach (DataRow rowRead in tableAccountRead.Rows)
							{
								var account = new Account();

								account.Import(rowRead);

								accCache.AddData(account, clientKey, balanceKey, new ObbenixCache.TzDataRowKey(account));
							}
						}
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.LoadAccountsCore", ex);

				return TzCommandError.TZERR_UNKNOWN;
			}
		}

		/// <summary>
		/// Loads cost-center amounts for one code and period into ccAmountCache. The request table
		/// is named "CC", while the reply is read from "CCAmounts". Exceptions return TZERR_UNKNOWN
		/// without being passed to OnExceptionCatched.
		/// </summary>
		private TzCommandError LoadCCAmounts(ObbenixCache.ClientKey clientKey, ObbenixCache.CodeKey ccKey, ObbenixCache.BalKey balKey)
		{
			var result = TzCommandError.TZERR_NONE;

			try
			{
				using (var query = new TzQuery(this, TzCommand.ReadCCAmounts))
				{
					var tableAmounts = query.DS.Tables.Add("CC");

					tableAmounts.Columns.Add("clientFID", typeof(int));
					tableAmounts.Columns.Add("clientGUID", typeof(Guid));
					tableAmounts.Columns.Add("ccCode", typeof(string));
					tableAmounts.Columns.Add("dateFrom", typeof(DateTime));
					tableAmounts.Columns.Add("dateUntil", typeof(DateTime));

					tableAmounts.Rows.Add(tableAmounts.NewRow());
					tableAmounts.Rows[0]["clientFID"] = clientKey.clientID;
					tableAmounts.Rows[0]["clientGUID"] = dictIdClients[clientKey.clientID].GUID;
					tableAmounts.Rows[0]["ccCode"] = ccKey.ccCode;
					tableAmounts.Rows[0]["dateFrom"] = balKey.dateFrom;
					tableAmounts.Rows[0]["dateUntil"] = balKey.dateUntil;

					using (var readQuery = ProcessQuery(query))
					{
						result = readQuery.Result;

						if (result == TzCommandError.TZERR_NONE)
						{
							var tableRead = readQuery.DS.Tables["CCAmounts"];

							ccAmountCache.ResetCache(clientKey, ccKey, balKey);

							foreach (DataRow rowRead in tableRead.Rows)
							{
								// A null amount becomes 0, so a missing value and a real zero look
								// the same in the cache.
								var ccAmount = new CCDataAmount
								{
									accountFID = (int)rowRead["accountFID"],
									code = (string)rowRead["code"],
									balAmount = rowRead.IsNull("balAmount") ? 0 : (decimal)rowRead["balAmount"],
									balFcAmount = rowRead.IsNull("balFcAmount") ? 0 : (decimal)rowRead["balFcAmount"],
									budgetAmount = rowRead.IsNull("budgetAmount") ? 0 : (decimal)rowRead["budgetAmount"]
								};

								// Entries sit in the (client, ccKey, balKey) bucket, each keyed by
								// its own code.
								ccAmountCache.AddData(ccAmount, clientKey, ccKey, balKey, new ObbenixCache.CodeKey(ccAmount.code));
							}
						}
					}
				}

				return result;
			}
			catch (Exception)
			{
				return TzCommandError.TZERR_UNKNOWN;
			}
		}

		/// <summary>
		/// Resets party, then fills it from the first row of each table. Debtor and creditor data
		/// are read only when their flags are set, and pay methods are sorted by role. If the Party
		/// table is empty, party stays reset. If it has a row, PartyPerson must have one too, or
		/// Rows[0] throws.
		/// </summary>
		private void FillPartyData(Party party, DataSet ds)
		{
			var tablePartyRead = ds.Tables["Party"];
			var tablePartyPersonRead = ds.Tables["PartyPerson"];
			var tableDebtorRead = ds.Tables["Debtor"];
			var tableDebtorPersonRead = ds.Tables["DebtorPerson"];
			var tableCreditorRead = ds.Tables["Creditor"];
			var tableCreditorPersonRead = ds.Tables["CreditorPerson"];
			var tablePayMethodRead = ds.Tables["PayMethod"];

			party.Reset();

			if (tablePartyRead.Rows.Count > 0)
			{
				party.Import(tablePartyRead.Rows[0]);
				party.Person.Import(tablePartyPersonRead.Rows[0]);

				if (party.IsHaveDebtor)
				{
					party.Debtor.Import(tableDebtorRead.Rows[0]);
					party.Debtor.Person.Import(tableDebtorPersonRead.Rows[0]);
				}

				if (party.IsHaveCreditor)
				{
					party.Creditor.Import(tableCreditorRead.Rows[0]);
					party.Creditor.Person.Import(tableCreditorPersonRead.Rows[0]);
				}

				foreach (DataRow row in tablePayMethodRead.Rows)
				{
					var payMethod = new PayMethod();
					payMethod.Import(row);

					// Pay methods with any role other than DEBTOR or CREDITOR are dropped. The
					// role alone decides the target; the IsHaveDebtor and IsHaveCreditor flags are
					// not checked here.
					switch (payMethod.PersonRole)
					{
						case TzPersonRole.DEBTOR:
							party.Debtor.PayMethods.Add(payMethod);
							break;

						case TzPersonRole.CREDITOR:
							party.Creditor.PayMethods.Add(payMethod);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Updates StartNum and CurrNum of the cached number range that matches the returned row by
		/// type FID and by ID. Nothing changes when the reply has no row, no range matches the
		/// type, or the IDs differ.
		/// </summary>
		private void RefreshNumRange(TzQuery readQuery)
		{
			var tableNumRange = new TzDataTable(TzTable.ACC_NUM_RANGES, readQuery.DS);

			if (tableNumRange.Rows.Count > 0)
			{
				var rowNumRange = tableNumRange.Rows[0];

				var indexItem = FindNumRange(rowNumRange[TzNumRangeFilter.TYPEFID].StringValue);

				if (indexItem != null && indexItem.ID == rowNumRange.ID)
				{
					indexItem.StartNum = rowNumRange[TzNumRangeFilter.STARTNUM].IntValue;
					indexItem.CurrNum = rowNumRange[TzNumRangeFilter.CURRNUM].IntValue;
				}
			}
		}

		/// <summary>
		/// Reads the chart-of-accounts tree for one client and period. It refills coaList,
		/// dictCOAs, accAreaList and dictAccAreas, stores COATreeView nodes in ctvCache under a
		/// BalanceKey built from all five options, and adds a per-month copy of each node when
		/// generateMonths is set. A clientFID of zero or less means the current client.
		/// </summary>
		private TzCommandError LoadCOATreeCore(
			DateTime dateFrom,
			DateTime dateUntil,
			bool generateMonths,
			bool plainBalance,
			bool withoutMirrors,
			int clientFID = -1)
		{
			var result = TzCommandError.TZERR_NONE;

			try
			{
				if (clientFID <= 0)
					clientFID = client.ID;

				using (var query = new TzQuery(this, TzCommand.ReadCOATreeView))
				{
					var tableCOALoad = query.DS.Tables.Add("COA");

					tableCOALoad.Columns.Add("clientFID", typeof(int));
					tableCOALoad.Columns.Add("clientGUID", typeof(Guid));
					tableCOALoad.Columns.Add("dateFrom", typeof(DateTime));
					tableCOALoad.Columns.Add("dateUntil", typeof(DateTime));
					tableCOALoad.Columns.Add("generateMonths", typeof(bool));
					tableCOALoad.Columns.Add("plainBalance", typeof(bool));
					tableCOALoad.Columns.Add("withoutMirrors", typeof(bool));

					tableCOALoad.Rows.Add(tableCOALoad.NewRow());
					tableCOALoad.Rows[0]["clientFID"] = clientFID;
					tableCOALoad.Rows[0]["clientGUID"] = dictIdClients[clientFID].GUID;
					tableCOALoad.Rows[0]["dateFrom"] = dateFrom;
					tableCOALoad.Rows[0]["dateUntil"] = dateUntil;
					tableCOALoad.Rows[0]["generateMonths"] = generateMonths;
					tableCOALoad.Rows[0]["plainBalance"] = plainBalance;
					tableCOALoad.Rows[0]["withoutMirrors"] = withoutMirrors;

                    using (var readQuery = ProcessQuery(query))
                    {
                        result = readQuery.Result;

                        // On a server error it returns before anything is cleared, so the previous
                        // COA data stays in place.
                        if (result != TzCommandError.TZERR_NONE)
                        {
                            return result;
                        }

                        var tableCOA = new TzDataTable(TzTable.COA, readQuery.DS);

                        // The dictionaries are rebuilt from scratch. A duplicate ID in the reply
                        // makes Add throw, which the catch turns into TZERR_UNKNOWN.
                        coaList.Clear();
                        dictCOAs.Clear();

                        foreach (TzDataRow row in tableCOA.Rows)
                        {
                            var coaItem = new COA();
                            coaItem.Import(row);

                            coaList.Add(coaItem);
                            dictCOAs.Add(coaItem.ID, coaItem);
                        }

                        var tableCOAView = new TzDataTable(TzTable.COAVIEW, readQuery.DS);

                        foreach (TzDataRow row in tableCOAView.Rows)
                        {
                            var coaView = new COAView();
                            coaView.Import(row);

                            // Every COAView must point to a COA in this same reply; otherwise the
                            // lookup throws.
                            dictCOAs[coaView.CoaFID].COAViews.Add(coaView);
                        }

                        var tableAccArea = new TzDataTable(TzTable.ACC_AREA, readQuery.DS);

                        accAreaList.Clear();
                        dictAccAreas.Clear();

						foreach (TzDataRow row in tableAccArea.Rows)
						{
							var accArea = new AccountArea();
							accArea.Import(row);

							accAreaList.Add(accArea);
							dictAccAreas.Add(accArea.ID, accArea);
						}

						var tableCOATreeViewRead = readQuery.DS.Tables["COATreeView"];

						var clientKey = new ObbenixCache.ClientKey(clientFID);
						// The key includes all five request options, so loads with different
						// options use separate cache buckets.
						var balanceKey = new ObbenixCache.BalanceKey(dateFrom, dateUntil, generateMonths, plainBalance, withoutMirrors);

						// Create & Reset cache

						ctvCache.ResetCache(clientKey, balanceKey);

						// Element [1] of each entry is used as an end date. Month buckets are
						// therefore cumulative: for entries ending Jan 31 and Feb 28, the keys
						// span (dateFrom, Jan 31) and (dateFrom, Feb 28).
						var dtiMonths = DateTimeHelper.GetDateColumns(dateFrom, dateUntil);

						if (generateMonths)
						{
							foreach (var dti in dtiMonths)
							{
								balanceKey = new ObbenixCache.BalanceKey(dateFrom, dti[1], generateMonths, plainBalance, withoutMirrors);

								ctvCache.ResetCache(clientKey, balanceKey);
							}
						}

						// For Tree

						foreach (DataRow rowRead in tableCOATreeViewRead.Rows)
						{
							var coaTreeView = new COATreeView();
							coaTreeView.Import(rowRead);

							// prevBalance is cast directly, so a DBNull in that column throws.
							coaTreeView.PrevBalance = (decimal)rowRead["prevBalance"];
							coaTreeView.BalanceOrNominal = dictAccAreas[coaTreeView.AccAreaFID].BalanceOrNominal;

							// Create

							balanceKey = new ObbenixCache.BalanceKey(dateFrom, dateUntil, generateMonths, plainBalance, withoutMirrors);
							ctvCache.AddData(coaTreeView, clientKey, balanceKey, new ObbenixCache.TzDataRowKey(coaTreeView));

							if (generateMonths)
							{
								// The month columns are numbered from 1 in dtiMonths order, so the
								// second month reads balance2 and budget2.
								var i = 1;

								foreach (var dti in dtiMonths)
								{
									COATreeView coaTreeViewMonth = new COATreeView();
									// Each month copy starts as the full-period node and then gets
									// only that month's balance and budget.
									coaTreeViewMonth.Import(coaTreeView);

									coaTreeViewMonth["balance"].Value = rowRead["balance" + i];
									coaTreeViewMonth["budget"].Value = rowRead["budget" + i];

									var monthBalanceKey = new ObbenixCache.BalanceKey(dateFrom, dti[1], generateMonths, plainBalance, withoutMirrors);
									ctvCache.AddData(coaTreeViewMonth, clientKey, monthBalanceKey, new ObbenixCache.TzDataRowKey(coaTreeViewMonth));

									i++;
								}
							}

							// DictNodes caches each group's child list by GroupID. GroupID 0 means
							// the COA's root Nodes. Any other group is fetched from the
							// full-period bucket, which relies on the group row having appeared
							// earlier in the reply.
							var item = dictCOAs[coaTreeView.CoaFID];
							var nodes = item.DictNodes;

							item.TreeItems.Add(coaTreeView);

							DataRowList<COATreeView> parentNodes = null;

							if (nodes.ContainsKey(coaTreeView.GroupID))
							{
								parentNodes = nodes[coaTreeView.GroupID];
							}
							else
							{
								if (coaTreeView.GroupID == 0)
								{
									parentNodes = item.Nodes;
								}
								else
								{
									parentNodes = ctvCache.GetData<COATreeView>(clientKey, balanceKey, new ObbenixCache.TzDataRowKey(coaTreeView.GroupID)).Nodes;
								}

								nodes.Add(coaTreeView.GroupID, parentNodes);
							}

							parentNodes.Add(coaTreeView);
						}

						// Links run in a separate pass after every node is cached, so parent,
						// group and compare references resolve whatever the row order. An ID of 0
						// or less gives null.
						foreach (var coaItem in coaList)
						{
							foreach (var coaTreeView in coaItem.TreeItems)
							{
								coaTreeView.parent = coaTreeView.ParentID > 0 ? 
									ctvCache.GetData<COATreeView>(clientKey, balanceKey, new ObbenixCache.TzDataRowKey(coaTreeView.ParentID)) : null;

								coaTreeView.group = coaTreeView.GroupID > 0 ? 
									ctvCache.GetData<COATreeView>(clientKey, balanceKey, new ObbenixCache.TzDataRowKey(coaTreeView.GroupID)) : null;

								coaTreeView.compare = coaTreeView.CompareFID > 0 ? 
									ctvCache.GetData<COATreeView>(clientKey, balanceKey, new ObbenixCache.TzDataRowKey(coaTreeView.CompareFID)) : null;

                                coaTreeView.coa = dictCOAs.ContainsKey(coaTreeView.CoaFID) ? 
									dictCOAs[coaTreeView.CoaFID] : null;

                                coaTreeView.accArea = dictAccAreas.ContainsKey(coaTreeView.AccAreaFID) ?
                                    dictAccAreas[coaTreeView.AccAreaFID] : null;

                                // For node types 1, 4 and 5, the account comes from accCache under
                                // the same period key. If the whole bucket is missing,
                                // LoadAccountsCore fills it first. A failed load returns at once
                                // and leaves the tree partly linked.
                                if ((
									coaTreeView.Type == 1 ||
									coaTreeView.Type == 4 ||
									coaTreeView.Type == 5))
								{
									var accountBalanceKey = new ObbenixCache.BalanceKey(dateFrom, dateUntil, generateMonths, plainBalance, withoutMirrors);
									var account = accCache.GetData(clientKey, accountBalanceKey, new ObbenixCache.IDKey(coaTreeView.AccountFID)) as Account;

									if (account == null)
									{
										if (accCache.GetData(clientKey, accountBalanceKey) == null)
										{
											result = LoadAccountsCore(clientKey, accountBalanceKey);

											if (result != TzCommandError.TZERR_NONE)
											{
												return result;
											}
										}

										account = accCache.GetData<Account>(clientKey, accountBalanceKey, new ObbenixCache.IDKey(coaTreeView.AccountFID));
									}

									coaTreeView.account = account;
								}

								// A type 3 node collects the CounterDetail rows whose counterFID
								// equals its ID, and each detail is linked to its target node in
								// the full-period bucket.
								if (coaTreeView.Type == 3)
								{
									var tableDetail = readQuery.DS.Tables["CounterDetail"];
									var count = tableDetail.Select("counterFID = " + coaTreeView.ID);

									for (int i = 0; i < count.Length; i++)
									{
										var row = new TzDataRow(count[i]);
										var cde = new CounterDetail();
										cde.Import(row);

										cde.COAItem = ctvCache.GetData<COATreeView>(clientKey, balanceKey, new ObbenixCache.TzDataRowKey(cde.CoaTreeViewID));

										coaTreeView.details.Add(cde);
									}
								}
							}

							// Next is set on the parent in TreeItems order; when a parent has
							// several children, the last child processed is kept.
							foreach (var coaTreeView in coaItem.TreeItems)
							{
								if (coaTreeView.Parent != null)
								{
									coaTreeView.Parent.Next = coaTreeView;
								}
							}
						}

						// Repeats the linking for each month bucket with that bucket's own key, so
						// monthly copies point to monthly nodes and accounts. LoadAccountsCore may
						// therefore run once per month.
						if (generateMonths)
						{
							foreach (var dti in dtiMonths)
							{
								var itemBalanceKey = new ObbenixCache.BalanceKey(dateFrom, dti[1], generateMonths, plainBalance, withoutMirrors);

								var coaTreeItems = ctvCache.FindData<COATreeView>(clientKey, itemBalanceKey);

								foreach (var coaTreeView in coaTreeItems)
								{
									coaTreeView.parent = coaTreeView.ParentID > 0 ? 
										ctvCache.GetData<COATreeView>(clientKey, itemBalanceKey, new ObbenixCache.TzDataRowKey(coaTreeView.ParentID)) : null;

									coaTreeView.group = coaTreeView.GroupID > 0 ? 
										ctvCache.GetData<COATreeView>(clientKey, itemBalanceKey, new ObbenixCache.TzDataRowKey(coaTreeView.GroupID)) : null;

									coaTreeView.compare = coaTreeView.CompareFID > 0 ? 
										ctvCache.GetData<COATreeView>(clientKey, itemBalanceKey, new ObbenixCache.TzDataRowKey(coaTreeView.CompareFID)) : null;

                                    coaTreeView.coa = dictCOAs.ContainsKey(coaTreeView.CoaFID) ? 
										dictCOAs[coaTreeView.CoaFID] : null;

									coaTreeView.accArea = dictAccAreas.ContainsKey(coaTreeView.AccAreaFID) ?
										dictAccAreas[coaTreeView.AccAreaFID] : null;

									if ((coaTreeView.Type == 1 ||
										coaTreeView.Type == 4 ||
										coaTreeView.Type == 5))
									{
										var account = accCache.GetData(clientKey, itemBalanceKey, new ObbenixCache.IDKey(coaTreeView.AccountFID)) as Account;

										if (account == null)
										{
											if (accCache.GetData(clientKey, itemBalanceKey) == null)
											{
												result = LoadAccountsCore(clientKey, itemBalanceKey);

												if (result != TzCommandError.TZERR_NONE)
												{
													return result;
												}
											}

											account = accCache.GetData<Account>(clientKey, itemBalanceKey, new ObbenixCache.IDKey(coaTreeView.AccountFID));
										}

										coaTreeView.account = account;
									}

									if (coaTreeView.Type == 3)
									{
										var tableDetail = readQuery.DS.Tables["CounterDetail"];
										var count = tableDetail.Select("counterFID = " + coaTreeView.ID);

										for (int i = 0; i < count.Length; i++)
										{
											var row = new TzDataRow(count[i]);
											var cde = new CounterDetail();
											cde.Import(row);

											cde.COAItem = ctvCache.GetData<COATreeView>(clientKey, itemBalanceKey, new ObbenixCache.TzDataRowKey(cde.CoaTreeViewID));

											coaTreeView.details.Add(cde);
										}
									}
								}

								foreach (var coaTreeView in coaTreeItems)
								{
									if (coaTreeView.Parent != null)
									{
										coaTreeView.Parent.Next = coaTreeView;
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
                OnExceptionCatched("TzClientManager.LoadCOATreeCore", ex);

                return TzCommandError.TZERR_UNKNOWN;
            }
        }

        /// <summary>
        /// Builds a one-row Report table with the report ID and reportFilterFID set to -1, then
        /// hands it to PrintReport. A null reportFilter sends no filter table. Otherwise the
        /// interface is mapped to a concrete filter class, its properties are copied across, and
        /// GetReportFilter builds the table.
        /// </summary>
        private TzCommandError PrintReportFilter(
            IReport report,
            IReportFilter reportFilter,
            bool saveFilter,
            int fileType,
            string filePath)
        {
            var dataTable = new DataTable("Report");

            dataTable.Columns.Add("reportID", typeof(Guid));
            dataTable.Columns.Add("reportFilterFID", typeof(int));

            var dataRow = dataTable.NewRow();

            dataRow["reportID"] = report.ID;
            dataRow["reportFilterFID"] = -1;

            dataTable.Rows.Add(dataRow);

            DataTable dtFilter = null;

            if (reportFilter != null)
            {
                TzReportFilter_Base filter = new TzReportFilter_Base(-1, string.Empty);

                // The checks run in order and the first match wins; a filter matching none stays
                // TzReportFilter_Base.
                if (reportFilter is ICOABasedReportFilter)
                {
                    filter = new TzReportFilter_Coa(-1, string.Empty);
                }
                else if (reportFilter is ICOAGenericReportFilter)
                {
                    filter = new TzReportFilter_Coa_Generic(-1, string.Empty);
                }
                else if (reportFilter is IVATControlReportFilter)
                {
                    filter = new TzReportFilter_VAT_Control(-1, string.Empty);
                }
                else if (reportFilter is IVATOfficialReportFilter)
                {
                    filter = new TzReportFilter_VAT_Official(-1, string.Empty);
                }
                else if (reportFilter is IAccountStatementReportFilter)
                {
                    filter = new TzReportFilter_AccountStatement(-1, string.Empty);
                }
                else if (reportFilter is IAccountStatementCostCenterReportFilter)
                {
                    filter = new TzReportFilter_AccountStatement_CostCenter(-1, string.Empty);
                }
                else if (reportFilter is IAccountStatementBudgetReportFilter)
                {
                    filter = new TzReportFilter_AccountStatement_Budget(-1, string.Empty);
                }
                else if (reportFilter is ITransactionListReportFilter)
                {
                    filter = new TzReportFilter_TransactionList(-1, string.Empty);
                }

                TzIxtaVikHelper.CopyPropertiesTo(reportFilter, filter);

                dtFilter = filter.GetReportFilter();
            }

            return PrintReport(dataTable, dtFilter, saveFilter, fileType, filePath);
        }

        /// <summary>
        /// Sends ServerPrintReport with the report table, the optional filter table and a
        /// ReportSettings row holding exportTarget = fileType and saveFilter. On success, the
        /// "report" attachment file is moved to filePath. Each table passed in becomes owned by the
        /// query's DataSet, so it must not already belong to another DataSet.
        /// </summary>
        private TzCommandError PrintReport(DataTable dataTable, DataTable dtFilter, bool saveFilter, int fileType, string filePath)
        {
            TzCommandError result = TzCommandError.TZERR_NONE;

            try
            {
                using (var query = new TzQuery(this, TzCommand.ServerPrintReport))
                {
                    query.toChild = true;

                    query.DS.Tables.Add(dataTable);

                    if (dtFilter != null)
                    {
                        query.DS.Tables.Add(dtFilter);
                    }

                    DataTable dtSettings = new DataTable("ReportSettings");

                    dtSettings.Columns.Add("exportTarget", typeof(int));
                    dtSettings.Columns.Add("saveFilter", typeof(bool));

                    var rowSettings = dtSettings.NewRow();

                    rowSettings["exportTarget"] = fileType;
                    rowSettings["saveFilter"] = saveFilter;

                    dtSettings.Rows.Add(rowSettings);

                    query.DS.Tables.Add(dtSettings);

                    using (var readQuery = ProcessQuery(query))
                    {
                        result = readQuery.Result;

                        if (result == TzCommandError.TZERR_NONE)
                        {
                            var tableReport = readQuery.DS.Tables["Report"];

                            // File.Move throws when the destination exists, so an existing file at
                            // filePath is deleted first.
                            if (File.Exists(filePath))
                                File.Delete(filePath);

                            File.Move(readQuery.Attachments["report"].filePath, filePath);
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.PrintReport", ex);

                return TzCommandError.TZERR_UNKNOWN;
            }
        }

        /// <summary>
        /// Only "isAPILogin" has an effect. When pm.Check accepts the pair, the flag is flipped and
        /// paramValue is not parsed, so two accepted calls restore the original state. Every other
        /// case returns false.
        /// </summary>
        public bool SetParam(string paramName, string paramValue)
        {
            if (pm.Check(paramName, paramValue))
            {
                if (paramName == "isAPILogin")
                {
                    isAPILogin = !isAPILogin;

                    return true;
                }
            }

            return false;
        }
        #region ITzClientQueries
        /// <summary>
        /// Delegates to the virtual LoadClients, so an override of LoadClients also changes this
        /// call.
        /// </summary>
        public TzCommandError LoadGlobalClients()
        {
            return LoadClients();
        }

		/// <summary>
		/// Passes the reply to OnLoadGlobalClients whatever its Result is, then returns that
		/// Result.
		/// </summary>
		public virtual TzCommandError LoadClients()
		{
			try
			{
				using (var query = new TzQuery(this, TzCommand.ReadClients))
				{
					using (var readQuery = ProcessQuery(query))
					{
						OnLoadGlobalClients(readQuery);

						return readQuery.Result;
					}
				}
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.LoadClients", ex);

				return TzCommandError.TZERR_UNKNOWN;
			}
		}

		/// <summary>
		/// Builds the request with a null password; SetProtectedGlobalClient is the same call with
		/// a password. Both interpret the reply through SetGlobalClientResult and report exceptions
		/// under the same name.
		/// </summary>
		public virtual TzCommandError SetGlobalClient(Client client)
		{
			try
			{
				using (var query = SetGlobalClientQuery(client, null))
				{
					using (var readQuery = ProcessQuery(query))
					{
						return SetGlobalClientResult(readQuery);
					}
				}
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SetGlobalClient", ex);

				return TzCommandError.TZERR_UNKNOWN;
			}
		}

        public virtual TzCommandError SetProtectedGlobalClient(Client client, string password)
        {
            try
            {
                using (var query = SetGlobalClientQuery(client, password))
                {
                    using (var readQuery = ProcessQuery(query))
                    {
                        return SetGlobalClientResult(readQuery);
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SetGlobalClient", ex);

                return TzCommandError.TZERR_UNKNOWN;
            }
        }

        #endregion ITzClientQueries
    }
}
