/*
 * Builds an HRM2 export of the client's charts of accounts in two steps. The prepare step reads
 * the client's charts of accounts and account areas and pairs every chart with every area. It
 * proposes which pairs serve as Bilanz, ER, IR, AG ER and AG IR, and returns them as an
 * ExportHRM2Dto in ds_out. The export step reads that DTO back from the request, gathers balances
 * and budgets per account, builds the account tree through COAItemManager and flattens it with
 * AddItem into the schema's tblStrukturHK table. Pairs are keyed everywhere by the string from
 * GetIdString, so the DTO, the two mapping dictionaries and the per-area title rows all meet on
 * the same key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DradeRia.Types.DTO;
using IxtaVik;
using TzCommandError = IxtaVik.TzCommandError;

namespace JalraRex
{
	/// <summary>
	/// HRM2-Export des Kontenplans (015 TzCOATree "Export HRM2", TzClient.ExportHRM2): CMD_COA_EXPORT_HRM2_PREPARE schlägt die
	/// Kontobereiche je Kontenplan vor, CMD_COA_EXPORT_HRM2 schreibt die Tabelle tblStrukturHK des Schemas HRM2_XML_SCHEMA
	/// (Properties/Resources.resx) mit Salden des Jahres und des Vorjahrs und den Budgets (Anhang "hrm2"). An dieses Schema
	/// angepasst: Kontenplan COA, Kontenbereich AccountArea, Budgets über BudgetPeriod des Geschäftsjahrs; der Baum aus
	/// COAItemManager (TzNetClient.COAItems.cs), Gruppen statt Kontenarten und Titel.
	/// </summary>
	public partial class TzNetClient : IxtaVik.INetClient, IDisposable, IxtaVik.IQueryManager, IxtaVik.IDBInfo, IxtaVik.IObbenixInstanceQueryManager, IxtaVik.IDBQueryManager, IxtaVik.IDBInfoProvider, IxtaVik.IErrorManager
    {
        /// <summary>
        /// Reads the client's charts of accounts and account areas, checks that the data is usable,
        /// and builds one area entry per chart and area pair with a proposed settings block. The
        /// result goes into ds_out; the export step later receives it back, possibly edited,
        /// through readQuery.
        /// </summary>
        internal IxtaVik.TzCommandError bllCoaExportHRM2Prepare() {
            TzCommandError err;
            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager((IxtaVik.IDBInfo)(this), false, (IxtaVik.IObbenixSqlConnection)(null));
            dbm.Table = ((System.Enum)(IxtaVik.TzTable.COA));
            // Only ID, master flag and name are selected, because the pairing below needs nothing
            // else.
            dbm.SelFlt = ((dbm.SelFlt.Empty| ((System.Enum)(IxtaVik.TzCOAFilter.coaID))| ((System.Enum)(IxtaVik.TzCOAFilter.isMaster))| ((System.Enum)(IxtaVik.TzCOAFilter.name))));
            dbm.Criteria.Add(((System.Enum)(IxtaVik.TzCOAFilter.clientFID)), ((IxtaVik.TzSQLOperator)(IxtaVik.TzSQLOperator.Equal)), (((object)(TZ_CI.ClientID))), true);
            IxtaVik.TzDataTable tblAccCoa;
            // Any database error is returned unchanged, and nothing is written to ds_out.
            err = dbm.dbSelect(out tblAccCoa);
            if (((ushort)(err)) != ((ushort)(IxtaVik.TzCommandError.csNoError)))
                return err;

            dbm.Table = ((System.Enum)(IxtaVik.TzTable.AccountArea));
            dbm.SelFlt = ((dbm.SelFlt.Empty| ((System.Enum)(IxtaVik.TzAccountAreaFilter.accAreaID))| ((System.Enum)(IxtaVik.TzAccountAreaFilter.balanceOrNominal))| ((System.Enum)(IxtaVik.TzAccountAreaFilter.name))));
            dbm.Criteria.Add(((System.Enum)(IxtaVik.TzAccountAreaFilter.clientFID)), ((IxtaVik.TzSQLOperator)(IxtaVik.TzSQLOperator.Equal)), (((object)(TZ_CI.ClientID))), true);
            IxtaVik.TzDataTable tblAccAcc;
            err = dbm.dbSelect(out tblAccAcc);
            if (((ushort)(err)) != ((ushort)(IxtaVik.TzCommandError.csNoError)))
                return err;

            // Exactly one master chart is expected. With none, SingleOrDefault yields null and the
            // method fails with csErrorWrongClosingMode; with more than one, SingleOrDefault
            // throws instead of returning.
            if (System.Linq.Enumerable.SingleOrDefault<IxtaVik.TzDataRow>(((System.Collections.Generic.IEnumerable<IxtaVik.TzDataRow>)(tblAccCoa.Rows)), ((System.Func<IxtaVik.TzDataRow, bool>)((IxtaVik.TzDataRow dr) => {
                return dr[((System.Enum)(IxtaVik.TzCOAFilter.isMaster))].BooleanValue;
            }))) == null) {
                TzServer.LogMessage("GetAccAreaMapingDictionary", "Can\'t find master coa", 1);
                return (IxtaVik.TzCommandError.csErrorWrongClosingMode);
            }

            // A true balanceOrNominal marks a balance area, so at least one such area must exist
            // for the Bilanz proposal.
            if ((System.Linq.Enumerable.ToArray<IxtaVik.TzDataRow>(System.Linq.Enumerable.Where<IxtaVik.TzDataRow>(((System.Collections.Generic.IEnumerable<IxtaVik.TzDataRow>)(tblAccAcc.Rows)), ((System.Func<IxtaVik.TzDataRow, bool>)((IxtaVik.TzDataRow dr) => {
                return dr[((System.Enum)(IxtaVik.TzAccountAreaFilter.balanceOrNominal))].BooleanValue;
            }))))).Length == 0) {
                TzServer.LogMessage("GetAccAreaMapingDictionary", "Can\'t find balance acc area", 1);
                return (IxtaVik.TzCommandError.csErrorWrongClosingMode);
            }

            // At least one area with a false flag is needed for the ER and IR proposals; otherwise
            // the method fails with the same error code.
            if ((System.Linq.Enumerable.ToArray<IxtaVik.TzDataRow>(System.Linq.Enumerable.Where<IxtaVik.TzDataRow>(((System.Collections.Generic.IEnumerable<IxtaVik.TzDataRow>)(tblAccAcc.Rows)), ((System.Func<IxtaVik.TzDataRow, bool>)((IxtaVik.TzDataRow dr) => {
                return !dr[((System.Enum)(IxtaVik.TzAccountAreaFilter.balanceOrNominal))].BooleanValue;
            }))))).Length == 0) {
                TzServer.LogMessage("GetAccAreaMapingDictionary", "Can\'t find Erfolgsrechnung/Investitionsrechnung", 1);
                return (IxtaVik.TzCommandError.csErrorWrongClosingMode);
            }

            DradeRia.Types.DTO.ExportHRM2Dto ds = new DradeRia.Types.DTO.ExportHRM2Dto();
            System.Collections.Generic.List<DradeRia.Types.DTO.ExportHRM2AreaDto> areas = new System.Collections.Generic.List<DradeRia.Types.DTO.ExportHRM2AreaDto>();
            // The nested loops form the cross product of charts and areas. For example, 2 charts
            // and 3 areas give 6 entries, and chart 5 with area 12 gets the ID "5-12" and the name
            // "<chart name> / <area name>".
            foreach (IxtaVik.TzDataRow tzDataRow in tblAccCoa.Rows)
            foreach (IxtaVik.TzDataRow dr2 in tblAccAcc.Rows) {
                DradeRia.Types.DTO.ExportHRM2AreaDto newEle = new DradeRia.Types.DTO.ExportHRM2AreaDto();
                newEle.ID = GetIdString(tzDataRow.ID, dr2.ID);
                newEle.AreaID = dr2.ID;
                newEle.CoaID = tzDataRow.ID;
                newEle.BalanceOrNominal = dr2[((System.Enum)(IxtaVik.TzAccountAreaFilter.balanceOrNominal))].BooleanValue;
                newEle.IsMaster = tzDataRow[((System.Enum)(IxtaVik.TzCOAFilter.isMaster))].BooleanValue;
                newEle.Name = (tzDataRow[((System.Enum)(IxtaVik.TzCOAFilter.name))].StringTrimValue + (" / " + dr2[((System.Enum)(IxtaVik.TzAccountAreaFilter.name))].StringTrimValue));
                areas.Add(newEle);
            }

            ds.Areas = areas.ToArray();
            DradeRia.Types.DTO.ExportHRM2SettingsDto settingsDTO = new DradeRia.Types.DTO.ExportHRM2SettingsDto();
            // OrderByDescending on IsMaster puts the master chart's pairs first, because true
            // sorts above false. The sort is stable, so the original order holds within each
            // group. Bilanz is therefore the first balance pair of the master chart, or of any
            // chart if the master has none. If no pair matches, FirstOrDefault gives null and the
            // ID stays null.
            settingsDTO.BilanzAreaID = System.Linq.Enumerable.FirstOrDefault<DradeRia.Types.DTO.ExportHRM2AreaDto>(System.Linq.Enumerable.Where<DradeRia.Types.DTO.ExportHRM2AreaDto>((System.Collections.Generic.IEnumerable<DradeRia.Types.DTO.ExportHRM2AreaDto>)(System.Linq.Enumerable.OrderByDescending<DradeRia.Types.DTO.ExportHRM2AreaDto, bool>(((System.Collections.Generic.IEnumerable<DradeRia.Types.DTO.ExportHRM2AreaDto>)(areas)), ((System.Func<DradeRia.Types.DTO.ExportHRM2AreaDto, bool>)((DradeRia.Types.DTO.ExportHRM2AreaDto i) => {
                return i.IsMaster;
            })))), ((System.Func<DradeRia.Types.DTO.ExportHRM2AreaDto, bool>)((DradeRia.Types.DTO.ExportHRM2AreaDto i) => {
                return i.BalanceOrNominal;
            }))))?.ID;
            // ER is the first non-balance pair, again preferring the master chart.
            settingsDTO.ERAreaID = System.Linq.Enumerable.FirstOrDefault<DradeRia.Types.DTO.ExportHRM2AreaDto>(System.Linq.Enumerable.Where<DradeRia.Types.DTO.ExportHRM2AreaDto>((System.Collections.Generic.IEnumerable<DradeRia.Types.DTO.ExportHRM2AreaDto>)(System.Linq.Enumerable.OrderByDescending<DradeRia.Types.DTO.ExportHRM2AreaDto, bool>(((System.Collections.Generic.IEnumerable<DradeRia.Types.DTO.ExportHRM2AreaDto>)(areas)), ((System.Func<DradeRia.Types.DTO.ExportHRM2AreaDto, bool>)((DradeRia.Types.DTO.ExportHRM2AreaDto i) => {
                return i.IsMaster;
            })))), ((System.Func<DradeRia.Types.DTO.ExportHRM2AreaDto, bool>)((DradeRia.Types.DTO.ExportHRM2AreaDto i) => {
                return !i.BalanceOrNominal;
            }))))?.ID;
            // IR takes the next non-balance pair whose ID differs from the ER choice. With only
            // one non-balance area and a single chart, no candidate remains and IRAreaID stays
            // null.
            settingsDTO.IRAreaID = System.Linq.Enumerable.FirstOrDefault<DradeRia.Types.DTO.ExportHRM2AreaDto>(System.Linq.Enumerable.Where<DradeRia.Types.DTO.ExportHRM2AreaDto>((System.Collections.Generic.IEnumerable<DradeRia.Types.DTO.ExportHRM2AreaDto>)(System.Linq.Enumerable.OrderByDescending<DradeRia.Types.DTO.ExportHRM2AreaDto, bool>(((System.Collections.Generic.IEnumerable<DradeRia.Types.DTO.ExportHRM2AreaDto>)(areas)), ((System.Func<DradeRia.Types.DTO.ExportHRM2AreaDto, bool>)((DradeRia.Types.DTO.ExportHRM2AreaDto i) => {
                return i.IsMaster;
            })))), ((System.Func<DradeRia.Types.DTO.ExportHRM2AreaDto, bool>)((DradeRia.Types.DTO.ExportHRM2AreaDto i) => {
                return !i.BalanceOrNominal && i.ID != settingsDTO.ERAreaID;
            }))))?.ID;
            // The AG proposals reverse the preference and take non-master charts first. With only
            // a master chart the sort changes nothing, so AG ER then picks the same pair as ER.
            settingsDTO.AGERAreaID = System.Linq.Enumerable.FirstOrDefault<DradeRia.Types.DTO.ExportHRM2AreaDto>(System.Linq.Enumerable.Where<DradeRia.Types.DTO.ExportHRM2AreaDto>((System.Collections.Generic.IEnumerable<DradeRia.Types.DTO.ExportHRM2AreaDto>)(System.Linq.Enumerable.OrderByDescending<DradeRia.Types.DTO.ExportHRM2AreaDto, bool>(((System.Collections.Generic.IEnumerable<DradeRia.Types.DTO.ExportHRM2AreaDto>)(areas)), ((System.Func<DradeRia.Types.DTO.ExportHRM2AreaDto, bool>)((DradeRia.Types.DTO.ExportHRM2AreaDto i) => {
                return !i.IsMaster;
            })))), ((System.Func<DradeRia.Types.DTO.ExportHRM2AreaDto, bool>)((DradeRia.Types.DTO.ExportHRM2AreaDto i) => {
                return !i.BalanceOrNominal;
            }))))?.ID;
            // AG IR is the first non-balance pair, non-master first, whose ID differs from the AG
            // ER choice.
            settingsDTO.AGIRAreaID = System.Linq.Enumerable.FirstOrDefault<DradeRia.Types.DTO.ExportHRM2AreaDto>(System.Linq.Enumerable.Where<DradeRia.Types.DTO.ExportHRM2AreaDto>((System.Collections.Generic.IEnumerable<DradeRia.Types.DTO.ExportHRM2AreaDto>)(System.Linq.Enumerable.OrderByDescending<DradeRia.Types.DTO.ExportHRM2AreaDto, bool>(((System.Collections.Generic.IEnumerable<DradeRia.Types.DTO.ExportHRM2AreaDto>)(areas)), ((System.Func<DradeRia.Types.DTO.ExportHRM2AreaDto, bool>)((DradeRia.Types.DTO.ExportHRM2AreaDto i) => {
                return !i.IsMaster;
            })))), ((System.Func<DradeRia.Types.DTO.ExportHRM2AreaDto, bool>)((DradeRia.Types.DTO.ExportHRM2AreaDto i) => {
                return !i.BalanceOrNominal && i.ID != settingsDTO.AGERAreaID;
            }))))?.ID;
            ds.Settings = settingsDTO;
            // The DTO, with all pairs and the proposed settings, is the whole reply of this step.
            ds_out.AddObject(ds);
            return (IxtaVik.TzCommandError.csNoError);
        }
        /// <summary>
        /// Builds the HRM2 table from the DTO that the client sends back. It collects this year's
        /// and last year's balances and three years of budgets per account, and builds the account
        /// tree. It then writes one row per group and account, plus a level 1 title row per chart
        /// and area pair, and attaches the XML file to sendQuery.
        /// </summary>
        internal TzCommandError bllCoaExportHRM2() {
            DradeRia.Types.DTO.ExportHRM2Dto dto = readQuery.DS.GetObject<DradeRia.Types.DTO.ExportHRM2Dto>();
            // A missing DTO, missing settings or settings that fail IsValid end the command with
            // csWrongPacket before any database work.
            if ((dto == null) || ((dto.Settings == null) || !dto.Settings.IsValid()))
                return IxtaVik.TzCommandError.csWrongPacket;
            using (System.Data.DataSet ds = new System.Data.DataSet()) {
                // The table layout comes entirely from the embedded XML schema; the column names
                // used below must exist in it.
                using (System.IO.StringReader tr = new System.IO.StringReader(JalraRex.Properties.Resources.HRM2_XML_SCHEMA))
                    ds.ReadXmlSchema(tr);
                System.Data.DataTable tblHrm1Item = ds.Tables["tblStrukturHK"];
                // New rows start with zero in these amount columns. This matters because the title
                // rows below and IsEmpty unbox them as decimal, which would fail on DBNull. The
                // alternate-currency prior-year columns are never filled here, so they stay zero.
                tblHrm1Item.Columns["SaldoA"].DefaultValue = 0;
                tblHrm1Item.Columns["SaldoE"].DefaultValue = 0;
                tblHrm1Item.Columns["SaldoVjA"].DefaultValue = 0;
                tblHrm1Item.Columns["SaldoVjE"].DefaultValue = 0;
                tblHrm1Item.Columns["BudgetA"].DefaultValue = 0;
                tblHrm1Item.Columns["BudgetE"].DefaultValue = 0;
                tblHrm1Item.Columns["BudgetFjA"].DefaultValue = 0;
                tblHrm1Item.Columns["BudgetFjE"].DefaultValue = 0;
                tblHrm1Item.Columns["SaldoVjA_MndAlt"].DefaultValue = 0;
                tblHrm1Item.Columns["SaldoVjE_MndAlt"].DefaultValue = 0;
                tblHrm1Item.Columns["SaldoVjA_MndAlt2"].DefaultValue = 0;
                tblHrm1Item.Columns["SaldoVjE_MndAlt2"].DefaultValue = 0;
                IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager((IxtaVik.IDBInfo)(this), false, (IxtaVik.IObbenixSqlConnection)(null));
                dbm.Table = ((System.Enum)(IxtaVik.TzTable.Account));
                dbm.SelFlt = ((dbm.SelFlt.Empty| ((System.Enum)(IxtaVik.TzAccountFilter.accountID))));
                // All accounts of the client are selected, and only their IDs are read. The
                // balance and budget columns are added to this same table afterwards.
                dbm.Criteria.Add(((System.Enum)(IxtaVik.TzAccountFrnFilter.clientFID)), ((IxtaVik.TzSQLOperator)(IxtaVik.TzSQLOperator.Equal)), ((object)(this.ClientID)), true);
                System.Data.DataTable tblAccounts;
                TzCommandError err;
                err = dbm.dbSelect(out tblAccounts);
                if (((ushort)(err)) != ((ushort)(IxtaVik.TzCommandError.csNoError)))
                    return err;
                System.DateTime thisFYstartDate = System.DateTime.MinValue;
                System.DateTime thisFYstopDate = System.DateTime.MinValue;
                // Start and end dates of the current fiscal year bound the balance query.
                err = JalraRex.SQLTransaction.GetDates(TZ_CI, ref thisFYstartDate, ref thisFYstopDate, this.FiscalYearID);
                if (((ushort)(err)) != ((ushort)(IxtaVik.TzCommandError.csNoError)))
                    return err;
                // tblAccounts is passed by ref and comes back carrying the balance figures.
                // AddItem later reads them by the names balance, currDebitAmount and
                // currCreditAmount through the item manager.
                err = JalraRex.TzReportCalculator.GetAccountsBalance(this, TZ_CI.ClientID, JalraRex.SQLTransaction.TableColumnToArray(tblAccounts, "accountID"), thisFYstartDate, thisFYstopDate, true, false, false, ref tblAccounts);
                if (((ushort)(err)) != ((ushort)(IxtaVik.TzCommandError.csNoError)))
                    return err;
                System.DateTime prevFYstopDate = System.DateTime.MinValue;
                System.DateTime prevFYstartDate = System.DateTime.MinValue;
                // When the current and previous fiscal year IDs are equal, the dates are not
                // looked up and both stay DateTime.MinValue for the call below.
                if (this.FiscalYearID != this.PreviousFiscalYearID) {
                    err = JalraRex.SQLTransaction.GetDates(TZ_CI, ref prevFYstartDate, ref prevFYstopDate, this.PreviousFiscalYearID);
                    if (((ushort)(err)) != ((ushort)(IxtaVik.TzCommandError.csNoError)))
                        return err;
                }
                System.Data.DataTable prevAccountBalances = null;
                // prevAccountBalances starts as null and is supplied through ref. Below it is read
                // as a table with an accountID and a balance column.
                err = JalraRex.TzReportCalculator.GetAccountsBalance(this, TZ_CI.ClientID, JalraRex.SQLTransaction.TableColumnToArray(tblAccounts, "accountID"), prevFYstartDate, prevFYstopDate, true, false, false, ref prevAccountBalances);
                if (((ushort)(err)) != ((ushort)(IxtaVik.TzCommandError.csNoError)))
                    return err;
                System.Collections.Generic.IDictionary<int, decimal> dictBudgetThis;
                // Budgets of the current, next and previous fiscal year are loaded as per-account
                // sums rounded to cents. The same dbm is reused for each query.
                err = this.GetBudgetDictionary(dbm, this.FiscalYearID, out dictBudgetThis);
                if (((ushort)(err)) != ((ushort)(IxtaVik.TzCommandError.csNoError)))
                    return err;
                System.Collections.Generic.IDictionary<int, decimal> dictBudgetFuture;
                err = this.GetBudgetDictionary(dbm, this.NextFiscalYearID, out dictBudgetFuture);
                if (((ushort)(err)) != ((ushort)(IxtaVik.TzCommandError.csNoError)))
                    return err;
                System.Collections.Generic.IDictionary<int, decimal> dictBudgetPrev;
                err = this.GetBudgetDictionary(dbm, this.PreviousFiscalYearID, out dictBudgetPrev);
                if (((ushort)(err)) != ((ushort)(IxtaVik.TzCommandError.csNoError)))
                    return err;
                // Every account gets all three budget columns filled; accounts without a budget
                // row get 0, so each cell holds a decimal and never DBNull.
                tblAccounts.Columns.Add("budget", typeof(decimal));
                tblAccounts.Columns.Add("prevBudget", typeof(decimal));
                tblAccounts.Columns.Add("futureBudget", typeof(decimal));
                foreach (System.Data.DataRow dr in tblAccounts.Rows) {
                    int accId = ((int)(dr["accountID"]));
                    decimal budg;
                    if (dictBudgetThis.TryGetValue(accId, out budg))
                        dr["budget"] = budg;
                    else
                        dr["budget"] = 0;
                    if (dictBudgetFuture.TryGetValue(accId, out budg))
                        dr["futureBudget"] = budg;
                    else
                        dr["futureBudget"] = 0;
                    if (dictBudgetPrev.TryGetValue(accId, out budg))
                        dr["prevBudget"] = budg;
                    else
                        dr["prevBudget"] = 0;
                }
                tblAccounts.Columns.Add("prevBalance", typeof(decimal));
                // The previous-year rows are indexed by accountID. A duplicate accountID would
                // make ToDictionary throw.
                System.Collections.Generic.IDictionary<int, System.Data.DataRow> drDictPrev = ((System.Data.DataTableExtensions.AsEnumerable(prevAccountBalances)).ToDictionary((dr => ((int)(dr["accountID"]))), (dr => dr)));
                foreach (System.Data.DataRow dr in tblAccounts.Rows) {
                    // Every current account must have a previous-year row, since the indexer
                    // throws on a missing key. Only the balance is copied, into prevBalance.
                    System.Data.DataRow prevBalanceDr = drDictPrev[((int)(dr["accountID"]))];
                    dr["prevBalance"] = prevBalanceDr["balance"];
                }
                // Charts and areas are re-read here, independently of the DTO, to give the tree
                // its chart IDs and the title rows their area names.
                dbm.Table = ((System.Enum)(IxtaVik.TzTable.COA));
                dbm.SelFlt = ((dbm.SelFlt.Empty| ((System.Enum)(IxtaVik.TzCOAFilter.coaID))| ((System.Enum)(IxtaVik.TzCOAFilter.isMaster))| ((System.Enum)(IxtaVik.TzCOAFilter.name))));
                dbm.Criteria.Add(((System.Enum)(IxtaVik.TzCOAFilter.clientFID)), ((IxtaVik.TzSQLOperator)(IxtaVik.TzSQLOperator.Equal)), (((object)(this.ClientID))), true);
                IxtaVik.TzDataTable tblAccCoa;
                err = dbm.dbSelect(out tblAccCoa);
                if (((ushort)(err)) != ((ushort)(IxtaVik.TzCommandError.csNoError)))
                    return err;
                dbm.Table = ((System.Enum)(IxtaVik.TzTable.AccountArea));
                dbm.SelFlt = ((dbm.SelFlt.Empty| ((System.Enum)(IxtaVik.TzAccountAreaFilter.accAreaID))| ((System.Enum)(IxtaVik.TzAccountAreaFilter.name))));
                dbm.Criteria.Add(((System.Enum)(IxtaVik.TzAccountAreaFilter.clientFID)), ((IxtaVik.TzSQLOperator)(IxtaVik.TzSQLOperator.Equal)), (((object)(this.ClientID))), true);
                IxtaVik.TzDataTable tblAccAcc;
                err = dbm.dbSelect(out tblAccAcc);
                if (((ushort)(err)) != ((ushort)(IxtaVik.TzCommandError.csNoError)))
                    return err;
                // Area rows are indexed by ID so each title row can take its Bezeichnung from the
                // area name.
                System.Collections.Generic.IDictionary<int, IxtaVik.TzDataRow> dictAccAreaDr = System.Linq.Enumerable.ToDictionary<IxtaVik.TzDataRow, int>(((System.Collections.Generic.IEnumerable<IxtaVik.TzDataRow>)(tblAccAcc.Rows)), ((System.Func<IxtaVik.TzDataRow, int>)((dr) => {
                    return dr.ID;
                })));
                System.Collections.Generic.IDictionary<string, string> dictSeciotns;
                System.Collections.Generic.IDictionary<string, string> accNumbers;
                // dictSeciotns maps the five chosen pairs to their Bereich label, and accNumbers
                // maps them to the KontoNr of their title row. Pairs outside these five are
                // dropped by AddItem.
                err = this.GetAccAreaMapingDictionary(dto, out dictSeciotns, out accNumbers);
                if (((ushort)(err)) != ((ushort)(IxtaVik.TzCommandError.csNoError)))
                    return err;
                // These are the column names given to the item manager. AddItem later reads
                // balance, prevBalance, currDebitAmount, currCreditAmount, budget and futureBudget
                // from each item's BalanceItems by these names.
                string[] amountPropagateFields = new string[] {"prevBalance", "balance", "currDebitAmount", "currCreditAmount", "budget", "futureBudget", "prevBudget"};
                TzNetClient.COAItemManager itemManager = new TzNetClient.COAItemManager(this, amountPropagateFields);
                // The tree is built over every chart of the client, from the account table
                // enriched above and the previous-year balances.
                err = itemManager.BuildCOA(System.Linq.Enumerable.ToArray<int>(System.Linq.Enumerable.Select<IxtaVik.TzDataRow, int>(((System.Collections.Generic.IEnumerable<IxtaVik.TzDataRow>)(tblAccCoa.Rows)), ((System.Func<IxtaVik.TzDataRow, int>)((reader) => {
                    return (((IxtaVik.TzDataRow)(reader))[((System.Enum)(IxtaVik.TzCOAFilter.coaID))]).IntValue;
                })))), tblAccounts, prevAccountBalances);
                if (((ushort)(err)) != ((ushort)(IxtaVik.TzCommandError.csNoError)))
                    return err;
                System.Collections.Generic.IDictionary<string, System.Data.DataRow> dictAccAreaBalanceDr = new System.Collections.Generic.Dictionary<string, System.Data.DataRow>();
                // Each top-level item is flattened with its subtree into the table at level 2 and
                // deeper. Items that come back null are skipped: they are of another type, belong
                // to an unselected pair, or are all zero.
                foreach (TzNetClient.COAItem coaItem in itemManager.TopLevelItems) {
                    System.Data.DataRow dr = this.AddItem(coaItem, tblHrm1Item, dictSeciotns, false, (System.Data.DataRow)null);
                    if (dr == null)
                        continue;
                    string areaIdString = GetIdString(coaItem.COAFID, coaItem.AccountAreaFID);
                    System.Data.DataRow ddr;
                    // The first top-level row of a pair gets a level 1 title row inserted directly
                    // before it, so the area heading precedes its groups in the file. Later
                    // top-level rows of the same pair reuse that row.
                    if (!dictAccAreaBalanceDr.TryGetValue(areaIdString, out ddr)) {
                        ddr = tblHrm1Item.NewRow();
                        tblHrm1Item.Rows.InsertAt(ddr, tblHrm1Item.Rows.IndexOf(dr));
                        ddr["Stufe"] = (1);
                        // KontoNr comes from accNumbers, so it is empty for Bilanz, ER and IR, and
                        // "LR" or "IR" for the two AG pairs.
                        ddr["KontoNr"] = this.GetAccountAreaAccNum(coaItem.COAFID, coaItem.AccountAreaFID, accNumbers);
                        ddr["Bezeichnung"] = (((dictAccAreaDr[coaItem.AccountAreaFID]))[((System.Enum)(IxtaVik.TzAccountAreaFilter.name))]).StringTrimValue;
                        dictAccAreaBalanceDr.Add(areaIdString, ddr);
                    }
                    ddr["Bereich"] = dr["Bereich"];
                    ddr["Typ"] = "Titel";
                    // The title row adds up the totals of its top-level rows. For example, two
                    // groups of pair "3-7" with SaldoA 100 and 50 give a title SaldoA of 150.
                    // SaldoSoll and SaldoHaben are not carried up.
                    ddr["SaldoA"] = (((decimal)(ddr["SaldoA"])) + ((decimal)(dr["SaldoA"])));
                    ddr["SaldoE"] = (((decimal)(ddr["SaldoE"])) + ((decimal)(dr["SaldoE"])));
                    ddr["SaldoVjA"] = (((decimal)(ddr["SaldoVjA"])) + ((decimal)(dr["SaldoVjA"])));
                    ddr["SaldoVjE"] = (((decimal)(ddr["SaldoVjE"])) + ((decimal)(dr["SaldoVjE"])));
                    ddr["BudgetA"] = (((decimal)(ddr["BudgetA"])) + ((decimal)(dr["BudgetA"])));
                    ddr["BudgetE"] = (((decimal)(ddr["BudgetE"])) + ((decimal)(dr["BudgetE"])));
                    ddr["BudgetFjA"] = (((decimal)(ddr["BudgetFjA"])) + ((decimal)(dr["BudgetFjA"])));
                    ddr["BudgetFjE"] = (((decimal)(ddr["BudgetFjE"])) + ((decimal)(dr["BudgetFjE"])));
                }
                if (((ushort)(err)) != ((ushort)(IxtaVik.TzCommandError.csNoError)))
                    return err;
                string xmlFilePath = IxtaVik.TzTypesSettings.GetTempFileName(false);
                // Writing the schema along with the data keeps the file self-describing. The
                // DataSet is disposed when the using block ends, after this write.
                ds.WriteXml(xmlFilePath, System.Data.XmlWriteMode.WriteSchema);
                // The file is attached under the name hrm2, and the attachment is flagged as
                // removable.
                IxtaVik.TzQueryAttachment att2 = new IxtaVik.TzQueryAttachment("hrm2", xmlFilePath, false, 0);
                att2.removable = true;
                sendQuery.Attachments.Add(att2);
            }

            return (IxtaVik.TzCommandError.csNoError);
        }
        #region Privates
        // aus JalraRex/General/TzNetClient.BLL.cs
        /// <summary>
        /// Method add a row to a given data table with a given item, with a option to not add empty items.
        /// </summary>
        /// <param name="item">a COAItem with the information</param>
        /// <param name="dt">a data table reference to add row</param>
        /// <param name="accAreaDict">the account acreas dictionary</param>
        /// <param name="addEmptyItems">flag to not add empty items</param>
        /// <param name="parentRow">a parent row</param>
        /// <returns>the inserted row</returns>
        private DataRow AddItem(COAItem item, DataTable dt,
            IDictionary<string, string> accAreaDict, bool addEmptyItems, DataRow parentRow = null)
        {
            // Kontenarten und Titel des anderen Schemas sind hier Gruppen
            if (item.Type != TzTreeItemType.Account &&
                item.Type != TzTreeItemType.AccountGroup)
                return null;

            // The row is created here but not added to the table until its area is known, so an
            // item outside the five selected pairs leaves no row behind.
            var row = dt.NewRow();

            row["KontoNr"] = item.Code;
            row["Bezeichnung"] = item.Name;
            // Groups are written with the type "Titel" and accounts with "Konto"; no other item
            // type reaches this point.
            row["Typ"] = item.Type == TzTreeItemType.Account ? "Konto" : "Titel";
            string area = GetAccountAreaName(item.COAFID, item.AccountAreaFID, accAreaDict);
            if (area == null)
            {
                // An item whose pair was not selected is logged and dropped. For a group, this
                // happens before recursion, so its whole subtree is skipped.
                TzServer.LogMessage("HRM2Export", $"Item in wrong COA or Account Area {item.Code}", 1);
                return null;
            }
            row["Bereich"] = area;
            // Top-level rows are level 2, one below the area title rows, and each child is one
            // deeper. The parent's level is unboxed as byte, which requires the Stufe column to
            // store bytes.
            row["Stufe"] = parentRow == null ? 2 : ((byte)parentRow["Stufe"]) + 1;

            // Adding the parent before recursing places its children after it, so the table lists
            // the tree in pre-order.
            dt.Rows.Add(row);

            if (item.Type == TzTreeItemType.AccountGroup)
            {
                bool empty = true;
                foreach (COAItem childItem in item.Items)
                {
                    if (childItem == null)
                    {
                        continue;
                    }

                    // Each child row that survives adds its eight amount columns into the group.
                    // Dropped children return null and contribute nothing.
                    var childRow = AddItem(childItem, dt, accAreaDict, addEmptyItems, row);
                    if (childRow != null)
                    {
                        empty = false;
                        row["SaldoA"] = SumDecValue(row, childRow, "SaldoA");
                        row["SaldoE"] = SumDecValue(row, childRow, "SaldoE");
                        row["SaldoVjA"] = SumDecValue(row, childRow, "SaldoVjA");
                        row["SaldoVjE"] = SumDecValue(row, childRow, "SaldoVjE");
                        row["BudgetA"] = SumDecValue(row, childRow, "BudgetA");
                        row["BudgetE"] = SumDecValue(row, childRow, "BudgetE");
                        row["BudgetFjA"] = SumDecValue(row, childRow, "BudgetFjA");
                        row["BudgetFjE"] = SumDecValue(row, childRow, "BudgetFjE");
                    }
                }
                // A group with no surviving child is removed and reports null to its parent. Its
                // children were already removed or never added, so no orphan rows remain.
                if (!addEmptyItems & empty)
                {
                    dt.Rows.Remove(row);
                    return null;
                }
            }
            else
            {
                // Active balance and expense accounts go to the A columns as stored. All other
                // types go to the E columns with the balance sign flipped: an income account with
                // balance -1200 gets SaldoE 1200. The future budget keeps its sign on both sides.
                if (item.AccountType == TzAccountTypeEnum.ActiveBalance ||
                    item.AccountType == TzAccountTypeEnum.Expense)
                {
                    row["SaldoA"] = GetValue(item, "balance");
                    row["SaldoVjA"] = GetValue(item, "prevBalance");
                    row["BudgetFjA"] = GetValue(item, "futureBudget");
                    row["SaldoE"] = 0;
                    row["SaldoVjE"] = 0;
                    row["BudgetFjE"] = 0;
                }
                else
                {
                    row["SaldoE"] = -GetValue(item, "balance");
                    row["SaldoVjE"] = -GetValue(item, "prevBalance");
                    row["BudgetFjE"] = GetValue(item, "futureBudget");
                    row["SaldoA"] = 0;
                    row["SaldoVjA"] = 0;
                    row["BudgetFjA"] = 0;
                }
                // Current debit and credit amounts are written for every account and take part in
                // the emptiness check.
                row["SaldoSoll"] = GetValue(item, "currDebitAmount");
                row["SaldoHaben"] = GetValue(item, "currCreditAmount");
                // Accounts that are neither expense nor income take their budget columns from
                // current movements. Active balance accounts map debit to BudgetA and credit to
                // BudgetE; all others use the reverse.
                if (item.AccountType != TzAccountTypeEnum.Expense &&
                    item.AccountType != TzAccountTypeEnum.Income)
                {
                    if (item.AccountType == TzAccountTypeEnum.ActiveBalance)
                    {
                        row["BudgetA"] = row["SaldoSoll"];
                        row["BudgetE"] = row["SaldoHaben"];
                    }
                    else
                    {
                        row["BudgetA"] = row["SaldoHaben"];
                        row["BudgetE"] = row["SaldoSoll"];
                    }
                }
                else
                {
                    // Expense accounts put the current-year budget into BudgetA and income
                    // accounts into BudgetE. The other side keeps its default of zero.
                    if (item.AccountType == TzAccountTypeEnum.Expense)
                    {
                        row["BudgetA"] = GetValue(item, "budget");
                    }
                    else
                    {
                        row["BudgetE"] = GetValue(item, "budget");
                    }
                }
                // With addEmptyItems false, as the export passes, an account whose ten amounts are
                // all zero is removed. It returns null, so its group neither counts nor sums it.
                if (!addEmptyItems && IsEmpty(row))
                {
                    dt.Rows.Remove(row);

                    return null;
                }
            }

            return row;
        }

        /// <summary>
        /// Checks if a data row is empty.
        /// </summary>
        /// <param name="dr">the row to check</param>
        /// <returns>a flag with the result</returns>
        private bool IsEmpty(DataRow dr)
        {
            // All ten columns must hold values, because each is unboxed as decimal. For account
            // rows, AddItem sets them or the column default supplies zero.
            return (decimal)dr["SaldoA"] == 0 &&
                (decimal)dr["SaldoE"] == 0 &&
                (decimal)dr["SaldoVjA"] == 0 &&
                (decimal)dr["SaldoVjE"] == 0 &&
                (decimal)dr["BudgetA"] == 0 &&
                (decimal)dr["BudgetE"] == 0 &&
                (decimal)dr["BudgetFjA"] == 0 &&
                (decimal)dr["BudgetFjE"] == 0 &&
                (decimal)dr["SaldoSoll"] == 0 &&
                (decimal)dr["SaldoHaben"] == 0;
        }

        /// <summary>
        /// Method to retrieve a Id string, composing the Coa and Account Area Ids.
        /// </summary>
        /// <param name="coaId">Coa Id</param>
        /// <param name="accAreaId">Account Area Id</param>
        /// <returns>Id string</returns>
        private string GetIdString(int coaId, int accAreaId)
        {
            // For example, chart 5 and area 12 give "5-12". The dash keeps pairs such as (1,23)
            // and (12,3) apart.
            return $"{coaId}-{accAreaId}";
        }
        /// <summary>
        /// Mehtod to retrieve a value from a COAItem.
        /// </summary>
        /// <param name="item">item to retrieve from</param>
        /// <param name="name">name of the property</param>
        private decimal GetValue(COAItem item, string name)
        {
            // The stored value must be a boxed decimal; a null or missing entry makes the cast or
            // lookup throw.
            return (decimal)item.BalanceItems[name];
        }

        /// <summary>
        /// Method to sum two DataSet columns; one null value is considered zero.
        /// </summary>
        private decimal SumDecValue(DataRow dr1, DataRow dr2, string columnName)
        {
            // For example, a group holding 100 and a child row with DBNull give 100.
            return (dr1.IsNull(columnName) ? 0 : (decimal)dr1[columnName]) +
                (dr2.IsNull(columnName) ? 0 : (decimal)dr2[columnName]);
        }
        #endregion
        /// <summary>
        /// Resolves the five settings IDs to their chart and area pairs and builds the two lookup
        /// dictionaries from them. The method always returns csNoError.
        /// </summary>
        private TzCommandError GetAccAreaMapingDictionary(ExportHRM2Dto dto, out IDictionary<string, string> dictSeciotns, out IDictionary<string, string> accNumbers) {
            // Each of the five settings IDs is expected to match an entry of dto.Areas, since the
            // result is dereferenced without a check.
            var bilanz = dto.Areas.Where(i => i.ID == dto.Settings.BilanzAreaID).FirstOrDefault();
            var er = dto.Areas.Where(i => i.ID == dto.Settings.ERAreaID).FirstOrDefault();
            var ir = dto.Areas.Where(i => i.ID == dto.Settings.IRAreaID).FirstOrDefault();
            var ageR = dto.Areas.Where(i => i.ID == dto.Settings.AGERAreaID).FirstOrDefault();
            var ageI = dto.Areas.Where(i => i.ID == dto.Settings.AGIRAreaID).FirstOrDefault();
            dictSeciotns = new Dictionary<string, string>();
            // Dictionary.Add throws when two choices name the same pair, so the five selected
            // pairs must be distinct.
            dictSeciotns.Add(GetIdString(bilanz.CoaID, bilanz.AreaID), "Bilanz");
            dictSeciotns.Add(GetIdString(er.CoaID, er.AreaID), "ER");
            dictSeciotns.Add(GetIdString(ir.CoaID, ir.AreaID), "IR");
            dictSeciotns.Add(GetIdString(ageR.CoaID, ageR.AreaID), "AG ER");
            dictSeciotns.Add(GetIdString(ageI.CoaID, ageI.AreaID), "AG IR");
            accNumbers = new Dictionary<string, string>();
            accNumbers.Add(GetIdString(bilanz.CoaID, bilanz.AreaID), string.Empty);
            accNumbers.Add(GetIdString(er.CoaID, er.AreaID), string.Empty);
            accNumbers.Add(GetIdString(ir.CoaID, ir.AreaID), string.Empty);
            accNumbers.Add(GetIdString(ageR.CoaID, ageR.AreaID), "LR");
            accNumbers.Add(GetIdString(ageI.CoaID, ageI.AreaID), "IR");
            return TzCommandError.csNoError;
        }

        private string GetAccountAreaName(int coaId, int accAreaId, IDictionary<string, string> dict) {
            string ret;
            // Returns null for a pair outside the mapping; AddItem treats that null as a signal to
            // drop the item.
            if (dict.TryGetValue(GetIdString(coaId, accAreaId), out ret))
                return ret;
            return null;
        }
        private string GetAccountAreaAccNum(int coaId, int accAreaId, IDictionary<string, string> dict) {
            string ret;
            // Same lookup as GetAccountAreaName, here against the KontoNr mapping.
            if (dict.TryGetValue(GetIdString(coaId, accAreaId), out ret))
                return ret;
            return null;
        }
        /// <summary>
        /// Sums all budget period amounts per account for the given fiscal year and rounds each sum
        /// to cents. For example, periods 10.004 and 0.001 give 10.005, which rounds to 10.01 away
        /// from zero.
        /// </summary>
        private TzCommandError GetBudgetDictionary(TzDBManager dbm, int fiscalYear, out IDictionary<int, decimal> dict) {
            dict = new Dictionary<int, decimal>();
            dbm.Table = ((Enum)(TzTable.BudgetPeriod));
            dbm.SelFlt = ((dbm.SelFlt.Empty| ((System.Enum)(TzBudgetPeriodFilter.amount))| ((System.Enum)(TzBudgetPeriodFilter.accountFID))));
            // The fiscal year criterion is added to the dbm that the caller passes in.
            dbm.Criteria.Add(((System.Enum)(TzBudgetPeriodFrnFilter.fiscalYearFID)), ((TzSQLOperator)(TzSQLOperator.Equal)), (((object)(fiscalYear))), true);
            TzDataTable tblBudget;
            TzCommandError err = dbm.dbSelect(out tblBudget);
            if (((ushort)(err)) != ((ushort)(TzCommandError.csNoError)))
                return err;
            foreach (TzDataRow dr in tblBudget.Rows) {
                decimal budg;
                // A missing key leaves budg at zero, so the first period of an account starts its
                // sum from 0.
                dict.TryGetValue(((TzDataRow)(dr))[((System.Enum)(TzBudgetPeriodFilter.accountFID))].IntValue, out budg);
                dict[((TzDataRow)(dr))[((System.Enum)(TzBudgetPeriodFilter.accountFID))].IntValue] = (budg + ((TzDataRow)(dr))[((System.Enum)(TzBudgetPeriodFilter.amount))].DecimalValue);
            }

            // The keys are copied to a list first, so the loop can write rounded values back while
            // it iterates.
            foreach (int l_accId in System.Linq.Enumerable.ToList<int>(((System.Collections.Generic.IEnumerable<int>)(dict.Keys)))) {
                dict[l_accId] = decimal.Round(dict[l_accId], 2, MidpointRounding.AwayFromZero);
            }

            return (err);
        }
    }
}
