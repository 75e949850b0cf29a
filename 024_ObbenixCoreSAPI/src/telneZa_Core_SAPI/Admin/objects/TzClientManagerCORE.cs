/*
 * Turns request DataSets into server calls and folds the returned tables back into this manager's
 * state. That state covers parties, number ranges, chart-of-accounts trees with their period
 * balances, report exports, and the current client, fiscal year and VAT period. The client, fiscal
 * year and VAT period setters split the work into a *Query method that builds a TzQuery with named
 * tables and columns, ProcessQuery, and a *Result method that imports the reply into shared fields
 * such as client, fiscalYear, vatPeriod and NumRanges. Methods with a try block pass exceptions to
 * OnExceptionCatched and return INTERNAL_API_EXCEPTION. A fiscal year change clears every balance
 * cache, while a COA tree load resets only the ctvCache entries for its own client and keys before
 * refilling them.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using IxtaVik;
using DradaVel;
using DradaVel.DataCache;
using ObbenixCache = DradaVel.DataCache.ObbenixCache;

namespace PelvaTor {
	public partial class TzClientManager {
		#region Methods

		/// <summary>
		/// Resets the party, then fills it from the first row of each table. When the Party table
		/// is empty the party is left reset. When it has a row, PartyPerson needs a row too, and
		/// Debtor/DebtorPerson or Creditor/CreditorPerson need rows only when the matching flag is
		/// set.
		/// </summary>
		private void FillPartyData(Party party, DataSet ds) {
			DataTable dtParty = ds.Tables["Party"];
			DataTable dtPartyPerson = ds.Tables["PartyPerson"];
			DataTable dtDebtor = ds.Tables["Debtor"];
			DataTable dtDebtorPerson = ds.Tables["DebtorPerson"];
			DataTable dtCreditor = ds.Tables["Creditor"];
			DataTable dtCreditorPerson = ds.Tables["CreditorPerson"];
			DataTable dtPayMethods = ds.Tables["PayMethod"];

			party.Reset();
			if (dtParty.Rows.Count > 0) {
				party.Import(dtParty.Rows[0], false);
				party.Person.Import(dtPartyPerson.Rows[0], false);
				if (party.IsHaveDebtor) {
					party.Debtor.Import(dtDebtor.Rows[0], false);
					party.Debtor.Person.Import(dtDebtorPerson.Rows[0], false);
				}
				if (party.IsHaveCreditor) {
					party.Creditor.Import(dtCreditor.Rows[0], false);
					party.Creditor.Person.Import(dtCreditorPerson.Rows[0], false);
				}
				// Each pay method goes to the debtor or the creditor according to its PersonRole;
				// rows with any other role are not attached anywhere.
				foreach (DataRow pmRow in dtPayMethods.Rows) {
					PayMethod pm = new PayMethod();
					pm.Import(pmRow, false);
					switch (pm.PersonRole) {
						case TzPersonRole.DebtorPerson: party.Debtor.PayMethods.Add(pm); break;
						case TzPersonRole.CreditorPerson: party.Creditor.PayMethods.Add(pm); break;
					}
				}
			}
		}
		
		/// <summary>
		/// Updates an already cached number range in place from the first NumRange row of a reply.
		/// The range is located by code and changed only if its ID also matches, and only StartNum
		/// and CurrNum are copied.
		/// </summary>
		private void RefreshNumRange(TzQuery readQuery) {
			TzDataTable tdNumRange = new TzDataTable(TzTable.NumRange, readQuery.DS);
			if (tdNumRange.Rows.Count > 0) {
				TzDataRow drNumRange = tdNumRange.Rows[0];
				NumRange nr = FindNumRange(drNumRange[TzNumRangeFilter.code].StringValue);
				if (nr != null && nr.ID == drNumRange.ID) {
					nr.StartNum = drNumRange[TzNumRangeFilter.startNum].IntValue;
					nr.CurrNum = drNumRange[TzNumRangeFilter.currNum].IntValue;
				}
			}
		}

		/// <summary>
		/// Requests the chart-of-accounts tree for one client and period, then rebuilds
		/// coaList/dictCOAs and accAreaList/dictAccAreas. It stores each tree row in ctvCache under
		/// the full-period key and, when generateMonths is set, a copy per date column under that
		/// column's key. A second pass links the nodes together. A failed server result returns
		/// before any list is cleared.
		/// </summary>
		private TzCommandError LoadCOATreeCore(DateTime dateFrom, DateTime dateUntil, bool generateMonths, bool plainBalance, bool withoutMirrors, int clientFID = -1) {
			TzCommandError result = TzCommandError.OK;
			try {
				if (clientFID <= 0) {
					clientFID = this.client.ID;
				}
				using (TzQuery dbQuery = new TzQuery(this, TzCommand.C_LOAD_AND_FILL_COA_TREE_VIEW)) {
					var dt = dbQuery.DS.Tables.Add("COA");
					dt.Columns.Add("clientFID", typeof(int));
					dt.Columns.Add("clientGUID", typeof(Guid));
					dt.Columns.Add("dateFrom", typeof(DateTime));
					dt.Columns.Add("dateUntil", typeof(DateTime));
					dt.Columns.Add("generateMonths", typeof(bool));
					dt.Columns.Add("plainBalance", typeof(bool));
					dt.Columns.Add("withoutMirrors", typeof(bool));
					dt.Rows.Add(dt.NewRow());
					dt.Rows[0]["clientFID"] = clientFID;
					dt.Rows[0]["clientGUID"] = dictIdClients[clientFID].GUID;
					dt.Rows[0]["dateFrom"] = dateFrom;
					dt.Rows[0]["dateUntil"] = dateUntil;
					dt.Rows[0]["generateMonths"] = generateMonths;
					dt.Rows[0]["plainBalance"] = plainBalance;
					dt.Rows[0]["withoutMirrors"] = withoutMirrors;
					using (TzQuery readQuery = ProcessQuery(dbQuery)) {

						result = readQuery.Result;
						if (result != TzCommandError.OK) return result;

						TzDataTable tdCOA = new TzDataTable(TzTable.COA, readQuery.DS);
						// Clearing happens only after a successful reply, so an error result keeps
						// the previous COAs, while an exception from here on can leave the lists
						// partly filled.
						coaList.Clear();
						dictCOAs.Clear();
						foreach (TzDataRow dr in tdCOA.Rows) {
							COA coa = new COA();
							coa.Import(dr);
							coaList.Add(coa);
							dictCOAs.Add(coa.ID, coa);
						}

						TzDataTable tdCOAVie = new TzDataTable(TzTable.COAView, readQuery.DS);
						foreach (TzDataRow dr in tdCOAVie.Rows) {
							COAView coaView = new COAView();
							coaView.Import(dr);
							// COAView rows attach to their COA through dictCOAs, so they must be
							// read after the COA loop and each CoaFID must name a loaded COA.
							dictCOAs[coaView.CoaFID].COAViews.Add(coaView);
						}

						TzDataTable tdAccAre = new TzDataTable(TzTable.AccountArea, readQuery.DS);
						accAreaList.Clear();
						dictAccAreas.Clear();
						foreach (TzDataRow dr in tdAccAre.Rows) {
							AccountArea aa = new AccountArea();
							aa.Import(dr);
							accAreaList.Add(aa);
							dictAccAreas.Add(aa.ID, aa);
						}

						DataTable dtTreeView = readQuery.DS.Tables["COATreeView"];

						ObbenixCache.ClientKey clientKey = new ObbenixCache.ClientKey(clientFID);
						ObbenixCache.BalanceKey balanceKey = new ObbenixCache.BalanceKey(dateFrom, dateUntil, generateMonths, plainBalance, withoutMirrors);
						ctvCache.ResetCache(clientKey, balanceKey);
						// Each date column's second date becomes the end of its cache key, which
						// always starts at dateFrom. For columns ending on the 31st and the 28th,
						// the keys span dateFrom to the 31st and dateFrom to the 28th.
						var columns = DateHelper.GetDateColumns(dateFrom, dateUntil);
						if (generateMonths) {
							foreach (DateTime[] col in columns) {
								balanceKey = new ObbenixCache.BalanceKey(dateFrom, col[1], generateMonths, plainBalance, withoutMirrors);
								ctvCache.ResetCache(clientKey, balanceKey);
							}
						}

						// basic ordering to hierarchy
						foreach (DataRow dtRow in dtTreeView.Rows) {
							COATreeView ctv = new COATreeView();
							ctv.Import(dtRow, false);
							// The direct cast requires the prevBalance column to hold a decimal,
							// not DBNull.
							ctv.PrevBalance = (decimal)dtRow["prevBalance"];
							ctv.BalanceOrNominal = dictAccAreas[ctv.AccAreaFID].BalanceOrNominal;
							// The key is rebuilt because the month loop above reassigned
							// balanceKey; without this the row would be cached under the last
							// column's key.
							balanceKey = new ObbenixCache.BalanceKey(dateFrom, dateUntil, generateMonths, plainBalance, withoutMirrors);
							ctvCache.AddData(ctv, clientKey, balanceKey, new ObbenixCache.TzDataRowKey(ctv));

							if (generateMonths) {
								// j starts at 1, so the second date column reads balance2 and
								// budget2. Each copy takes every value from ctv and then overrides
								// only balance and budget.
								int j = 1;
								foreach (DateTime[] col in columns) {
									COATreeView ctvcols = new COATreeView();
									ctvcols.Import(ctv);
									ctvcols["balance"].Value = dtRow["balance" + j.ToString()];
									ctvcols["budget"].Value = dtRow["budget" + j.ToString()];
									var monthKey = new ObbenixCache.BalanceKey(dateFrom, col[1], generateMonths, plainBalance, withoutMirrors);
									ctvCache.AddData(ctvcols, clientKey, monthKey, new ObbenixCache.TzDataRowKey(ctvcols));
									j++;
								}
							}

							// Builds the hierarchy. GroupID 0 puts the node under coa.Nodes;
							// otherwise it goes under the group node's Nodes, fetched from
							// ctvCache under the full-period key. The group's row must therefore
							// have been cached by an earlier row, and DictNodes remembers the list
							// for later members.
							COA coa = dictCOAs[ctv.CoaFID];
							Dictionary<int, DataRowList<COATreeView>> dict = coa.DictNodes;
							coa.TreeItems.Add(ctv);
							DataRowList<COATreeView> dataRowList = null;
							if (dict.ContainsKey(ctv.GroupID)) {
								dataRowList = dict[ctv.GroupID];
							} else {
								if (ctv.GroupID == 0) {
									dataRowList = coa.Nodes;
								} else {
									dataRowList = ctvCache.GetData<COATreeView>(clientKey, balanceKey, new ObbenixCache.TzDataRowKey(ctv.GroupID)).Nodes;
								}
								dict.Add(ctv.GroupID, dataRowList);
							}
							dataRowList.Add(ctv);
						}

						// complement COA tree info
						foreach (COA coa in coaList) {
							foreach (COATreeView ctv in coa.TreeItems) {
								ctv.parent = ctv.ParentID > 0 ? ctvCache.GetData<COATreeView>(clientKey, balanceKey, new ObbenixCache.TzDataRowKey(ctv.ParentID)) : null;
								ctv.group = ctv.GroupID > 0 ? ctvCache.GetData<COATreeView>(clientKey, balanceKey, new ObbenixCache.TzDataRowKey(ctv.GroupID)) : null;
								ctv.compare = ctv.CompareFID > 0 ? ctvCache.GetData<COATreeView>(clientKey, balanceKey, new ObbenixCache.TzDataRowKey(ctv.CompareFID)) : null;
								ctv.coa = dictCOAs.ContainsKey(ctv.CoaFID) ? dictCOAs[ctv.CoaFID] : null;
								ctv.accArea = dictAccAreas.ContainsKey(ctv.AccAreaFID) ? dictAccAreas[ctv.AccAreaFID] : null;
								// For account-type items, LoadAccountsCore is called only when
								// nothing at all is cached for this client and key, so it runs at
								// most once for the key. After that, a second lookup fills the
								// account.
								if (ctv.Type == (int)TzCoaTreeType.ET_ACCOUNT || ctv.Type == (int)TzCoaTreeType.ET_ABBR_COLUMN
								|| ctv.Type == (int)TzCoaTreeType.ET_SALDO_COLUMN) {
									var bk = new ObbenixCache.BalanceKey(dateFrom, dateUntil, generateMonths, plainBalance, withoutMirrors);
									Account account = accCache.GetData(clientKey, bk, new ObbenixCache.IDKey(ctv.AccountFID)) as Account;
									if (account == null) {
										if (accCache.GetData(clientKey, bk) == null) {
											result = LoadAccountsCore(clientKey, bk);
											if (result != TzCommandError.OK) return result;
										}
										account = accCache.GetData<Account>(clientKey, bk, new ObbenixCache.IDKey(ctv.AccountFID));
									}
									ctv.account = account;
								}
								if (ctv.Type == (int)TzCoaTreeType.ET_DIF_COUNTER) {
									DataTable dtDetails = readQuery.DS.Tables["CounterDetail"];
									// The filter embeds the integer ID as a numeric literal, for
									// example "counterFID = 42", and each detail is linked to its
									// tree item through ctvCache.
									DataRow[] rows = dtDetails.Select("counterFID = " + ctv.ID);
									for (int i = 0; i < rows.Length; i++) {
										TzDataRow drDetail = new TzDataRow(rows[i]);
										CounterDetail dtl = new CounterDetail();
										dtl.Import(drDetail);
										dtl.COAItem = ctvCache.GetData<COATreeView>(clientKey, balanceKey, new ObbenixCache.TzDataRowKey(dtl.CoaTreeViewID));
										ctv.details.Add(dtl);
									}
								}
							}

							// Runs once all parent references of this COA are set. When several
							// items share a parent, the last one in TreeItems order ends up as its
							// Next.
							foreach (COATreeView ctv in coa.TreeItems) {
								if (ctv.Parent != null) {
									ctv.Parent.Next = ctv;
								}
							}
						}

						// Repeats the linking for each date column's copies under that column's
						// key, so copies point only to copies of the same column; accounts may
						// therefore be loaded once per column key.
						if (generateMonths) {
							foreach (DateTime[] col in columns) {
								var bk = new ObbenixCache.BalanceKey(dateFrom, col[1], generateMonths, plainBalance, withoutMirrors);
								COATreeView[] ctvs = ctvCache.FindData<COATreeView>(clientKey, bk);
								foreach (COATreeView ctv in ctvs) {
									ctv.parent = ctv.ParentID > 0 ? ctvCache.GetData<COATreeView>(clientKey, bk, new ObbenixCache.TzDataRowKey(ctv.ParentID)) : null;
									ctv.group = ctv.GroupID > 0 ? ctvCache.GetData<COATreeView>(clientKey, bk, new ObbenixCache.TzDataRowKey(ctv.GroupID)) : null;
									ctv.compare = ctv.CompareFID > 0 ? ctvCache.GetData<COATreeView>(clientKey, bk, new ObbenixCache.TzDataRowKey(ctv.CompareFID)) : null;
									ctv.coa = dictCOAs.ContainsKey(ctv.CoaFID) ? dictCOAs[ctv.CoaFID] : null;
									ctv.accArea = dictAccAreas.ContainsKey(ctv.AccAreaFID) ? dictAccAreas[ctv.AccAreaFID] : null;
									if (ctv.Type == (int)TzCoaTreeType.ET_ACCOUNT || ctv.Type == (int)TzCoaTreeType.ET_ABBR_COLUMN
									|| ctv.Type == (int)TzCoaTreeType.ET_SALDO_COLUMN) {
										Account account = accCache.GetData(clientKey, bk, new ObbenixCache.IDKey(ctv.AccountFID)) as Account;
										if (account == null) {
											if (accCache.GetData(clientKey, bk) == null) {
												result = LoadAccountsCore(clientKey, bk);
												if (result != TzCommandError.OK) return result;
											}
											account = accCache.GetData<Account>(clientKey, bk, new ObbenixCache.IDKey(ctv.AccountFID));
										}
										ctv.account = account;
									}
									if (ctv.Type == (int)TzCoaTreeType.ET_DIF_COUNTER) {
										DataTable dtDetails = readQuery.DS.Tables["CounterDetail"];
										DataRow[] rows = dtDetails.Select("counterFID = " + ctv.ID);
										for (int i = 0; i < rows.Length; i++) {
											TzDataRow drDetail = new TzDataRow(rows[i]);
											CounterDetail dtl = new CounterDetail();
											dtl.Import(drDetail);
											dtl.COAItem = ctvCache.GetData<COATreeView>(clientKey, bk, new ObbenixCache.TzDataRowKey(dtl.CoaTreeViewID));
											ctv.details.Add(dtl);
										}
									}
								}

								foreach (COATreeView ctv in ctvs) {
									if (ctv.Parent != null) {
										ctv.Parent.Next = ctv;
									}
								}
							}
						}
					}
				}
				return result;
			} catch (Exception e) {
				OnExceptionCatched("TzClientManager.LoadCOATreeCore", e);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// Builds a one-row Report table with the report ID and a filter FID of -1, and converts
		/// the filter into a table when one is given. The first interface that matches, in the
		/// order listed, chooses the concrete filter class; an unmatched filter stays
		/// TzReportFilter_Base. Properties are copied onto it before it is serialised with
		/// GetReportFilter.
		/// </summary>
		private TzCommandError PrintReportFilter(IReport report, IReportFilter reportFilter, bool saveFilter, int fileType, String filePath) {
			DataTable dtReport = new DataTable("Report");
			dtReport.Columns.Add("reportID", typeof(Guid));
			dtReport.Columns.Add("reportFilterFID", typeof(int));
			DataRow drReport = dtReport.NewRow();
			drReport["reportID"] = report.ID;
			drReport["reportFilterFID"] = -1;
			dtReport.Rows.Add(drReport);
			DataTable dtFilter = null;
			if (reportFilter != null) {
				TzReportFilter_Base rpFilter = new TzReportFilter_Base(-1, string.Empty);
				if (reportFilter is ICOABasedReportFilter) {
					rpFilter = new TzReportFilter_Coa(-1, string.Empty);
				} else if (reportFilter is ICOAGenericReportFilter) {
					rpFilter = new TzReportFilter_Coa_Generic(-1, string.Empty);
				} else if (reportFilter is IVATControlReportFilter) {
					rpFilter = new TzReportFilter_VAT_Control(-1, string.Empty);
				} else if (reportFilter is IVATOfficialReportFilter) {
					rpFilter = new TzReportFilter_VAT_Official(-1, string.Empty);
				} else if (reportFilter is IAccountStatementReportFilter) {
					rpFilter = new TzReportFilter_AccountStatement(-1, string.Empty);
				} else if (reportFilter is IAccountStatementCostCenterReportFilter) {
					rpFilter = new TzReportFilter_AccountStatement_CostCenter(-1, string.Empty);
				} else if (reportFilter is IAccountStatementBudgetReportFilter) {
					rpFilter = new TzReportFilter_AccountStatement_Budget(-1, string.Empty);
				} else if (reportFilter is ITransactionListReportFilter) {
					rpFilter = new TzReportFilter_TransactionList(-1, string.Empty);
				}
				TzIxtaVikHelper.CopyPropertiesTo(reportFilter, rpFilter, false);
				dtFilter = rpFilter.GetReportFilter();
			}
			return PrintReport(dtReport, dtFilter, saveFilter, fileType, filePath);
		}

		/// <summary>
		/// Sends the report table, the optional filter table and a settings row, with fileType
		/// passed as exportTarget. On success it moves the returned "report" attachment to
		/// filePath; a failed result leaves filePath untouched.
		/// </summary>
		private TzCommandError PrintReport(DataTable dataTable, DataTable dtFilter, bool saveFilter, int fileType, string filePath) {
			TzCommandError result = TzCommandError.OK;
			try {
				using (TzQuery dbQuery = new TzQuery(this, TzCommand.C_EXPORT_REPORT_PDF)) {
					dbQuery.toChild = true;
					dbQuery.DS.Tables.Add(dataTable);
					DataTable dtSettings = new DataTable("ReportSettings");
					dtSettings.Columns.Add("exportTarget", typeof(int));
					dtSettings.Columns.Add("saveFilter", typeof(bool));
					DataRow drSettings = dtSettings.NewRow();
					drSettings["exportTarget"] = fileType;
					drSettings["saveFilter"] = saveFilter;
					dtSettings.Rows.Add(drSettings);
					if (dtFilter != null) {
						dbQuery.DS.Tables.Add(dtFilter);
					}
					dbQuery.DS.Tables.Add(dtSettings);
					using (TzQuery readQuery = ProcessQuery(dbQuery)) {
						result = readQuery.Result;
						if (result == TzCommandError.OK) {
							DataTable dtReport = readQuery.DS.Tables["Report"];
							TzQueryAttachment attachement = readQuery.Attachments["report"];
							// File.Move throws when the destination already exists, so an existing
							// file at filePath is deleted first and is replaced.
							if (File.Exists(filePath)) {
								File.Delete(filePath);
							}
							File.Move(attachement.filePath, filePath);
						}
					}
				}
				return result;
			} catch (Exception e) {
				OnExceptionCatched("TzClientManager.PrintReport", e);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// pm.Check must accept the pair first. Only "isAPILogin" is handled, and it flips the
		/// flag, so paramValue matters only to Check. Any other name returns false.
		/// </summary>
		public bool SetParam(string paramName, string paramValue) {
			if (pm.Check(paramName, paramValue)) {
				switch (paramName) {
					case "isAPILogin":
						isAPILogin = !isAPILogin;
						return true;
				}
			}
			return false;
		}

		public TzCommandError LoadGlobalClients() {
			return LoadClients();
		}

		/// <summary>
		/// Load all clients and fill dictionaries caches
		/// </summary>
		public virtual TzCommandError LoadClients() {
			// OnLoadGlobalClients receives the reply whatever its result, and that result is then
			// returned unchanged.
			TzCommandError result = TzCommandError.OK;
			try {
				using (TzQuery dbQuery = new TzQuery(this, TzCommand.C_READ_A_CLIENT_LIST)) {
					using (TzQuery readQuery = ProcessQuery(dbQuery)) {
						result = readQuery.Result;
						OnLoadGlobalClients(readQuery);
					}
				}
				return result;
			} catch (Exception e) {
				OnExceptionCatched("TzClientManager.LoadClients", e);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		public virtual TzCommandError SetGlobalClient(Client client) {
			try {
				using (TzQuery dbQuery = SetGlobalClientQuery(client, null)) {
					using (TzQuery readQuery = ProcessQuery(dbQuery)) {
						return SetGlobalClientResult(readQuery);
					}
				}
			} catch (Exception e) {
				OnExceptionCatched("TzClientManager.SetGlobalClient", e);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		public virtual TzCommandError SetProtectedGlobalClient(Client client, string password) {
			try {
				// Differs from SetGlobalClient only in passing the password, which
				// SetGlobalClientQuery adds as an extra column.
				using (TzQuery dbQuery = SetGlobalClientQuery(client, password)) {
					using (TzQuery readQuery = ProcessQuery(dbQuery)) {
						return SetGlobalClientResult(readQuery);
					}
				}
			} catch (Exception e) {
				OnExceptionCatched("TzClientManager.SetGlobalClient", e);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// Builds the one-row Current table. A client whose originalID is -1 sends its own GUID;
		/// otherwise the GUID comes from dictIdClients by ID. The password column exists only for a
		/// non-blank password.
		/// </summary>
		protected virtual TzQuery SetGlobalClientQuery(Client client, string clientPassword) {
			TzQuery dbQuery = new TzQuery(this, TzCommand.C_APPLY_CLIENT);
			DataTable dt = dbQuery.DS.Tables.Add("Current");
			dt.Columns.Add("currClientFID", typeof(int));
			dt.Columns.Add("currClientGUID", typeof(Guid));
			dt.Columns.Add("currClientName", typeof(string));
			DataRow dr = dt.NewRow();
			dr["currClientFID"] = client.ID;
			if (client.originalID == -1) {
				dr["currClientGUID"] = client.GUID;
			} else {
				dr["currClientGUID"] = dictIdClients[client.ID].GUID;
			}
			dr["currClientName"] = client.Name;
			if (!string.IsNullOrWhiteSpace(clientPassword)) {
				dt.Columns.Add("currClientPassword", typeof(string));
				dr["currClientPassword"] = clientPassword;
			}
			dt.Rows.Add(dr);
			return dbQuery;
		}

		protected virtual TzCommandError SetGlobalClientResult(TzQuery readQuery) {
			// The reply is imported before its result is checked, so it is applied even when the
			// result is an error.
			OnLoadGlobalClientsCore(readQuery);
			return readQuery.Result;
		}

		/// <summary>
		/// Matching is ordinal and ignores case, so "acme" selects "ACME". The current client, or
		/// any listed client with its ID, returns OK without a request; the first other match is
		/// applied; a name with no match gives INVALID_INPUT_PARAMETR.
		/// </summary>
		public TzCommandError SetGlobalClientByName(string clientName) {
			if (string.IsNullOrEmpty(clientName)) {
				return TzCommandError.INVALID_INPUT_PARAMETR;
			}
			if (StringComparer.OrdinalIgnoreCase.Compare(Client.Name, clientName) == 0) {
				return TzCommandError.OK;
			} else {
				foreach (Client cl in Clients) {
					if (StringComparer.OrdinalIgnoreCase.Compare(cl.Name, clientName) == 0) {
						if (cl.ID == Client.ID) {
							return TzCommandError.OK;
						} else {
							return SetGlobalClient(cl);
						}
					}
				}
			}
			return TzCommandError.INVALID_INPUT_PARAMETR;
		}

		/// <summary>
		/// Works like SetGlobalClientByName but has no empty check. A null code compares equal only
		/// to a null Code, because the comparer orders null before every string.
		/// </summary>
		public TzCommandError SetGlobalClientByCode(string clientCode) {
			if (StringComparer.OrdinalIgnoreCase.Compare(Client.Code, clientCode) == 0) {
				return TzCommandError.OK;
			} else {
				foreach (Client cl in Clients) {
					if (StringComparer.OrdinalIgnoreCase.Compare(cl.Code, clientCode) == 0) {
						if (cl.ID == Client.ID) {
							return TzCommandError.OK;
						} else {
							return SetGlobalClient(cl);
						}
					}
				}
			}
			return TzCommandError.INVALID_INPUT_PARAMETR;
		}

		public virtual TzCommandError SetGlobalFiscalYear(FiscalYear fiscalYear) {
			try {
				using (TzQuery dbQuery = SetGlobalFiscalYearQuery(fiscalYear)) {
					using (TzQuery readQuery = ProcessQuery(dbQuery)) {
						TzCommandError opResult = SetGlobalFiscalYearResult(readQuery);
						// When the caller passed a different instance from the one now stored in
						// this.fiscalYear, the caller's object is reset and refilled from it so it
						// shows the server's data.
						if (opResult == TzCommandError.OK && !ReferenceEquals(this.fiscalYear, fiscalYear)) {
							fiscalYear.Reset();
							fiscalYear.Import(this.fiscalYear);
						}
						return opResult;
					}
				}
			} catch (Exception e) {
				OnExceptionCatched("TzClientManager.SetGlobalFiscalYear", e);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		protected virtual TzQuery SetGlobalFiscalYearQuery(FiscalYear fiscalYear) {
			TzQuery dbQuery = new TzQuery(this, TzCommand.C_APPLY_FISCAL_YEAR);
			DataTable td = dbQuery.DS.Tables.Add("Current");
			td.Columns.Add("currFiscalYearFID", typeof(int));
			td.Columns.Add("currFiscalYearDateFrom", typeof(DateTime));
			// Values are positional and match the column order: ID, then DateFrom.
			td.Rows.Add(fiscalYear.ID, fiscalYear.DateFrom);
			return dbQuery;
		}

		/// <summary>
		/// Returns an error result unchanged. On success, the reply's Current row names the new
		/// fiscal year and VAT period. The client's fiscal year key is set, both objects are found
		/// in the client's lists and reloaded from their rows, and finally every balance cache is
		/// cleared.
		/// </summary>
		protected virtual TzCommandError SetGlobalFiscalYearResult(TzQuery readQuery) {
			TzCommandError opResult = readQuery.Result;
			if (opResult != TzCommandError.OK) {
				return opResult;
			}
			FillDefaultsFromUserFiscalYear(readQuery.DS);

			DataTable dtCurr = readQuery.DS.Tables["Current"];
			DataTable dtFisYear = readQuery.DS.Tables["FiscalYear"];
			DataTable dtVatPeriod = readQuery.DS.Tables["VATPeriod"];
			DataTable dtNumRange = readQuery.DS.Tables["NumRange"];
			int fyFiD = (int)dtCurr.Rows[0]["currFiscalYearFID"];
			int vpFiD = (int)dtCurr.Rows[0]["currVatPeriodFID"];
			client[TzClientFrnFilter.fiscalYearFID].Value = fyFiD;
			fiscalYear = client.FiscalYears.Find(fy => { return fy.ID == fyFiD; });
			fiscalYear.Reset();
			fiscalYear.Import(dtFisYear.Rows[0], false);
			vatPeriod = client.VatPeriods.Find(vp => { return vp.ID == vpFiD; });
			vatPeriod.Reset();
			vatPeriod.Import(dtVatPeriod.Rows[0], false);
			// NumRanges is replaced only when the reply includes a NumRange table; otherwise the
			// previous ranges stay.
			if (dtNumRange != null) {
				NumRanges.Clear();
				foreach (DataRow dr in dtNumRange.Rows) {
					NumRange nr = new NumRange();
					nr.Import(dr, false);
					NumRanges.Add(nr);
				}
			}
			ResetBalancesCache();
			return opResult;
		}

		/// <summary>
		/// Follows the same pattern as SetGlobalFiscalYear, including refreshing a caller's
		/// separate instance, but has no cache reset.
		/// </summary>
		public virtual TzCommandError SetGlobalVATPeriod(VATPeriod vatPeriod) {
			try {
				using (TzQuery dbQuery = SetGlobalVATPeriodQuery(vatPeriod)) {
					using (TzQuery readQuery = ProcessQuery(dbQuery)) {
						TzCommandError opResult = SetGlobalVATPeriodResult(readQuery);
						if (opResult == TzCommandError.OK && !ReferenceEquals(this.vatPeriod, vatPeriod)) {
							vatPeriod.Reset();
							vatPeriod.Import(this.vatPeriod);
						}
						return opResult;
					}
				}
			} catch (Exception e) {
				OnExceptionCatched("TzClientManager.SetGlobalVATPeriod", e);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		protected virtual TzQuery SetGlobalVATPeriodQuery(VATPeriod vatPeriod) {
			TzQuery dbQuery = new TzQuery(this, TzCommand.C_APPLY_VAT_PERIOD);
			DataTable td = dbQuery.DS.Tables.Add("Current");
			td.Columns.Add("currVatPeriodFID", typeof(int));
			td.Columns.Add("currVatPeriodDateFrom", typeof(DateTime));
			td.Rows.Add(vatPeriod.ID, vatPeriod.DateFrom);
			return dbQuery;
		}

		/// <summary>
		/// Looks up the new VAT period by the ID in the Current row and reimports it from the first
		/// VATPeriod row; number ranges and caches are not touched.
		/// </summary>
		protected virtual TzCommandError SetGlobalVATPeriodResult(TzQuery readQuery) {
			var opResult = readQuery.Result;
			if (opResult != TzCommandError.OK) {
				return opResult;
			}
			DataTable dtCurr = readQuery.DS.Tables["Current"];
			DataTable dtVatPeriod = readQuery.DS.Tables["VATPeriod"];
			int vpFiD = (int)dtCurr.Rows[0]["currVatPeriodFID"];
			vatPeriod = client.VatPeriods.Find(vp => { return vp.ID == vpFiD; });
			vatPeriod.Reset();
			vatPeriod.Import(dtVatPeriod.Rows[0], false);
			return opResult;
		}
		/// <summary>
		/// Clears all five caches completely, unlike LoadCOATreeCore, which resets ctvCache only
		/// for one client and key.
		/// </summary>
		public void ResetBalancesCache() {
			this.accCache.ResetCache();
			this.ccAmountCache.ResetCache();
			this.ctvCache.ResetCache();
			this.frCache.ResetCache();
			this.frDataCache.ResetCache();
		}

		#endregion
	}
}
