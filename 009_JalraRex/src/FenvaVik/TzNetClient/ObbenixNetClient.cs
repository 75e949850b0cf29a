/*
 * Prepares the data a client needs to create a new chart-of-accounts tree item, and writes it into
 * the output data set. bllNewCOATreeItem reads one validated request row from ds_in and checks
 * read access for the item type. It confirms that the chart belongs to ClientID, then gathers
 * default values into a settings object. A second switch chains type-specific lookups through goto
 * case into a shared block. That block adds the sibling list, the settings, an echo of the request
 * and the client's lookup lists. Every step returns its TzCommandError at once if it fails, and a
 * single TzDBManager instance is reused for each query.
 */
using System;
using System.Data;
using System.ServiceModel;
using IxtaVik;
using System.Collections;
using System.Runtime.CompilerServices;
using ExcelDataReader;
using Microsoft.SharePoint.Client;
using BizBusMessagingAPI.Model.QueueMessageObject;
using BizBusMessagingAPI.Model.QueueMessageObject.Ordering;
using BizBusMessagingAPI.Model.Mapper.Ordering;
using BizBusMessagingAPI.Model.QueueMessageObject.MasterArticle;
using BizBusMessagingAPI.Model.Mapper;
using BizBusMessagingAPI.Model.Mapper.MasterArticle;
using BizBusMessagingAPI.Model.DataQueueResponse.Reporting;
using BizBusMessagingAPI.Model.DataResponse.Reporting;

