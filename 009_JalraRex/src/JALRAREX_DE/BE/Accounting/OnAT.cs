/*
 * Assembles the data that the posting screen needs to show one document, and deletes a document
 * together with its links. GetTransactionTables reads the incoming Transaction row, resolves its
 * number range and VAT period, and then adds accounts, cost centers, VAT codes, texts, currencies,
 * number ranges, defaults, user settings, templates and reports to TZ_CI.ds_out one after another,
 * stopping at the first error. DeleteTransactionByID checks the period lock, the fiscal year and
 * any child links, then removes the link rows. It routes a live document through
 * MarkTransactionDeleted so its postings leave the balances, and it winds back the number range
 * when the document held the last number issued.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    internal partial class OnAT : SQLTransaction
    {
        /// <summary>
        /// Die Tabellen, mit denen die Buchungsmaske einen Beleg zeigt (Account, Costcenter, CostCenterMethod, VAT,
        /// AutoText, Currency, CurrencyRate, NumRange, IsDefault, UserSettings, Template, TransactionReport).
        /// An das Schema der Installation angepasst: der Nummernkreis
        /// eines Belegs folgt aus Datum und Belegnummer (OnMDNumRange.GetByDocDateAndDocNum), die Leitwährung steht in
        /// IsDefault.defCurrencyFID, Vorlagen hängen an der Maskenart (Template.transactionTypeFID), der Beleg-Bericht
        /// ist der QR-Code-Beleg der Buchhaltung (GL_QRCODE).
        /// </summary>
        internal static TzCommandError GetTransactionTables(TzNetClient TZ_CI, DataTable dt_Posting, TzTransactionType Type, int vatPeriodID = -1)
        {
            // Every step below assigns tzErr and returns it at once when it is non-zero, so a
            // failure leaves ds_out holding only the tables added up to that point.
            TzCommandError tzErr;
            // When no Transaction row comes in, today's date is what picks the VAT period below.
            DateTime dateDoc = DateTime.Today;
            // This one manager is reused for all the selects below; each step sets its Table and
            // filters again before selecting.
            TzDBManager dbMgr = new TzDBManager(TZ_CI, TzTable.FiscalYear);
            DataTable dt_in = TZ_CI.ds_out.Tables["Transaction"];
            if (dt_in != null && dt_in.Rows.Count > 0)
            {
                // Nummernkreis, in dem die Belegnummer liegt
                TzDataRow inRow = new TzDataRow(dt_in.Rows[0]);
                dateDoc = inRow[TzTransactionFilter.docDate].DateValue;
                int docNum = inRow[TzTransactionFilter.DocNum].IntValue;
                // The number range is resolved only for an existing document, one with a non-empty
                // Guid and a positive number; a new or unnumbered document leaves numRangeFID
                // unset.
                if (inRow.Guid != Guid.Empty && docNum > 0)
                {
                    TzDataTable dt_NR = null, dt_Year = null;
                    int numRangeID = -1;
                    if ((tzErr = OnMDNumRange.GetByDocDateAndDocNum(TZ_CI, dateDoc, docNum, ref dt_Year, ref dt_NR, ref numRangeID)) != 0)
                        return tzErr;

                    // The column is added on demand so that the resolved range travels back in the
                    // caller's own Transaction row.
                    if (!dt_in.Columns.Contains("numRangeFID"))
                        dt_in.Columns.Add("numRangeFID", typeof(int));
                    dt_in.Rows[0]["numRangeFID"] = numRangeID;
                }
            }
            else
            {
                // Without an incoming Transaction row, the caller's vatPeriodID is replaced by the
                // client's current VAT period, so the argument has no effect in that case.
                vatPeriodID = TZ_CI.VatPeriodID;
            }

            // -1 means "not known yet": the period is then looked up from dateDoc, which is either
            // the document's date or today.
            if (vatPeriodID == -1 && (tzErr = GetVatPeriodByDate(TZ_CI, dateDoc, out vatPeriodID)) != 0)
                return tzErr;

            DataTable dt_AccountingRS = null;
            if ((tzErr = GetAccountTable(TZ_CI, Type, null, false, false, dt_Posting, ref dt_AccountingRS, -1)) != 0)
                return tzErr;

            if (dt_AccountingRS != null)
                TZ_CI.ds_out.Tables.Add(dt_AccountingRS);

            DataTable dt_CC = null;
            List<int> costCenterIDArr = new List<int>();
            // Collects the distinct cost center IDs used by the postings and skips -1, which
            // stands for no cost center; for example, postings with 5, -1, 5 and 7 give [5, 7].
            foreach (DataRow row in dt_Posting.Rows)
            {
                if ((int)row["costCenterFID"] != -1 && !costCenterIDArr.Contains((int)row["costCenterFID"]))
                    costCenterIDArr.Add((int)row["costCenterFID"]);
            }
            if ((tzErr = TZ_CI.GetCostCenterTable(true, costCenterIDArr, null, false, true, ref dt_CC)) != 0)
                return tzErr;

            TZ_CI.AddOutTable(dt_CC, null, true);

            // Verteilschlüssel der Kostenstellen des Mandanten
            dbMgr.Table = TzTable.CostCenterMethod;
            dbMgr.SelFlt = dbMgr.SelFlt.All;
            dbMgr.FrnFlt = dbMgr.FrnFlt.Empty | TzCostCenterMethodFrnFilter.clientFID | TzCostCenterMethodFrnFilter.costCenterChildCode | TzCostCenterMethodFrnFilter.costCenterChildName;
            dbMgr.Criteria.Add(TzCostCenterMethodFrnFilter.clientID, TzSQLOperator.EQ, TZ_CI.ClientID);
            dbMgr.Order.Add(TzCostCenterMethodFilter.costCenterMasterFID);
            TzDataTable dt_CCM = null;
            if ((tzErr = dbMgr.dbSelect(out dt_CCM)) != 0)
                return tzErr;

            TZ_CI.AddOutTable(dt_CCM);

            DataTable dt_VAT = null;
            if ((tzErr = GetVATTable(TZ_CI, dt_Posting, ref dt_VAT, vatPeriodID)) != 0)
                return tzErr;

            if (dt_VAT != null)
                TZ_CI.AddOutTable(dt_VAT, null, true);

            // -- check VatID equals with Account VatID
            HashSet<int> vatIDArr = new HashSet<int>();
            // Builds the set of VAT IDs valid for this period, so that account defaults pointing
            // at any other VAT code can be cleared.
            foreach (DataRow row in dt_VAT.Rows)
            {
                vatIDArr.Add((int)row["vatID"]);
            }
            foreach (DataRow row in dt_AccountingRS.Rows)
            {
                // An account whose default VAT code is missing from the loaded VAT table gets -1,
                // so the screen does not preselect a code it cannot show.
                if (!vatIDArr.Contains((int)row["vatFID"]))
                    row["vatFID"] = -1;
            }

            // Kurs der Buchungen als Kurs ihrer Fremdwährungskonten (die Währung einer Buchung ist die ihres Kontos)
            if (dt_Posting != null && dt_Posting.Rows.Count > 0 && dt_Posting.Columns.Contains("currencyFID"))
            {
                // The column is added only when the postings carry a currency, so the rate lives
                // on the account rows rather than on the postings.
                if (!dt_AccountingRS.Columns.Contains("currencyRate"))
                    dt_AccountingRS.Columns.Add("currencyRate", typeof(decimal));
                Dictionary<int, decimal> fcIDArr = new Dictionary<int, decimal>();
                foreach (DataRow row in dt_Posting.Rows)
                {
                    int fcID = (int)row["currencyFID"];
                    // Only the first posting seen for each currency sets the rate; with currency 3
                    // at 1.10 and then again at 1.20, the accounts in currency 3 get 1.10.
                    if (!fcIDArr.ContainsKey(fcID))
                    {
                        decimal fcRate = (decimal)row["exchangeRate"];
                        fcIDArr.Add(fcID, fcRate);
                        // A rate of 1 is not written, so accounts in the home currency, or in a
                        // currency posted at par, keep a DBNull currencyRate.
                        if (fcRate != 1)
                        {
                            // Selects the account rows in that currency by comparing the ID with
                            // the quoted value in a DataTable filter expression.
                            foreach (DataRow arRow in dt_AccountingRS.Select("currencyFID = '" + fcID + "'"))
                            {
                                arRow["currencyRate"] = fcRate;
                            }
                        }
                    }
                }
            }

            // ST_AutoText_SystemData
            dbMgr.Table = TzTable.AutoText;
            DataTable dt_AutoText = null;
            dbMgr.SelFlt = dbMgr.SelFlt.All;
            dbMgr.Criteria.Add(TzAutoTextFilter.ClientID, TzSQLOperator.EQ, TZ_CI.ClientID);
            if ((tzErr = dbMgr.dbSelect(out dt_AutoText)) != 0)
                return tzErr;
            TZ_CI.AddOutTable(dt_AutoText, null, true);

            // MD_Currency_SystemData
            if (!TZ_CI.ds_out.Tables.Contains("Currency"))
            {
                if ((tzErr = GetCurrency(TZ_CI, out DataTable dtCurrency)) != 0)
                    return tzErr;

                TZ_CI.AddOutTable(dtCurrency, null, true);
            }

            // CO_CurrencyRate_MasterData
            TzDataTable dt_FcRate = null;
            if ((tzErr = GetCurrencyRate(TZ_CI, out dt_FcRate, true)) != 0)
                return tzErr;

            TZ_CI.AddOutTable(dt_FcRate);

            // Nummernkreise des Geschäftsjahrs (isDefault: der Vorgabe-Nummernkreis des Geschäftsjahrs)
            dbMgr.Table = TzTable.NumRange;
            dbMgr.SelFlt = dbMgr.SelFlt.All;
            // Besides the range columns, each row brings its isDefault flag and stop number, so
            // the screen can preselect the default range and show where each range ends.
            dbMgr.FrnFlt = dbMgr.FrnFlt.Empty | TzNumRangeFrnFilter.isDefault | TzNumRangeFrnFilter.stopNum;
            dbMgr.Criteria.Add(TzNumRangeFilter.FiscalYearFID, TzSQLOperator.EQ, TZ_CI.FiscalYearID);
            dbMgr.Order.Add(TzNumRangeFilter.Description);
            DataTable dt_TzNR = null;
            if ((tzErr = dbMgr.dbSelect(out dt_TzNR)) != 0)
                return tzErr;

            TZ_CI.AddOutTable(dt_TzNR, null, true);

            // Vorgaben des Mandanten (Leitwährung)
            DataTable dt_DefNR = null;
            dbMgr.Table = TzTable.IsDefault;
            dbMgr.SelFlt = dbMgr.SelFlt.All;
            dbMgr.FrnFlt = dbMgr.FrnFlt.Empty | TzIsDefaultFrnFilter.defCurrencyCode;
            dbMgr.Criteria.Add(TzIsDefaultFilter.ClientFID, TzSQLOperator.EQ, TZ_CI.ClientID);
            if ((tzErr = dbMgr.dbSelect(out dt_DefNR)) != 0)
                return tzErr;

            if (dt_DefNR != null)
                TZ_CI.ds_out.Tables.Add(dt_DefNR);

            // UserSettings always holds exactly one row. It is built here from the client defaults
            // and the caller's rights rather than read from the database.
            DataTable dt_UserSettings = new DataTable("UserSettings");
            dt_UserSettings.Columns.Add("keyCurrencyID", typeof(int));
            dt_UserSettings.Columns.Add("keyCurrencyCode", typeof(string));
            dt_UserSettings.Columns.Add("isNumRangeEditable", typeof(bool));
            dt_UserSettings.Columns.Add("isNumRangeSelectable", typeof(bool));

            DataRow dt_UserSettings_Row = dt_UserSettings.NewRow();
            // Only the first IsDefault row counts; a client without defaults gets key currency -1
            // and an empty code.
            if (dt_DefNR != null && dt_DefNR.Rows.Count > 0)
            {
                TzDataRow dt_DefNRRow = new TzDataRow(dt_DefNR.Rows[0]);
                dt_UserSettings_Row["keyCurrencyID"] = dt_DefNRRow[TzIsDefaultFilter.defCurrencyFID].IntValue;
                dt_UserSettings_Row["keyCurrencyCode"] = dt_DefNRRow[TzIsDefaultFrnFilter.defCurrencyCode].StringTrimValue;
            }
            else
            {
                dt_UserSettings_Row["keyCurrencyID"] = -1;
                dt_UserSettings_Row["keyCurrencyCode"] = string.Empty;
            }
            // The two number-range flags are separate rights checks: one allows editing the range,
            // the other only choosing it.
            dt_UserSettings_Row["isNumRangeEditable"] = TZ_CI.Access(TzAccessArea.REAT_NumberRange, TzAccessMethod.Edit);
            dt_UserSettings_Row["isNumRangeSelectable"] = TZ_CI.Access(TzAccessArea.REAT_NumberRange, TzAccessMethod.Select);
            dt_UserSettings.Rows.Add(dt_UserSettings_Row);
            TZ_CI.ds_out.Tables.Add(dt_UserSettings);

            // der letzte Beleg dieser Art, den der Benutzer im Geschäftsjahr bearbeitet hat
            DataTable dt_Trn = null;
            dbMgr.Table = TzTable.Transaction;
            dbMgr.SelFlt = dbMgr.SelFlt.Empty | TzTransactionFilter.ID;
            // TopValue 1 together with the descending modifyDate order returns only the most
            // recently changed document of this type, for this user and fiscal year.
            dbMgr.TopValue = 1;
            dbMgr.Criteria.Add(TzTransactionFilter.fiscalYearFID, TzSQLOperator.EQ, TZ_CI.FiscalYearID);
            dbMgr.Criteria.Add(TzTransactionFilter.userFID, TzSQLOperator.EQ, TZ_CI.UserID);
            dbMgr.Criteria.Add(TzTransactionFilter.transactionTypeFID, TzSQLOperator.EQ, (int)Type);
            dbMgr.Criteria.Add(TzTransactionFilter.WasDeleted, TzSQLOperator.EQ, false);
            dbMgr.Order.Add(TzTransactionFilter.modifyDate, SortOrder.Descending);
            tzErr = dbMgr.dbSelect(out dt_Trn);
            // The limit is reset before the error check, so even after a failure the shared
            // manager does not cap the template select and the report select that reuse it to one
            // row.
            dbMgr.TopValue = 0;
            if (tzErr != 0)
                return tzErr;

            // The column is added after the row already exists; the row is then filled explicitly,
            // with Guid.Empty when no previous document exists.
            dt_UserSettings.Columns.Add("lastTransactionFID", typeof(Guid));
            if (dt_Trn.Rows.Count > 0)
                dt_UserSettings.Rows[0]["lastTransactionFID"] = dt_Trn.Rows[0]["transactionID"];
            else
                dt_UserSettings.Rows[0]["lastTransactionFID"] = Guid.Empty;

            bool isClientTmpl = TZ_CI.Access(TzAccessArea.TRANSACTION_TEMPLATES, TzAccessMethod.Select);
            int typeID = -1;
            // The editor type is optional input: when the check does not return 0, typeID stays -1
            // and the template select uses -1 as the editor type.
            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "Transaction", 1, "transactionEditorTypeFID", "System.Int32") == 0)
                typeID = (int)TZ_CI.ds_in.Tables["Transaction"].Rows[0]["transactionEditorTypeFID"];

            // MD_AccountingTemplate_MasterData
            dbMgr.Table = TzTable.Template;
            dbMgr.SelFlt = dbMgr.SelFlt.Empty | TzTemplateFilter.ID | TzTemplateFilter.Code | TzTemplateFilter.Description;
            dbMgr.Criteria.Add(TzTemplateFilter.EditorTypeFID, TzSQLOperator.EQ, typeID);
            // Without the template select right the client filter becomes -1, so the client's own
            // templates are not selected.
            dbMgr.Criteria.Add(TzTemplateFilter.ClientFID, TzSQLOperator.EQ, (isClientTmpl ? TZ_CI.ClientID : -1));
            dbMgr.Order.Add(TzTemplateFilter.Description);
            DataTable dt_Tmpl = null;
            if ((tzErr = dbMgr.dbSelect(out dt_Tmpl)) != 0)
                return tzErr;

            TZ_CI.AddOutTable(dt_Tmpl, null, true);

            DataTable dt_Reports = null;
            // Only the GL_QRCODE report type of the accounting group is requested, for this client
            // and VAT period, in the report language, minus the types this client may not use.
            if ((tzErr = TzReportsManager.SelectReportList(TZ_CI, true, dbMgr, TzReportGroup.Accounting, new TzReportType[] { TzReportType.GL_QRCODE }, TZ_CI.ClientID, -1, vatPeriodID,
                TZ_CI.RepLanguageID, null, TzReportHelper.GetNotAllowedTypes(TZ_CI), ref dt_Reports)) != 0)
                return tzErr;

            // The report list is renamed so the screen finds it under a fixed table name.
            dt_Reports.TableName = "TransactionReport";
            TZ_CI.AddOutTable(dt_Reports, null, true);
            return tzErr;
        }

        /// <summary>
        /// Löscht einen Beleg: markiert ihn als gelöscht (oder löscht ihn physisch) samt Verknüpfungen. An das Schema der
        /// Installation angepasst: Sperre der Buchungsperiode
        /// aus MandaLink (lockDocDate/lockModifyDate), Geschäftsjahr des Belegs (fiscalYearFID, closedFlag), Recht auf
        /// abgeschlossene Jahre wie beim Lesen (Geschäftsjahre ändern). Die Buchungen gehen über den Import des Belegs
        /// als gelöscht (TzTransactionManager) aus den Salden, wie beim Speichern. Nicht in diesem Schema: Mutterbelege
        /// (IsMotherObject) und Saldo ausgehender Rechnungen (BillOutward). Die Belegkopie im DMS (hasDocument) bleibt,
        /// bis OnTransactionFileManager im Build ist.
        /// </summary>
        internal static TzCommandError DeleteTransactionByID(TzNetClient TZ_CI, int clientID, Guid guidTransactionID, bool deletePhisically)
        {
            TzCommandError tzErr;
            TzDataTable dt_Trn;
            // This manager is reused for every step of the delete, each step setting its own Table
            // and Criteria.
            TzDBManager db_Mgr = new TzDBManager(TZ_CI, false, null);
            db_Mgr.Table = TzTable.Transaction;
            db_Mgr.SelFlt = db_Mgr.SelFlt.All;
            db_Mgr.Criteria.Add(TzTransactionFilter.ID, TzSQLOperator.EQ, guidTransactionID);
            db_Mgr.Criteria.Add(TzTransactionFrnFilter.OwningClientFID, TzSQLOperator.EQ, clientID);
            // A document that is missing or belongs to another client ends the method with the
            // select's own result, and nothing is deleted.
            if ((tzErr = db_Mgr.dbSelect(out dt_Trn)) != 0 || dt_Trn.Rows.Count == 0)
                return tzErr;

            TzDataRow tranRow = dt_Trn.Rows[0];
            // This flag is read from WasDeleted, so it is true when the document is already marked
            // as deleted, not when it has been removed physically.
            bool phisically_deleted = tranRow[TzTransactionFilter.WasDeleted].BooleanValue;
            // Marking an already marked document again does nothing and reports success; only a
            // physical delete goes on for such a document.
            if (!deletePhisically && phisically_deleted)
                return TzCommandError.ok;

            // drop temporary DataView table in DB -> to release table lock for closing FY
            if ((tzErr = db_Mgr.dbCheckAndDeleteTable(TzDBDataViewManager.GetTempTableName(TZ_CI))) != 0)
                return tzErr;

            // Sperre der Buchungsperiode des Mandanten
            db_Mgr.Table = TzTable.MandaLink;
            db_Mgr.SelFlt = db_Mgr.SelFlt.All;
            db_Mgr.Criteria.Add(TzMandaLinkFilter.clientFID, TzSQLOperator.EQ, clientID);
            TzDataTable dt_OnClientSetting;
            if ((tzErr = db_Mgr.dbSelect(out dt_OnClientSetting)) != 0)
                return tzErr;

            // check disable delete on booking period
            if (dt_OnClientSetting.Rows.Count > 0)
            {
                TzDataRow onClientDataRow = dt_OnClientSetting.Rows[0];
                // Both conditions must hold. With lockDocDate 31 March and lockModifyDate 10
                // April, a document dated 15 March and last changed on 5 April is refused, whereas
                // one changed on 12 April may still be deleted.
                if (tranRow[TzTransactionFilter.docDate].DateValue <= onClientDataRow[TzMandaLinkFilter.lockDocDate].DateValue &&
                    tranRow[TzTransactionFilter.modifyDate].DateTimeValue <= onClientDataRow[TzMandaLinkFilter.lockModifyDate].DateTimeValue)
                    return TzCommandError.ex_cantDelete_bookingPeriod;
            }

            // Date, number and fiscal year are kept from the original row because the later steps
            // need them after the Transaction row itself may have been removed.
            DateTime dt_DocDate = tranRow[TzTransactionFilter.docDate].DateValue;
            int docNum = tranRow[TzTransactionFilter.DocNum].IntValue;
            int fiscalYearFID = tranRow[TzTransactionFilter.fiscalYearFID].IntValue;

            // select OnClient data
            db_Mgr.Table = TzTable.Client;
            db_Mgr.SelFlt = db_Mgr.SelFlt.Empty | TzClientFilter.AllowBookClosedFY;
            db_Mgr.Criteria.Add(TzClientFilter.ID, TzSQLOperator.EQ, clientID);
            if ((tzErr = db_Mgr.dbSelect(out DataTable dt_Client)) != 0)
                return tzErr;

            // select fiscalYear data
            db_Mgr.Table = TzTable.FiscalYear;
            db_Mgr.SelFlt = db_Mgr.SelFlt.Empty | TzFiscalYearFilter.IsClosed | TzFiscalYearFilter.PeriodBeg | TzFiscalYearFilter.PeriodEnd;
            db_Mgr.Criteria.Add(TzFiscalYearFilter.ID, TzSQLOperator.EQ, fiscalYearFID);
            if ((tzErr = db_Mgr.dbSelect(out TzDataTable dt_FY)) != 0)
                return tzErr;
            // A document whose fiscal year row cannot be found is refused instead of being checked
            // against empty period dates.
            if (dt_FY.Rows.Count == 0)
                return TzCommandError.FISCAL_YEAR_NOT_EXIST;

            DataTable dt_Set = TZ_CI.ds_in.Tables["Settings"];
            // withWarning is true only when an incoming Settings row has a withWarning column
            // holding the boolean true; a missing table, column or row, or a non-boolean value,
            // counts as false.
            bool withWarning = dt_Set != null && dt_Set.Columns.Contains("withWarning") && dt_Set.Rows.Count > 0 && dt_Set.Rows[0]["withWarning"] is bool w && w;
            // Buchen in abgeschlossenen Jahren: Recht, Geschäftsjahre zu ändern (wie GetTransactionData)
            bool hasFYRights = TZ_CI.Access(TzAccessArea.FISCAL_YEAR, TzAccessMethod.Modify);
            #region Criteria for deleting
            // These fiscal-year checks apply only to marking a document as deleted; a physical
            // delete goes straight to the link checks.
            if (!deletePhisically)
            {
                bool isClosed = dt_FY.Rows[0][TzFiscalYearFilter.IsClosed].BooleanValue;
                DateTime dateBegin = dt_FY.Rows[0][TzFiscalYearFilter.PeriodBeg].DateValue;
                // dateUntil ist der erste Tag nach dem Geschäftsjahr
                DateTime dateEnd = dt_FY.Rows[0][TzFiscalYearFilter.PeriodEnd].DateValue;
                bool optMarkDeletedObjectInClosedFY = dt_Client.Rows.Count > 0 && (bool)dt_Client.Rows[0]["allowBookClosedFY"];
                if (isClosed)
                {
                    // In a closed year, marking a document deleted needs both the user's right to
                    // modify fiscal years and the client option allowBookClosedFY.
                    if (!hasFYRights || !optMarkDeletedObjectInClosedFY)
                        return TzCommandError.ex_noRight_delete_ost;

                    // With both allowed, a request that carries withWarning still returns
                    // ex_noRight_delete_ct instead of deleting.
                    if (withWarning)
                        return TzCommandError.ex_noRight_delete_ct;
                }
                // The period is half-open: dateBegin is inside it and dateEnd is not, so a
                // document dated exactly on dateEnd counts as outside its fiscal year.
                if (dt_DocDate < dateBegin || dt_DocDate >= dateEnd)
                {
                    // Outside its year, a document is refused without the fiscal-year right and
                    // also when withWarning is set; both cases return the same code.
                    if (!hasFYRights)
                        return TzCommandError.confirmDelete_error_ytpe_2;

                    if (withWarning)
                        return TzCommandError.confirmDelete_error_ytpe_2;
                }

            }
            #endregion
            #region Criteria for postings
            // check exists subtransaction
            TzDataTable dt_Sub;
            db_Mgr.Table = TzTable.TransactionLink;
            db_Mgr.SelFlt = db_Mgr.SelFlt.Empty | TzTransactionLinkFilter.TransactionGuidFID | TzTransactionLinkFilter.SubTransactionGuidFID;
            db_Mgr.Criteria.Add(TzTransactionLinkFilter.TransactionGuidFID, TzSQLOperator.EQ, guidTransactionID);

            if ((tzErr = db_Mgr.dbSelect(out dt_Sub)) != 0)
                return tzErr;

            // A document that is the parent in any TransactionLink row is refused before anything
            // is changed, so this check must stay ahead of the link deletion.
            if (dt_Sub.Rows.Count > 0)
                return TzCommandError.confirmDelete_error_yntype_1s;

            // delete transaction link
            db_Mgr.Table = TzTable.TransactionLink;
            db_Mgr.Criteria.Add(TzTransactionLinkFilter.TransactionGuidFID, TzSQLOperator.EQ, guidTransactionID);
            // The OR group removes the links on both sides, where the document is the parent and
            // where it is the child.
            db_Mgr.Criteria.GroupOperator(TzSQLGroupOperator.OR);
            db_Mgr.Criteria.Add(TzTransactionLinkFilter.SubTransactionGuidFID, TzSQLOperator.EQ, guidTransactionID);
            if ((tzErr = db_Mgr.dbDelete()) != 0)
                return tzErr;

            // delete all bank link with transactionFID
            db_Mgr.Table = TzTable.BankLink;
            db_Mgr.Criteria.Add(TzBankLinkFilter.TransactionFID, TzSQLOperator.EQ, guidTransactionID);
            if ((tzErr = db_Mgr.dbDelete()) != 0)
                return tzErr;

            // delete all recurrent transaction link with transactionFID
            db_Mgr.Table = TzTable.RecurrentTransactionLink;
            db_Mgr.Criteria.Add(TzRecurrentTransactionLinkFilter.TransactionFID, TzSQLOperator.EQ, guidTransactionID);
            if ((tzErr = db_Mgr.dbDelete()) != 0)
                return tzErr;

            // delete reporTransaction links
            db_Mgr.Table = TzTable.ReportTransaction;
            db_Mgr.Criteria.Add(TzReportTransactionFilter.TransactionFID, TzSQLOperator.EQ, guidTransactionID);
            if ((tzErr = db_Mgr.dbDelete()) != 0)
                return tzErr;

            // Buchungen aus den Salden: der Beleg geht als gelöscht durch den Import (wie beim Speichern)
            if (!phisically_deleted)
            {
                if ((tzErr = MarkTransactionDeleted(TZ_CI, tranRow, guidTransactionID)) != 0)
                    return tzErr;
            }

            // For a physical delete, the postings are removed before their Transaction row, which
            // keeps the order of parent and child rows.
            if (deletePhisically)
            {
                db_Mgr.Table = TzTable.Posting;
                db_Mgr.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.EQ, guidTransactionID);
                if ((tzErr = db_Mgr.dbDelete()) != 0)
                    return tzErr;

                db_Mgr.Table = TzTable.Transaction;
                db_Mgr.Criteria.Add(TzTransactionFilter.ID, TzSQLOperator.EQ, guidTransactionID);
                if ((tzErr = db_Mgr.dbDelete()) != 0)
                    return tzErr;
            }

            // die letzte vergebene Nummer eines Nummernkreises (currNum) geht zurück, wenn es dieser Beleg war
            if (!phisically_deleted && docNum > 0)
            {
                db_Mgr.Table = TzTable.NumRange;
                db_Mgr.SelFlt = db_Mgr.SelFlt.All;
                db_Mgr.Criteria.Add(TzNumRangeFilter.FiscalYearFID, TzSQLOperator.EQ, fiscalYearFID);
                // Only a range in the document's fiscal year whose last issued number equals this
                // document's number matches; a document from the middle of a range leaves currNum
                // as it is.
                db_Mgr.Criteria.Add(TzNumRangeFilter.currNum, TzSQLOperator.EQ, docNum);
                if ((tzErr = db_Mgr.dbSelect(out TzDataTable dt_TzNR)) != 0)
                    return tzErr;

                if (dt_TzNR.Rows.Count > 0)
                {
                    // Only the first matching range is updated: with docNum 42 and currNum 42,
                    // currNum becomes 41, so that number is issued again next time.
                    int delID = dt_TzNR.Rows[0].ID;
                    db_Mgr.Table = TzTable.NumRange;
                    db_Mgr.UpdFlt = db_Mgr.UpdFlt.Empty | TzNumRangeFilter.currNum;
                    db_Mgr.DataRow[TzNumRangeFilter.currNum].Value = docNum - 1;

                    db_Mgr.Criteria.Add(TzNumRangeFilter.ID, TzSQLOperator.EQ, delID);
                    if ((tzErr = db_Mgr.dbUpdate()) != 0)
                        return tzErr;
                }
            }
            #endregion
            return tzErr;
        }

        /// <summary>
        /// Schreibt den Beleg mit seinen Buchungen als gelöscht (isDeleted) über den Import (TzDataManager,
        /// TzTransactionManager): seine Buchungen gehen aus den Salden, Bearbeiter und Änderungszeit werden gesetzt.
        /// </summary>
        private static TzCommandError MarkTransactionDeleted(TzNetClient TZ_CI, TzDataRow tranRow, Guid guidTransactionID)
        {
            // A separate manager keeps these criteria apart from the caller's db_Mgr, which is
            // still in use when this method returns.
            TzDBManager dbm = new TzDBManager(TZ_CI);
            dbm.Table = TzTable.Posting;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.Equal, guidTransactionID);
            // The postings are loaded in postingIndex order so that the import receives them in
            // document order.
            dbm.Order.Add(TzPostingFilter.postingIndex);
            TzDataTable dt_Posting = null;
            TzCommandError err = dbm.dbSelect(out dt_Posting);
            if (err != TzCommandError.OK)
                return err;

            TzDataTable dt_Transaction = new TzDataTable(TzTable.Transaction);
            // The flag is set on a new row built from tranRow, and only that row goes into the
            // import table.
            TzDataRow deleted = new TzDataRow(tranRow, false);
            deleted[TzTransactionFilter.isDeleted].Value = true;
            dt_Transaction.Rows.Add(deleted);

            // The document and its postings go into one DataSet, so a single import call handles
            // them together.
            using (DataSet ds = new DataSet())
            {
                ds.Tables.Add(dt_Transaction.Export());
                ds.Tables.Add(dt_Posting.Export());
                TzDataManager im = new TzDataManager(TZ_CI, true);
                // With Break error handling, the first failing row stops the import, and its error
                // is returned to DeleteTransactionByID, which then stops before touching the
                // postings or the number range.
                im.errHandling = TzDataManager.ErrorHandling.Break;
                return im.Import(TzImportKind.Copy, TzFilter.EmptyFilter | TzTable.Transaction, ds);
            }
        }
    }
}