namespace JalraRex {
	public partial class TzNetClient : INetClient, IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager {
		/// <summary>
		/// Returns sysErrNone once every output table has been added. Otherwise it returns the
		/// first validation, access, ownership or query error it meets.
		/// </summary>
		internal TzCommandError bllNewCOATreeItem() {
			TzCommandError e = TzCommandError.sysErrGeneral;
			const string tnIn = "COATreeView";

			// Check input tables and columns
			if ((e = CheckOnInputValues(ds_in, tnIn, 1,
				new object[] {
					"coaFID", typeof(int),
					"accAreaFID", typeof(int),
					"type", typeof(byte),
					"coaTreeViewID", typeof(int),
				})) != TzCommandError.sysErrNone) { return e; }

			// Access
			DataTable tin = ds_in.Tables[tnIn];
			// The type column has already been validated as a byte, so the double cast maps it
			// straight onto TzTreeItemType.
			TzTreeItemType typ = (TzTreeItemType) (byte) tin.Rows[0]["type"];
			TzDataRow tinRow = new TzDataRow(tin.Rows[0]);
			// Each listed type is checked for read-only access to its own area. A type not listed
			// here passes without any check, but the default branch of the later switch then
			// rejects it with sysErrGeneral.
			switch (typ) {
				case TzTreeItemType.TreeViewTypeAccount:
					if (!Access(TzAccessArea.Accounts, TzAccessMethod.ReadOnly)) { return TzCommandError.sysErrAccessDenied; }
					break;
				case TzTreeItemType.TreeViewTypeCostcenter:
					if (!Access(TzAccessArea.CostCenter, TzAccessMethod.ReadOnly)) { return TzCommandError.sysErrAccessDenied; }
					break;
				case TzTreeItemType.TreeViewTypeCostunit:
					if (!Access(TzAccessArea.CostUnit, TzAccessMethod.ReadOnly)) { return TzCommandError.sysErrAccessDenied; }
					break;
				case TzTreeItemType.TreeViewTypeTree:
					if (!Access(TzAccessArea.COATree, TzAccessMethod.ReadOnly)) { return TzCommandError.sysErrAccessDenied; }
					break;
				case TzTreeItemType.TreeViewTypeFolder:
					if (!Access(TzAccessArea.COAFolders, TzAccessMethod.ReadOnly)) { return TzCommandError.sysErrAccessDenied; }
					break;
				case TzTreeItemType.TreeViewTypeAAs:
					if (!Access(TzAccessArea.MasterAccount, TzAccessMethod.ReadOnly)) { return TzCommandError.sysErrAccessDenied; }
					break;
				case TzTreeItemType.TreeViewTypeCompare:
					if (!Access(TzAccessArea.SelfComparison, TzAccessMethod.ReadOnly)) { return TzCommandError.sysErrAccessDenied; }
					break;
			}

			// Work
			TzDBManager dbMan = new TzDBManager(this, TzTable.COATreeView);
			TzDataTable tdb = null;

			// Loads the chart's owner and self-assignment flag. If no row is found, or the owner
			// differs from ClientID, the method returns tzCOANotForClient before anything is
			// written to ds_out.
			dbMan.Table = TzTable.COA;
			dbMan.SelFlt = dbMan.SelFlt.Empty | TzCOAFilter.SelfAssignment | TzCOAFilter.ADUserFID;
			dbMan.Criteria.Add(TzCOAFilter.COAFID, TzSQLOperator.Equal, tinRow[TzCOATreeViewFilter.COAFID].IntValue);
			if ((e = dbMan.dbSelect(out tdb)) != TzCommandError.sysErrNone) { return e; }
			// Check client
			if (tdb.Rows.Count == 0 || tdb.Rows[0][TzCOAFilter.ADUserFID].IntValue != ClientID) { return TzCommandError.tzCOANotForClient; }
			// selfAss decides whether the Account branch adds the master-account table.
			bool selfAss = tdb.Rows[0][TzCOAFilter.SelfAssignment].BooleanValue;
			// Collects the defaults that are later serialized as the "Settings" table. Any field
			// not filled below keeps the initial value set by its constructor.
			TzCOATreeViewSettingsConfig cfg = new TzCOATreeViewSettingsConfig();

			// Get some values
			if (tinRow[TzCOATreeViewFilter.COATreeViewID].IntValue != -1) {
				// A COATreeViewID of -1 means there is no existing item to take defaults from.
				// Otherwise the item's comparison FID and credit flag seed the defaults. If no row
				// matches, cfg is left unchanged.
				dbMan.Table = TzTable.COATreeView;
				dbMan.SelFlt = dbMan.SelFlt.Empty
					| TzCOATreeViewFilter.AccountFID
					| TzCOATreeViewFilter.Type
					| TzCOATreeViewFilter.CompareFID
					| TzCOATreeViewFilter.IsCredit;
				dbMan.Criteria.Add(TzCOATreeViewFilter.COATreeViewID, TzSQLOperator.Equal, tinRow[TzCOATreeViewFilter.COATreeViewID].IntValue);

				DataTable tpt = null;
				if ((e = dbMan.dbSelect(out tpt)) != TzCommandError.sysErrNone) { return e; }
				if (tpt.Rows.Count != 0) {
					cfg.compareFIDDefault = (int) tpt.Rows[0]["compareFID"];
					cfg.debitCreditDefault = (bool) tpt.Rows[0]["isCredit"];
				}
			}

			// get data
			switch (typ) {
				case TzTreeItemType.TreeViewTypeAccount:
					DataTable tdc = null;

					// Reads the client's default currency from the first row of its client
					// configuration.
					dbMan.Table = TzTable.CfgClient;
					dbMan.SelFlt = dbMan.SelFlt.Empty | TzIsDefaultFilter.DefCurrencyFID;
					dbMan.Criteria.Add(TzIsDefaultFilter.IsDefaultFID, TzSQLOperator.Equal, ClientID);
					if ((e = dbMan.dbSelect(out tdc)) != TzCommandError.sysErrNone) { return e; }
					cfg.keyCurrency = (int) tdc.Rows[0]["defCurrencyFID"];

					if (tinRow[TzCOATreeViewFilter.COATreeViewID].IntValue != -1) {
						dbMan.Table = TzTable.COATreeView;
						dbMan.SelFlt = dbMan.SelFlt.Empty
							| TzCOATreeViewFilter.AccountFID
							| TzCOATreeViewFilter.Type
							| TzCOATreeViewFilter.CompareFID
							| TzCOATreeViewFilter.IsCredit;
						dbMan.Criteria.Add(TzCOATreeViewFilter.COATreeViewID, TzSQLOperator.Equal, tinRow[TzCOATreeViewFilter.COATreeViewID].IntValue);

						DataTable tpt = null;
						if ((e = dbMan.dbSelect(out tpt)) != TzCommandError.sysErrNone) { return e; }
						// Account-level defaults are copied only when the referenced item is
						// itself an account item. For example, item 42 of type Account with
						// accountFID 7 gives cfg account 7's type, money-account flag and VAT FID.
						if (tpt.Rows.Count != 0 && (byte) tpt.Rows[0]["type"] == (byte) TzTreeItemType.TreeViewTypeAccount) {
							DataTable ta = null;

							dbMan.Table = TzTable.Account;
							dbMan.SelFlt = dbMan.SelFlt.Empty | TzAccountFilter.AccTypeFID | TzAccountFilter.IsMoneyAccount | TzAccountFilter.VATFID;
							dbMan.Criteria.Add(TzAccountFilter.AccountFID, TzSQLOperator.Equal, (int) tpt.Rows[0]["accountFID"]);
							if ((e = dbMan.dbSelect(out ta)) != TzCommandError.sysErrNone) { return e; }

							cfg.accTypeDefault = (int) ta.Rows[0]["accTypeFID"];
							cfg.isMoneyAccDefault = (bool) ta.Rows[0]["isMoneyAcc"];
							cfg.vatFIDDefault = (int) ta.Rows[0]["vatFID"];
						}
					}

					// Charts without self assignment also get master accounts. These come from
					// dbSelectAAA with its flag set to false and go out under the name
					// "MasterAccount".
					if (!selfAss) {
						DataTable tdm = null;
						if ((e = dbSelectAAA(ref tdm, false, tinRow[TzCOATreeViewFilter.AccAreaFID].IntValue, tinRow[TzCOATreeViewFilter.COAFID].IntValue, 0)) != TzCommandError.sysErrNone) { return e; }
						tdm.TableName = "MasterAccount";
						ds_out.Tables.Add(tdm);
					}

					dbMan.Table = TzTable.Currency;
					dbMan.SelFlt = dbMan.SelFlt.Empty | TzCurrencyFilter.CurrencyFID | TzCurrencyFilter.CurrencyName | TzCurrencyFilter.Rate;
					dbMan.Criteria.Add(TzCurrencyFilter.ADUserFID, TzSQLOperator.Equal, ClientID);
					dbMan.Order.Add(TzCurrencyFilter.CurrencyName);

					DataTable tdt = null;
					if ((e = dbMan.dbSelect(out tdt)) != TzCommandError.sysErrNone) { return e; }

					DataTable tdcc = null;
					if ((e = GetCostCenterTable(false, default, true, ref tdcc)) != TzCommandError.sysErrNone) { return e; }

					DataTable vat = null;
					dbMan.Table = TzTable.VAT;
					dbMan.SelFlt = dbMan.SelFlt.Empty | TzVATFilter.VATFID | TzVATFilter.VATNumber;
					dbMan.Criteria.Add(TzVATFilter.ADUserFID, TzSQLOperator.Equal, ClientID);
					dbMan.Order.Add(TzVATFilter.VATNumber);
					if ((e = dbMan.dbSelect(out vat)) != TzCommandError.sysErrNone) { return e; }

					dbMan.Table = TzTable.COAAccAreaCOAFiscalMap;
					dbMan.SelFlt = dbMan.SelFlt.Empty | TzAccountAreaFilter.BalanceOrNominal;
					dbMan.Criteria.Add(TzAccountAreaFilter.AccAreaFID, TzSQLOperator.Equal, tinRow[TzCOATreeViewFilter.AccAreaFID].IntValue);

					DataTable tdaa = null;
					if ((e = dbMan.dbSelect(out tdaa)) != TzCommandError.sysErrNone) { return e; }
					// The account area must map to exactly one fiscal row. Zero rows, or several,
					// give sysErrGeneral.
					if (tdaa == null || tdaa.Rows.Count != 1) { return TzCommandError.sysErrGeneral; }

					// The area's flag picks the two COA types offered. True gives Balance and
					// Nominal, false gives Invoice and Statistic. The list is then passed to the
					// In criterion.
					ArrayList ids = new ArrayList();
					if ((bool) tdaa.Rows[0]["balanceOrNominal"] == true) {
						ids.Add((int) TzBalanceNominalFilter.Balance);
						ids.Add((int) TzBalanceNominalFilter.Nominal);
					} else {
						ids.Add((int) TzBalanceNominalFilter.Invoice);
						ids.Add((int) TzBalanceNominalFilter.Statistic);
					}

					DataTable tdat = null;
					dbMan.Table = TzTable.COAType;
					// Selects all COA type columns plus the foreign description.
					dbMan.SelFlt = dbMan.SelFlt.All;
					dbMan.FrnFlt = dbMan.FrnFlt.Empty | TzAccountTypeFrnFilter.Description;
					dbMan.Criteria.Add(TzAccountTypeFilter.COATypeFID, TzSQLOperator.In, ids);
					if ((e = dbMan.dbSelect(out tdat)) != TzCommandError.sysErrNone) { return e; }

					tdcc.TableName = "Costcenter";
					vat.TableName = "VATCode";
					tdat.TableName = "AccountType";

					// The currency table keeps the name dbSelect gave it. The other three tables
					// are renamed just above.
					AddOutTable(tdt, null, true);
					AddOutTable(tdcc, null, true);
					AddOutTable(vat, null, true);
					AddOutTable(tdat, null, true);
					// Continues into the shared block, so account items also receive the sibling
					// list, Settings, the request echo and the partner-related lookups.
					goto case TzTreeItemType.TreeViewTypeTree;
				case TzTreeItemType.TreeViewTypeCostcenter:
					// For cost centers, the account-type items of the same chart and account area
					// serve as the master list. They are sent as "MasterAccount", without the
					// sequence ordering used for the sibling list.
					dbMan.Table = TzTable.COATreeView;
					dbMan.SelFlt = dbMan.SelFlt.Empty
						| TzCOATreeViewFilter.AccountFID
						| TzCOATreeViewFilter.SequenceNumber
						| TzCOATreeViewFilter.Name;
					dbMan.Criteria.Add(TzCOATreeViewFilter.COAFID, TzSQLOperator.Equal, tinRow[TzCOATreeViewFilter.COAFID].IntValue);
					dbMan.Criteria.Add(TzCOATreeViewFilter.AccAreaFID, TzSQLOperator.Equal, tinRow[TzCOATreeViewFilter.AccAreaFID].IntValue);
					dbMan.Criteria.Add(TzCOATreeViewFilter.Type, TzSQLOperator.Equal, (byte) TzTreeItemType.TreeViewTypeAccount);

					DataTable root = null;
					if ((e = dbMan.dbSelect(out root)) != TzCommandError.sysErrNone) { return e; }
					root.TableName = "MasterAccount";
					ds_out.Tables.Add(root);
					goto case TzTreeItemType.TreeViewTypeTree;
				case TzTreeItemType.TreeViewTypeCostunit:
					DataTable trootcu = null;
					// Cost units get their master list from dbSelectAAA with the flag set to true,
					// where the Account branch passes false.
					if ((e = dbSelectAAA(ref trootcu, true, tinRow[TzCOATreeViewFilter.AccAreaFID].IntValue, tinRow[TzCOATreeViewFilter.COAFID].IntValue, 0)) != TzCommandError.sysErrNone) { return e; }
					trootcu.TableName = "MasterAccount";
					ds_out.Tables.Add(trootcu);
					goto case TzTreeItemType.TreeViewTypeTree;
				// Unknown types end here. Its position ahead of the shared cases does not affect
				// which label matches.
				default:
					return TzCommandError.sysErrGeneral;
				case TzTreeItemType.TreeViewTypeTree:
				case TzTreeItemType.TreeViewTypeFolder:
				case TzTreeItemType.TreeViewTypeCompare:
				case TzTreeItemType.TreeViewTypeAAs:
					// Compare items get no sibling list. All other types receive every non-compare
					// item of the chart and area, sorted by ascending sequence number, as the
					// "Compare" table.
					if (typ != TzTreeItemType.TreeViewTypeCompare) {
						dbMan.Table = TzTable.COATreeView;
						dbMan.SelFlt = dbMan.SelFlt.Empty
							| TzCOATreeViewFilter.COATreeViewID
							| TzCOATreeViewFilter.SequenceNumber
							| TzCOATreeViewFilter.Name;
						dbMan.Criteria.Add(TzCOATreeViewFilter.COAFID, TzSQLOperator.Equal, tinRow[TzCOATreeViewFilter.COAFID].IntValue);
						dbMan.Criteria.Add(TzCOATreeViewFilter.AccAreaFID, TzSQLOperator.Equal, tinRow[TzCOATreeViewFilter.AccAreaFID].IntValue);
						dbMan.Criteria.Add(TzCOATreeViewFilter.Type, TzSQLOperator.NotEqual, (byte) TzTreeItemType.TreeViewTypeCompare);
						dbMan.Order.Add(TzCOATreeViewFilter.SequenceNumber, SortOrder.Ascending);

						DataTable cmp = null;
						if ((e = dbMan.dbSelect(out cmp)) != TzCommandError.sysErrNone) { return e; }
						cmp.TableName = "Compare";
						ds_out.Tables.Add(cmp);
					}

					// Add some info
					DataTable tdcfg = TzConfigManager.Serialize(cfg, "Settings");
					// Sends whatever defaults were gathered above, or the initial values where
					// nothing was found.
					ds_out.Tables.Add(tdcfg);

					// Add ca request
					tinRow[TzCOATreeViewFilter.COATreeViewID].Value = -1;
					// The echoed request row always carries -1, whatever ID was sent, so it no
					// longer points at the item the defaults were taken from.
					ds_out.Tables.Add(tinRow.ExportToDataTable());
					// Compare items and cost centers skip these lookups. Cost centers reach the
					// shared block through goto, but they are not in this list.
					if (typ == TzTreeItemType.TreeViewTypeAccount
						|| typ == TzTreeItemType.TreeViewTypeTree
						|| typ == TzTreeItemType.TreeViewTypeFolder
						|| typ == TzTreeItemType.TreeViewTypeCostunit
						|| typ == TzTreeItemType.TreeViewTypeAAs
					) {
						DataTable tpp = null;
						dbMan.Table = TzTable.Partner;
						dbMan.SelFlt = dbMan.SelFlt.Empty
							| TzPartnerFilter.FID
							| TzPartnerFilter.PartnerName
							| TzPartnerFilter.VATNumber
							| TzPartnerFilter.PartnerType;
						dbMan.Criteria.Add(TzPartnerFilter.ADUserFID, TzSQLOperator.Equal, ClientID);
						if ((e = dbMan.dbSelect(out tpp)) != TzCommandError.sysErrNone) { return e; }

						DataTable tpd = null;
						dbMan.Table = TzTable.Depreciation;
						dbMan.SelFlt = dbMan.SelFlt.Empty
							| TzDepreciationFilter.FID
							| TzDepreciationFilter.DepreciationName
							| TzDepreciationFilter.Months;
						dbMan.Criteria.Add(TzDepreciationFilter.ADUserFID, TzSQLOperator.Equal, ClientID);
						if ((e = dbMan.dbSelect(out tpd)) != TzCommandError.sysErrNone) { return e; }

						DataTable tpi = null;
						dbMan.Table = TzTable.Interest;
						dbMan.SelFlt = dbMan.SelFlt.Empty
							| TzInterestFilter.FID
							| TzInterestFilter.InterestName;
						dbMan.Criteria.Add(TzInterestFilter.ADUserFID, TzSQLOperator.Equal, ClientID);
						if ((e = dbMan.dbSelect(out tpi)) != TzCommandError.sysErrNone) { return e; }

						DataTable tpl = null;
						dbMan.Table = TzTable.LiquidityGroupType;
						dbMan.SelFlt = dbMan.SelFlt.Empty
							| TzLiquidityGroupTypeFilter.LiquidityGroupTypeFID;
						dbMan.FrnFlt = dbMan.FrnFlt.Empty
							| TzLiquidityGroupTypeFrnFilter.Description;
						// Unlike partners, depreciations and interests, liquidity group types are
						// queried without a ClientID criterion.
						if ((e = dbMan.dbSelect(out tpl)) != TzCommandError.sysErrNone) { return e; }

						AddOutTable(tpp, null, true);
						AddOutTable(tpd, null, true);
						AddOutTable(tpi, null, true);
						AddOutTable(tpl, null, true);
					}

					// Reached only after every query for this type has succeeded and its tables
					// have been added to ds_out.
					return TzCommandError.sysErrNone;
			}
		}
	}
}
