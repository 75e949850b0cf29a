/*
 * Reads a comma-separated export file on the parser's worker thread and turns its records into
 * rows passed to InsertRow. The first record sets the mode. A three-field record whose second
 * field is IFKPLAN starts chart-of-accounts mode: a chart header and two account areas are
 * created, then tree items, accounts, currencies, VAT groups and counter rows are built from
 * records whose first field is "1". Otherwise every record is a booking: a transaction row plus
 * its postings, where a record of kind C is followed by a stated number of contra records. New IDs
 * for every table come from NewID. VAT rows are shared through hashVAT and listVATIDs, which are
 * seeded from the existing VAT data before parsing. In chart mode FillTree links items to their
 * parents and settles their account areas before the collected tables are inserted, and
 * base.ThreadMethod runs in the finally block once the reader is closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TelbeNix;
using IxtaVik;
using System.Text.RegularExpressions;

namespace ATM
{
    /// <summary>
    /// Parser whose work happens in ThreadMethod; the ID counter, the VAT converter and the VAT
    /// lookups are fields because the booking loop, the chart code and GetVATConverted all share
    /// them during one run.
    /// </summary>
    public class TzAbacusCSVParser : TzParser
    {
        /// <summary>
        /// Created in ThreadMethod from the settings and the existing VAT table; GetVATConverted
        /// dereferences it, so it may only be called after that setup step.
        /// </summary>
        private TzVATConverter vatConverter;

        /// <summary>
        /// Maps a trimmed tax ID to its VAT row. Existing rows seed it, keeping the first row when
        /// a tax ID repeats, and VAT rows created for bookings are added so later bookings with the
        /// same converted tax ID reuse them.
        /// </summary>
        private Dictionary<string, TzDataRow> hashVAT;
        /// <summary>
        /// IDs of VAT rows that are already stored or already inserted in this run; a VAT row is
        /// passed to InsertRow only when its ID is missing here, so seeded rows are never inserted
        /// again.
        /// </summary>
        private List<int> listVATIDs;

        /// <summary>
        /// Next value NewID hands out. ThreadMethod raises it past the largest existing VAT ID, so
        /// with existing VAT IDs 3 and 7 the first new row of any table gets 8.
        /// </summary>
        private int id = 1;
        /// <summary>
        /// Only stores the path; the file is opened and read later, in ThreadMethod.
        /// </summary>
        public TzAbacusCSVParser(TzImportSettings settings, string abacusCSVFilePath)
            : base(settings)
        {
            this.abacusCSVFilePath = abacusCSVFilePath;
        }
        private string abacusCSVFilePath;

        /// <summary>
        /// Runs the whole import in one pass over the file. In chart mode rows are collected in
        /// local tables and inserted at the end; booking rows and new VAT rows are inserted as soon
        /// as each record is processed.
        /// </summary>
        protected override void ThreadMethod()
        {

            // OnNeedData fills e.DataTable through the event handler; the VAT table read here is
            // used both to seed the lookups and to build the converter.
            TzParserEventArgs e = new TzParserEventArgs();

            e.TableEnum = TzTable.VAT;
            e.ClientGuid = this.ClientGuid;
            OnNeedData(e);
            DataTable dtVATDefaults = e.DataTable;

            e = new TzParserEventArgs();
            e.TableEnum = TzTable.Account;
            e.ClientGuid = this.ClientGuid;
            OnNeedData(e);

            hashVAT = new Dictionary<string, TzDataRow>();
            listVATIDs = new List<int>();
            // Each existing VAT row adds its ID to listVATIDs, including rows whose tax ID
            // repeats. Only the first row for a tax ID goes into hashVAT.
            foreach (DataRow dr in dtVATDefaults.Rows)
            {
                TzDataRow row = new TzDataRow(dr);
                string taxID = row[TzVATFilter.TaxID].StringTrimValue;

                if (hashVAT.ContainsKey(taxID) == false)
                    hashVAT.Add(taxID, row);
                // Keeps id above every existing VAT ID, so rows created in this run cannot take an
                // ID already used by a stored VAT row.
                if (row.ID >= id)
                    id = row.ID + 1;
                listVATIDs.Add(row.ID);

            }

            // The converter gets the conversion file path only when the kind is VATConvert; for
            // any other kind it gets an empty path.
            vatConverter = new TzVATConverter(Settings.ImportVatConversionKind,
                Settings.ImportVatConversionKind == TzImportVatConversionKind.VATConvert ? settings.VatConvertPath : string.Empty,
                dtVATDefaults);

            // These IDs stay -1 unless the header record creates the chart header and the two
            // areas. FillTree and the final insert loop also treat a ModulType of -1 as no account
            // area.
            int coa = -1;
            int balanceAccAcrea = -1;
            int nominalAccAcrea = -1;

            // True only until the first record has been read. It is cleared whether or not that
            // record turns out to be the header, so only the first record can switch on chart
            // mode.
            bool HeaderFound = true;

            // Tree items by ID. Add would throw on a repeated key, but every key comes from NewID,
            // so keys are unique within a run.
            Dictionary<int, TzDataRow> dictCoaItem = new Dictionary<int, TzDataRow>();
            Dictionary<string, TzDataRow> dictAccArea = new Dictionary<string, TzDataRow>();
            Dictionary<string, List<TzDataRow>> dictSameCodeAccAaera = new Dictionary<string, List<TzDataRow>>();

            //Titel
            TzDataTable tableCOATreeView = new TzDataTable(TzTable.COATreeView);

            //Kontomodul
            TzDataTable tableAccount = new TzDataTable(TzTable.Account);

            TzDataTable tableCurrency = new TzDataTable(TzTable.Currency);
            // Currency rows by the value of field 9, so each distinct value yields one currency
            // row, reused by every account that names it.
            Dictionary<string, TzDataRow> dictCurrency = new Dictionary<string, TzDataRow>();

            TzDataTable tableVAT = new TzDataTable(TzTable.VAT);

            // VAT rows created from chart records, keyed by converted tax ID. These rows are kept
            // apart from hashVAT and are inserted with the other chart tables.
            Dictionary<string, TzDataRow> dictVAT = new Dictionary<string, TzDataRow>();

            TzDataTable tableCounter = new TzDataTable(TzTable.Counter);

            // Counter rows waiting for the next Total item. The Total's ID becomes their
            // CounterID, and only then are they moved into tableCounter.
            List<TzDataRow> counters = new List<TzDataRow>();

            StreamReader sr = null;
            try
            {
                bool isPeriodBalance = false;
                // The code page from the settings decides how the file's bytes are decoded.
                sr = new StreamReader(abacusCSVFilePath, System.Text.Encoding.GetEncoding(Settings.CodePage));

                // Peek returns -1 at the end of the stream, which ends the loop. A next character
                // with code 0 also ends it.
                while (sr.Peek() > 0)
                {
                    string record;
                    // record receives the raw trimmed line; it is used only in the debug messages.
                    List<string> values = ReadValues(sr, out record);

                    #region Kopfzeile bzw. Erste Zeile suchen

                    if (HeaderFound)
                    {
                        HeaderFound = false;
                        // The header must have exactly three fields. Its second field is compared
                        // after ToUpper, so "ifkplan" matches as well.
                        if ((values.Count == 3) && (values[1].ToUpper() == "IFKPLAN"))
                        {
                            isPeriodBalance = true;

                            #region Kontoplan

                            // The header rows are inserted at once, ahead of every item, because
                            // their IDs are referenced by the ModulType and COAID values of all
                            // later items.
                            TzDataRow drCoaHeader = new TzDataRow(TzTable.COATreeView_Frn);
                            drCoaHeader.ID = coa = NewID();
                            drCoaHeader[TzCOAFilter.Name].Value = "COA";
                            InsertRow(drCoaHeader);

                            //Unterstufen für Bilanz
                            TzDataRow drBalanceAccArea = new TzDataRow(TzTable.AccountArea);
                            drBalanceAccArea.ID = balanceAccAcrea = NewID();
                            drBalanceAccArea[TzAccountAreaFilter.Name].Value = "Bilanz";
                            drBalanceAccArea[TzAccountAreaFilter.IsBalance].Value = true;
                            InsertRow(drBalanceAccArea);

                            //Unterstufen für Aufwand/Ertrag
                            TzDataRow drNominalAccArea = new TzDataRow(TzTable.AccountArea);
                            drNominalAccArea.ID = nominalAccAcrea = NewID();
                            drNominalAccArea[TzAccountAreaFilter.Name].Value = "Erfolgsrechnung";
                            drNominalAccArea[TzAccountAreaFilter.IsBalance].Value = false;
                            InsertRow(drNominalAccArea);

                            #endregion

                            // The header record produces no item or booking itself.
                            continue;
                        }
                    }
                    #endregion

                    if (isPeriodBalance)
                    {
                        // In chart mode only records whose first field is exactly "1" are used;
                        // all other records are read and dropped.
                        if (!(values[0] != "1"))
                        {
                            // int.Parse throws on a non-numeric level field, which ends the
                            // import. Records at levels below 2 are ignored.
                            int LINE_KDIVISION = int.Parse(values[2]);
                            string LINE_SH = values[4];
                            if (LINE_KDIVISION >= 2)
                            {
                                #region Record data in ein Zeile bei AbacusCSV

                                TzTreeItemType coaType;
                                // Field 4 selects the item kind: "1" Group, "3" Aggregate, "4"
                                // Total. Any other value makes continue skip the whole record,
                                // because continue inside this switch moves to the next loop pass.
                                switch (LINE_SH)
                                {
                                    case "1":
                                        coaType = TzTreeItemType.Group;
                                        break;
                                    case "3":
                                        coaType = TzTreeItemType.Aggregate;
                                        break;
                                    case "4":
                                        coaType = TzTreeItemType.Total;
                                        break;
                                    default:
                                        continue;
                                }

                                string code = values[3];
                                string name = values[5];
                                // The level is kept in Tag, and FillTree, FixSubItems and
                                // CheckGroupCode cast Tag to int. Every tree item must therefore
                                // get it here.
                                int ebeneWert = int.Parse(values[6]);
                                // Field 7 is stored in COAType below. FixSubItems attaches an item
                                // to a group only when this value equals the group's Code, and the
                                // value is reset before the item is inserted.
                                string currencyName = values[7];

                                string sign = values[8];

                                // Trailing fields are optional. A record too short to reach one
                                // leaves that value null, and the related step below is skipped.
                                string var_pc_TAXID = values.Count > 9 ? values[9] : null;
                                string accDataAbacusGroup_TAXID = values.Count > 23 ? values[23] : null;
                                string salesTaxCode = values.Count > 26 ? values[26] : null;
                                string plus_ChkF = values.Count > 13 ? values[13] : null;

                                #region Create CoaModus (Kontoplan)

                                TzDataRow drCoaTreeViewItem = new TzDataRow(TzTable.COATreeView);
                                drCoaTreeViewItem.Tag = ebeneWert;
                                drCoaTreeViewItem.ID = NewID();
                                drCoaTreeViewItem[TzCOATreeViewFilter.COAID].Value = coa;
                                drCoaTreeViewItem[TzCOATreeViewFilter.Code].Value = code;
                                drCoaTreeViewItem[TzCOATreeViewFilter.Name].Value = name;
                                int accResultType;

                                // Takes the first character of the code when it is a digit,
                                // otherwise 0. Example: code "4200" gives 4 and code "A10" gives
                                // 0.
                                accResultType = code.Length > 0 && char.IsDigit(code[0]) ? int.Parse(code[0].ToString()) : 0;

                                bool isBalance = true;

                                // With the option empty or "KMU", first digits 1 and 4 to 9 count
                                // as balance; with any other option, 1 and 3 to 5 do. Code 6000 is
                                // therefore true under the first rule and false under the second.
                                if (String.IsNullOrEmpty(Settings.AbacusSignOption) || Settings.AbacusSignOption == "KMU")
                                {
                                    isBalance = (accResultType == 1 || (accResultType >= 4 && accResultType <= 9));
                                }
                                else
                                {
                                    isBalance = (accResultType == 1 || (accResultType >= 3 && accResultType <= 5));
                                }

                                // Bilanz oder Erfolgsrechnung: Obbenix hat dafür keine Spalte beim Element, es gilt der Kontobereich (ModulType)
                                drCoaTreeViewItem[TzCOATreeViewFrnFilter.COAType].Value = currencyName;

                                List<TzDataRow> listCounter = new List<TzDataRow>();
                                // A counter row is created for items whose field 13 is "+" and for
                                // every Total. AccountNr holds the tree item's ID.
                                if (plus_ChkF == "+" || coaType == TzTreeItemType.Total)
                                {
                                    TzDataRow drCounter = new TzDataRow(TzTable.Counter);
                                    drCounter[TzCounterDetailFilter.AccountNr].Value = drCoaTreeViewItem.ID;

                                    if (counters.Count == 0)// first counter item
                                    {
                                        // Gruppe erforderlich: Obbenix hat dafür keine Spalte
                                    }
                                    else
                                    {
                                        // A Total closes a run. Example: items A and B marked "+",
                                        // then Total T: the counter rows of A and B get CounterID
                                        // T and are moved to tableCounter. T's own counter row is
                                        // then queued, so the next Total picks it up.
                                        if (coaType == TzTreeItemType.Total) // found total item
                                        {
                                            foreach (var itemCounter in counters)
                                            {
                                                itemCounter[TzCounterDetailFilter.CounterID].Value = drCoaTreeViewItem.ID;
                                                tableCounter.Rows.Add(itemCounter);
                                            }
                                            counters.Clear();

                                            // Gruppe erforderlich: Obbenix hat dafür keine Spalte
                                        }
                                        else
                                        {
                                            // Gruppe erforderlich: Obbenix hat dafür keine Spalte
                                        }
                                    }

                                    counters.Add(drCounter);
                                }

                                // Stays Undef for rows whose sign is not A to E; such rows get no
                                // account.
                                TzAccountTypeEnum accType = TzAccountTypeEnum.Undef;

                                // Sign A or B makes an Item in the balance area, and C, D or E an
                                // Item in the nominal area. Any other sign keeps the kind from
                                // field 4 and sets no area here.
                                if (sign == "A")
                                {
                                    drCoaTreeViewItem[TzCOATreeViewFilter.COAItemType].Value = (int)TzTreeItemType.Item;
                                    drCoaTreeViewItem[TzCOATreeViewFilter.ModulType].Value = balanceAccAcrea;
                                    accType = TzAccountTypeEnum.Asset;

                                }
                                else if (sign == "B")
                                {
                                    drCoaTreeViewItem[TzCOATreeViewFilter.COAItemType].Value = (int)TzTreeItemType.Item;
                                    drCoaTreeViewItem[TzCOATreeViewFilter.ModulType].Value = balanceAccAcrea;
                                    accType = TzAccountTypeEnum.Liability;

                                }

                                else if (sign == "C")
                                {
                                    drCoaTreeViewItem[TzCOATreeViewFilter.COAItemType].Value = (int)TzTreeItemType.Item;
                                    drCoaTreeViewItem[TzCOATreeViewFilter.ModulType].Value = nominalAccAcrea;
                                    accType = TzAccountTypeEnum.Income;

                                }
                                else if (sign == "D" || sign == "E")
                                {
                                    drCoaTreeViewItem[TzCOATreeViewFilter.COAItemType].Value = (int)TzTreeItemType.Item;
                                    drCoaTreeViewItem[TzCOATreeViewFilter.ModulType].Value = nominalAccAcrea;
                                    accType = TzAccountTypeEnum.Expense;

                                }
                                else
                                {
                                    drCoaTreeViewItem[TzCOATreeViewFilter.COAItemType].Value = (int)coaType;
                                }

                                // Only Item rows get an account row. Groups, Aggregates and Totals
                                // exist only in the tree.
                                if (drCoaTreeViewItem[TzCOATreeViewFilter.COAItemType].IntValue == (int)TzTreeItemType.Item)
                                {
                                    TzDataRow DrAccount = new TzDataRow(TzTable.Account);
                                    DrAccount.ID = NewID();
                                    // AccountNr links the account to its tree item by ID. The
                                    // item's code goes into the CurrencySymbol column and its name
                                    // into Description.
                                    DrAccount[TzAccountFilter.AccountNr].Value = drCoaTreeViewItem.ID;
                                    DrAccount[TzAccountFilter.AccountType].Value = accType;
                                    DrAccount[TzAccountFrnFilter.CurrencySymbol].Value = drCoaTreeViewItem[TzCOATreeViewFilter.Code].Value;
                                    DrAccount[TzAccountFrnFilter.Description].Value = drCoaTreeViewItem[TzCOATreeViewFilter.Name].Value;

                                    // Empty or missing field 9 leaves the account without a
                                    // currency.
                                    if ((var_pc_TAXID != null) && (var_pc_TAXID.Length > 0))
                                    {
                                        TzDataRow drCurrency = null;
                                        if (dictCurrency.ContainsKey(var_pc_TAXID))
                                        {
                                            drCurrency = dictCurrency[var_pc_TAXID];
                                        }
                                        else
                                        {
                                            drCurrency = tableCurrency.NewRow();
                                            drCurrency.ID = NewID();
                                            drCurrency[TzCurrencyFilter.CurrencySymbol].Value = var_pc_TAXID;
                                            tableCurrency.Rows.Add(drCurrency);
                                            dictCurrency.Add(var_pc_TAXID, drCurrency);
                                        }

                                        DrAccount[TzAccountFilter.CurrencyID].Value = drCurrency.ID;
                                    }

                                    if ((accDataAbacusGroup_TAXID != null) && (accDataAbacusGroup_TAXID.Length > 0))
                                    {
                                        // Converted with the current date. When the converter
                                        // returns null, the raw field 23 value is used as the tax
                                        // ID.
                                        string taxID = vatConverter.GetVATConverted(accDataAbacusGroup_TAXID, settings.IsVATConvert, DateTime.Now);
                                        if (taxID == null)
                                            taxID = accDataAbacusGroup_TAXID;

                                        TzDataRow drVAT = null;
                                        if (dictVAT.ContainsKey(taxID))
                                        {
                                            drVAT = dictVAT[taxID];
                                        }
                                        else
                                        {
                                            drVAT = tableVAT.NewRow();
                                            drVAT.ID = NewID();
                                            drVAT[TzVATFilter.TaxID].Value = taxID;
                                            tableVAT.Rows.Add(drVAT);
                                            dictVAT.Add(taxID, drVAT);
                                        }

                                        // ExportGroupID points to a VAT row from dictVAT, so
                                        // accounts that share a converted tax ID share one row.
                                        DrAccount[TzAccountFilter.ExportGroupID].Value = drVAT.ID;
                                    }

                                    if ((salesTaxCode != null) && (salesTaxCode.Length > 0))
                                    {
                                        // keine automatische MWST: Obbenix hat dafür keine Spalte
                                    }

                                    // The account type is copied onto the tree item because
                                    // FixSubItems picks a leaf's area from it.
                                    drCoaTreeViewItem[TzCOATreeViewFrnFilter.AccountType].Value = accType;

                                    tableAccount.Rows.Add(DrAccount);
                                }

                                dictCoaItem.Add(drCoaTreeViewItem.ID, drCoaTreeViewItem);

                                // Items are kept in file order; FixSubItems and the level-1 loop
                                // in FillTree depend on this order.
                                tableCOATreeView.Rows.Add(drCoaTreeViewItem);

                                #endregion
                                #endregion
                            }
                        }
                    }
                    else
                    {
                        #region Record data in 2 Zeile bei AbacusCSV

                        // The order number is later compared with field 20 of each contra record.
                        string orderNr = values[0];
                        string machtingText = values[3];
                        string targetAccount = values[4];

                        // Debit when field 8 is "S" after ToUpper; anything else, including empty,
                        // means credit.
                        bool origDebitCredit = values[8].ToUpper() == "S"; // Soll

                        // Field 36 is also parsed as a decimal for new VAT rows, so a non-numeric
                        // value throws only when a new VAT row is created.
                        string docType = values[36];

                        if (docType == "100")
                            machtingText = values[41];

                        #region Transaction

                        TzDataRow drTransaction = new TzDataRow(TzTable.Transaction);
                        drTransaction.Guid = NewGuid();
                        // DateTime.Parse uses the current culture, so the date format in field 2
                        // must match it or the import stops.
                        drTransaction[TzTransactionFilter.ValueDate].Value = DateTime.Parse(values[2]);

                        string Transart = values[15].ToUpper();
                        TzTransactionType TransactionType = TzTransactionType.Unkown;
                        // Kind C is a collective booking: this record is the main posting and
                        // field 20 gives the count of contra records that follow it.
                        if (Transart == "C")
                        {
                            #region Transaction VAT

                            TransactionType = TzTransactionType.BatchEnteredVAT;

                            // This many following records are consumed by the loop below, whether
                            // or not each one is kept.
                            int countLines = int.Parse(values[20]);

                            TzDataRow posting = new TzDataRow(TzTable.Posting);
                            posting.Guid = Guid.NewGuid();
                            posting[TzPostingFilter.TransactionGuid].Value = drTransaction.Guid;
                            posting[TzPostingFilter.IsDebit].Value = origDebitCredit;
                            posting[TzPostingFilter.Description].Value = GetPostingText(values);

                            decimal amount = decimal.Parse(values[6]);
                            decimal amount_Frn = decimal.Parse(values[55]);
                            // Debit gives field 6 minus field 55, credit the reverse. Example: 100
                            // and 20 give 80 for a debit and -80 for a credit.
                            posting[TzPostingFilter.Amount].Value = origDebitCredit ? amount - amount_Frn : amount_Frn - amount;

                            posting[TzPostingFrnFilter.TargetAccount].Value = machtingText;

                            posting[TzPostingFrnFilter.Currency].Value = values[23];

                            // An empty rate field copies Amount to AmountFrn with rate 1.
                            // Otherwise a zero rate becomes 1, and rate and foreign amount (field
                            // 14, blank as 0) are set only when the currency is not CHF.
                            if (string.IsNullOrEmpty(values[12]))
                            {
                                posting[TzPostingFilter.AmountFrn].Value = posting[TzPostingFilter.Amount].Value;
                                posting[TzPostingFilter.ExchangeRate].Value = 1;
                            }
                            else
                            {
                                decimal exchangeRate = decimal.Parse(values[12]);

                                if (exchangeRate == 0)
                                    exchangeRate = 1;

                                decimal amountFrn = values[14].Trim().Length == 0 ? 0 : decimal.Parse(values[14]);

                                if (values[23].ToUpper() != "CHF")
                                {
                                    posting[TzPostingFilter.ExchangeRate].Value = exchangeRate;
                                    posting[TzPostingFilter.AmountFrn].Value = amountFrn;
                                }
                            }

                            // Surrounding quotes the field pattern left in place are stripped, so
                            // the tax ID matches the keys in hashVAT.
                            string exportGroupID = values[35].Trim();
                            if (exportGroupID.StartsWith("\"") && exportGroupID.EndsWith("\""))
                                exportGroupID = exportGroupID.Substring(1, exportGroupID.Length - 2).Trim();

                            #region VTA New

                            TzDataRow p_for_vta = null;
                            string taxCode = string.Empty;

                            string flag_skv = values[43];
                            // Field 43 decides VAT: "1" takes the tax code from field 41, "2" from
                            // field 42. "0" or any other value leaves p_for_vta null and the
                            // posting without VAT.
                            switch (flag_skv)
                            {
                                case "1":
                                    {
                                        string tar_sts = values[42].Trim();
                                        taxCode = values[41].Trim(); // Kontierung MWSt

                                        p_for_vta = posting;

                                        break;
                                    }


                                case "2":
                                    {
                                        string tar_sts = values[41].Trim();
                                        taxCode = values[42].Trim(); // Kontierung MWSt

                                        p_for_vta = posting;

                                        break;
                                    }

                                case "0":
                                    break;
                            }

                            if (p_for_vta != null)
                            {
                                // Converted with the booking's value date rather than the current
                                // date used for chart records.
                                string vat_tax_id = GetVATConverted(exportGroupID, drTransaction[TzTransactionFilter.ValueDate].DateValue);

                                TzDataRow drVAT = new TzDataRow(TzTable.VAT);

                                // A known tax ID reuses that VAT row, and its Code replaces the
                                // code read from the record.
                                if (hashVAT.ContainsKey(vat_tax_id) == true)
                                {
                                    drVAT = hashVAT[vat_tax_id];
                                    taxCode = drVAT[TzVATFrnFilter.Code].StringValue;
                                }
                                else
                                {
                                    // A new VAT row takes its type value from field 36, its rate
                                    // from field 40 and the code from the record. It is stored in
                                    // hashVAT so later bookings reuse it.
                                    drVAT.ID = NewID();
                                    drVAT[TzVATFilter.TaxID].Value = vat_tax_id;
                                    drVAT[TzVATFrnFilter.AbacusVAT].Value = decimal.Parse(docType);
                                    drVAT[TzVATFrnFilter.VATPercentage].Value = decimal.Parse(values[40]);
                                    drVAT[TzVATFrnFilter.Code].Value = taxCode;
                                    hashVAT.Add(vat_tax_id, drVAT);
                                }

                                // A new row is inserted immediately, before the posting that
                                // references it. A row already listed, seeded or created earlier,
                                // is not inserted again.
                                if (listVATIDs.Contains(drVAT.ID) == false)
                                {
                                    listVATIDs.Add(drVAT.ID);
                                    InsertRow(drVAT);
                                }

                                p_for_vta[TzPostingFilter.VATID].Value = drVAT.ID;
                                p_for_vta[TzPostingFrnFilter.VATTaxID].Value = vat_tax_id;

                                decimal VAT_2_val = drVAT[TzVATFrnFilter.AbacusVAT].DecimalValue;
                                decimal VAT_5_proz = drVAT[TzVATFrnFilter.VATPercentage].DecimalValue;
                                bool isVATInclusive = values[37].ToUpper() == "I";

                                decimal netRC = posting[TzPostingFilter.Amount].DecimalValue;

                                decimal rc_net = 0;
                                decimal rc_rc = 0;
                                decimal rc_vat_Frn = netRC;

                                decimal amountFrn2 = posting[TzPostingFilter.AmountFrn].DecimalValue;
                                decimal rc_net_Frn = 0;
                                decimal rc_rc_Frn = 0;
                                
                                // When the posting's target equals the tax code, the posting is
                                // the tax line itself: net and VAT both take the full amount and
                                // type and rate become 100. Example: amount 50 gives Amount 50 and
                                // VATAmount 50.
                                if (p_for_vta[TzPostingFrnFilter.TargetAccount].StringValue == taxCode)
                                {
                                    rc_net = rc_rc = rc_vat_Frn;
                                    rc_net_Frn = rc_rc_Frn = amountFrn2;
                                    VAT_2_val = 100;
                                    VAT_5_proz = 100;
                                }
                                else
                                {
                                    // Otherwise CalcVATAmount splits the amount into net and VAT
                                    // through the ref parameters, once for the domestic and once
                                    // for the foreign amount, with the same type, rate and
                                    // inclusive flag.
                                    TzFormat.CalcVATAmount(netRC, VAT_2_val, VAT_5_proz, isVATInclusive, isVATSwissRounded, ref rc_net, ref rc_rc);
                                    TzFormat.CalcVATAmount(amountFrn2, VAT_2_val, VAT_5_proz, isVATInclusive, isVATSwissRounded, ref rc_net_Frn, ref rc_rc_Frn);
                                }

                                p_for_vta[TzPostingFilter.VATPercentage].Value = VAT_5_proz;
                                p_for_vta[TzPostingFilter.IsVATInclusive].Value = isVATInclusive;
                                p_for_vta[TzPostingFilter.VATType].Value = VAT_2_val;

                                p_for_vta[TzPostingFrnFilter.VATCoa].Value = taxCode;

                                // Amount is overwritten with the net part, so after this step
                                // Amount no longer holds the gross value.
                                p_for_vta[TzPostingFilter.Amount].Value = rc_net;
                                p_for_vta[TzPostingFilter.VATAmount].Value = rc_rc;

                                p_for_vta[TzPostingFilter.AmountFrn].Value = rc_net_Frn;
                                p_for_vta[TzPostingFilter.VATAmountFrn].Value = rc_rc_Frn;                           
                            }

                            #endregion

                            List<TzDataRow> lstDrCounter = new List<TzDataRow>(countLines);

                            // Each pass consumes exactly one following record, so the reader ends
                            // up at the next booking even when contra records are skipped.
                            for (int i = 0; i < countLines; i++)
                            {
                                // The file ending before all announced contra records are read
                                // aborts the import; the finally block still closes the reader.
                                if (sr.Peek() <= 0)
                                    throw new Exception("Abacus CSV read error");

                                List<string> counterValues = ReadValues(sr, out record);

                                // The contra side is debit when field 8 is not "S", the reverse of
                                // the main record's rule.
                                origDebitCredit = counterValues[8].ToUpper() != "S";

                                string transart = counterValues[15].ToUpper();
                                // A contra record of any kind other than S is consumed but
                                // dropped; the message appears only in debug mode.
                                if (transart != "S")
                                {
                                    if (TzTypesSettings.isDebugMode)
                                        MessageBox.Show("Unknown transaction type: " + transart + Environment.NewLine + "Record: " + record);

                                    continue;
                                }

                                // A mismatched order number is only reported in debug mode; the
                                // record is still used.
                                if (counterValues[20] != orderNr)
                                {
                                    if (TzTypesSettings.isDebugMode)
                                        MessageBox.Show("record# of contra posting is wrong" + Environment.NewLine + "Record: " + record);
                                }

                                // These assignments reuse the main record's variables; the main
                                // posting already holds its own target, so the values are not read
                                // again for it.
                                targetAccount = counterValues[4];
                                machtingText = counterValues[3];

                                TzDataRow counterPosting = new TzDataRow(TzTable.Posting);
                                counterPosting.Guid = Guid.NewGuid();
                                counterPosting[TzPostingFilter.TransactionGuid].Value = drTransaction.Guid;
                                counterPosting[TzPostingFilter.IsDebit].Value = origDebitCredit;

                                counterPosting[TzPostingFilter.Description].Value = GetPostingText(counterValues);

                                // The contra amount is field 6 as it stands, without the field 55
                                // adjustment applied to the main posting.
                                counterPosting[TzPostingFilter.Amount].Value = decimal.Parse(counterValues[6]); // Betrag
                                counterPosting[TzPostingFrnFilter.TargetAccount].Value = targetAccount;

                                counterPosting[TzPostingFrnFilter.SourceAccount].Value = machtingText;

                                counterPosting[TzPostingFrnFilter.Currency].Value = counterValues[23];


                                if (string.IsNullOrEmpty(counterValues[12]))
                                {
                                    counterPosting[TzPostingFilter.AmountFrn].Value = counterPosting[TzPostingFilter.Amount].Value;
                                    counterPosting[TzPostingFilter.ExchangeRate].Value = 1;
                                }
                                else
                                {
                                    decimal exchangeRate = decimal.Parse(counterValues[12]);

                                    if (exchangeRate == 0)
                                        exchangeRate = 1;

                                    decimal amountFrn = counterValues[14].Trim().Length == 0 ? 0 : decimal.Parse(counterValues[14]);

                                    if (counterValues[23].ToUpper() != "CHF")
                                    {
                                        counterPosting[TzPostingFilter.ExchangeRate].Value = exchangeRate;
                                        counterPosting[TzPostingFilter.AmountFrn].Value = amountFrn;
                                    }
                                }

                                exportGroupID = counterValues[35].Trim();

                                if (exportGroupID.StartsWith("\"") && exportGroupID.EndsWith("\""))
                                    exportGroupID = exportGroupID.Substring(1, exportGroupID.Length - 2).Trim();


                                #region VTA New
                                 // Cleared for each contra record, so VAT from the main record or
                                 // an earlier contra record is not carried over.
                                 p_for_vta = null;
                                 taxCode = string.Empty;

                                flag_skv = counterValues[43];
                                switch (flag_skv)
                                {
                                    case "1":
                                        {
                                            string tar_sts = counterValues[42].Trim();
                                            taxCode = counterValues[41].Trim(); // Kontierung MWSt

                                            p_for_vta = counterPosting;

                                            break;
                                        }


                                    case "2":
                                        {
                                            string tar_sts = counterValues[41].Trim();
                                            taxCode = counterValues[42].Trim(); // Kontierung MWSt

                                            p_for_vta = counterPosting;

                                            break;
                                        }

                                    case "0":
                                        break;
                                }

                                if (p_for_vta != null)
                                {
                                    string vat_tax_id = GetVATConverted(exportGroupID, drTransaction[TzTransactionFilter.ValueDate].DateValue);

                                    TzDataRow drVAT = new TzDataRow(TzTable.VAT);

                                    if (hashVAT.ContainsKey(vat_tax_id) == true)
                                    {
                                        drVAT = hashVAT[vat_tax_id];
                                        taxCode = drVAT[TzVATFrnFilter.Code].StringValue;
                                    }
                                    else
                                    {
                                        drVAT.ID = NewID();
                                        drVAT[TzVATFilter.TaxID].Value = vat_tax_id;
                                        // A new VAT row from a contra record takes its type value
                                        // from the contra record's own field 36.
                                        drVAT[TzVATFrnFilter.AbacusVAT].Value = decimal.Parse(counterValues[36]);
                                        drVAT[TzVATFrnFilter.VATPercentage].Value = decimal.Parse(counterValues[40]);
                                        drVAT[TzVATFrnFilter.Code].Value = taxCode;
                                        hashVAT.Add(vat_tax_id, drVAT);
                                    }

                                    if (listVATIDs.Contains(drVAT.ID) == false)
                                    {
                                        listVATIDs.Add(drVAT.ID);
                                        InsertRow(drVAT);
                                    }

                                    p_for_vta[TzPostingFilter.VATID].Value = drVAT.ID;
                                    p_for_vta[TzPostingFrnFilter.VATTaxID].Value = vat_tax_id;

                                    decimal VAT_2_val = drVAT[TzVATFrnFilter.AbacusVAT].DecimalValue;
                                    decimal VAT_5_proz = drVAT[TzVATFrnFilter.VATPercentage].DecimalValue;
                                    bool isVATInclusive = counterValues[37].ToUpper() == "I";

                                    decimal netRC = counterPosting[TzPostingFilter.Amount].DecimalValue;

                                    decimal rc_net = 0;
                                    decimal rc_rc = 0;
                                    decimal rc_vat_Frn = netRC;

                                    decimal amountFrn2 = counterPosting[TzPostingFilter.AmountFrn].DecimalValue;
                                    decimal rc_net_Frn = 0;
                                    decimal rc_rc_Frn = 0;
                                    
                                    // Same tax-line rule as for the main posting, applied to this
                                    // contra posting's target and amounts.
                                    if (p_for_vta[TzPostingFrnFilter.TargetAccount].StringValue == taxCode)
                                    {
                                        rc_net = rc_rc = rc_vat_Frn;
                                        rc_net_Frn = rc_rc_Frn = amountFrn2;
                                        VAT_2_val = 100;
                                        VAT_5_proz = 100;
                                    }
                                    else
                                    {
                                        TzFormat.CalcVATAmount(netRC, VAT_2_val, VAT_5_proz, isVATInclusive, isVATSwissRounded, ref rc_net, ref rc_rc);
                                        TzFormat.CalcVATAmount(amountFrn2, VAT_2_val, VAT_5_proz, isVATInclusive, isVATSwissRounded, 
                                            ref rc_net_Frn, ref rc_rc_Frn);
                                    }

                                    

                                    p_for_vta[TzPostingFilter.VATPercentage].Value = VAT_5_proz;
                                    p_for_vta[TzPostingFilter.VATType].Value = VAT_2_val;

                                    p_for_vta[TzPostingFrnFilter.VATCoa].Value = taxCode;

                                    p_for_vta[TzPostingFilter.Amount].Value = rc_net;
                                    p_for_vta[TzPostingFilter.VATAmount].Value = rc_rc;

                                    p_for_vta[TzPostingFilter.AmountFrn].Value = rc_net_Frn;
                                    p_for_vta[TzPostingFilter.VATAmountFrn].Value = rc_rc_Frn;

                                    p_for_vta[TzPostingFilter.IsVATInclusive].Value = isVATInclusive;
                                }
                                #endregion
                                lstDrCounter.Add(counterPosting);
                            }

                            // With no contra posting kept, continue drops the whole booking:
                            // neither the main posting nor the transaction row is inserted. VAT
                            // rows inserted above remain.
                            if (lstDrCounter.Count == 0)
                            {
                                continue;
                            }

                            // The main posting is inserted before its contra postings, and the
                            // transaction row is inserted after all of them.
                            InsertRow(posting);

                            foreach (TzDataRow drCounter in lstDrCounter) 
                            {
                                InsertRow(drCounter);
                            }
                            #endregion
                        }
                        else
                        {
                            // Any other kind makes a two-sided booking: posting1 on the
                            // matching-text account keeps the record's debit flag, and posting2 on
                            // the target account gets the opposite flag.
                            TransactionType = TzTransactionType.BatchEntered;

                            TzDataRow posting1 = new TzDataRow(TzTable.Posting);
                            posting1.Guid = Guid.NewGuid();
                            posting1[TzPostingFilter.TransactionGuid].Value = drTransaction.Guid;
                            posting1[TzPostingFilter.IsDebit].Value = origDebitCredit;
                            posting1[TzPostingFrnFilter.TargetAccount].Value = machtingText;
                            posting1[TzPostingFilter.Description].Value = GetPostingText(values);
                            posting1[TzPostingFilter.Amount].Value = decimal.Parse(values[6]); // Betrag
                            posting1[TzPostingFrnFilter.Currency].Value = values[23];

                            TzDataRow posting2 = new TzDataRow(TzTable.Posting);
                            posting2.Guid = Guid.NewGuid();
                            posting2[TzPostingFilter.TransactionGuid].Value = drTransaction.Guid;
                            posting2[TzPostingFilter.IsDebit].Value = !origDebitCredit;
                            posting2[TzPostingFrnFilter.TargetAccount].Value = targetAccount;
                            posting2[TzPostingFilter.Description].Value = posting1[TzPostingFilter.Description].Value; // Buchungstext
                            // Both sides carry the same amount and text; only the currency
                            // differs, field 23 for posting1 and field 24 for posting2.
                            posting2[TzPostingFilter.Amount].Value = posting1[TzPostingFilter.Amount].Value; // Betrag
                            posting2[TzPostingFrnFilter.Currency].Value = values[24]; // Währung

                            // Both sides share one rate and one foreign amount, but each side
                            // takes them only when its own currency is not CHF.
                            if (string.IsNullOrEmpty(values[12]))
                            {
                                posting1[TzPostingFilter.AmountFrn].Value = posting1[TzPostingFilter.Amount].Value;
                                posting2[TzPostingFilter.AmountFrn].Value = posting2[TzPostingFilter.Amount].Value;
                                posting1[TzPostingFilter.ExchangeRate].Value = 1;
                                posting2[TzPostingFilter.ExchangeRate].Value = 1;
                            }
                            else
                            {
                                decimal exchangeRate = decimal.Parse(values[12]);

                                if (exchangeRate == 0)
                                    exchangeRate = 1;

                                decimal amountFrn = values[14].Trim().Length == 0 ? 0 : decimal.Parse(values[14]);

                                if (values[23].ToUpper() != "CHF")
                                {
                                    posting1[TzPostingFilter.ExchangeRate].Value = exchangeRate;
                                    posting1[TzPostingFilter.AmountFrn].Value = amountFrn;
                                }

                                if (values[24].ToUpper() != "CHF")
                                {
                                    posting2[TzPostingFilter.ExchangeRate].Value = exchangeRate;
                                    posting2[TzPostingFilter.AmountFrn].Value = amountFrn;
                                }
                            }

                            string exportGroupID = values[35].Trim();

                            if (exportGroupID.StartsWith("\"") && exportGroupID.EndsWith("\""))
                                exportGroupID = exportGroupID.Substring(1, exportGroupID.Length - 2).Trim();

                            #region VTA New
                            TzDataRow p_for_vta = null;
                            string taxCode = string.Empty;

                            string flag_skv = values[43];
                            switch (flag_skv)
                            {
                                case "1":
                                    {
                                        string tar_sts = values[42].Trim();
                                        taxCode = values[41].Trim(); // Kontierung MWSt

                                        // Flag "1": VAT goes on posting1 unless field 42 equals
                                        // the target account, in which case it goes on posting2.
                                        if (tar_sts != targetAccount)
                                            p_for_vta = posting1;
                                        else
                                            p_for_vta = posting2;
                                        break;
                                    }


                                case "2":
                                    {
                                        string tar_sts = values[41].Trim();
                                        taxCode = values[42].Trim(); // Kontierung MWSt

                                        // Flag "2": VAT goes on posting1 when field 41 equals the
                                        // matching text, otherwise on posting2.
                                        if (tar_sts == machtingText)
                                            p_for_vta = posting1;
                                        else
                                            p_for_vta = posting2;

                                        break;
                                    }

                                case "0":
                                    break;
                            }

                            if (p_for_vta != null)
                            {
                                string vat_tax_id = GetVATConverted(exportGroupID, drTransaction[TzTransactionFilter.ValueDate].DateValue);

                                TzDataRow drVAT = new TzDataRow(TzTable.VAT);

                                if (hashVAT.ContainsKey(vat_tax_id) == true)
                                {
                                    drVAT = hashVAT[vat_tax_id];
                                    taxCode = drVAT[TzVATFrnFilter.Code].StringValue;
                                }
                                else
                                {

                                    drVAT.ID = NewID();
                                    drVAT[TzVATFilter.TaxID].Value = vat_tax_id;
                                    // The type value comes from field 36 read above; this field is
                                    // also what switches the matching text to field 41 when it is
                                    // "100".
                                    drVAT[TzVATFrnFilter.AbacusVAT].Value = decimal.Parse(docType); //System (Brutto/Netto)
                                    drVAT[TzVATFrnFilter.VATPercentage].Value = decimal.Parse(values[40]); //Satz %
                                    drVAT[TzVATFrnFilter.Code].Value = taxCode; //Code
                                    hashVAT.Add(vat_tax_id, drVAT);
                                }

                                if (listVATIDs.Contains(drVAT.ID) == false)
                                {
                                    listVATIDs.Add(drVAT.ID);
                                    InsertRow(drVAT);
                                }

                                p_for_vta[TzPostingFilter.VATID].Value = drVAT.ID;
                                p_for_vta[TzPostingFrnFilter.VATTaxID].Value = vat_tax_id;

                                decimal VAT_2_val = drVAT[TzVATFrnFilter.AbacusVAT].DecimalValue;
                                decimal VAT_5_proz = drVAT[TzVATFrnFilter.VATPercentage].DecimalValue;
                                bool isVATInclusive = values[37].ToUpper() == "I";

                                // Both postings carry the same Amount, so posting1's amount is the
                                // base whichever side gets the VAT; the foreign base is posting1's
                                // AmountFrn.
                                decimal netRC = posting1[TzPostingFilter.Amount].DecimalValue;

                                decimal rc_net = 0;
                                decimal rc_rc = 0;
                                decimal rc_vat_Frn = netRC;

                                decimal rc_net_Frn = 0;
                                decimal rc_rc_Frn = 0;
                                decimal amountFrn = posting1[TzPostingFilter.AmountFrn].DecimalValue;
                                
                                // The chosen posting's target is compared with the tax code to
                                // detect a tax line, as in the collective case.
                                if (p_for_vta[TzPostingFrnFilter.TargetAccount].StringValue == taxCode)
                                {
                                    rc_net = rc_rc = rc_vat_Frn;
                                    rc_net_Frn = rc_rc_Frn = amountFrn;
                                    VAT_2_val = 100;
                                    VAT_5_proz = 100;
                                }
                                else
                                {
                                    TzFormat.CalcVATAmount(netRC, VAT_2_val, VAT_5_proz, isVATInclusive, isVATSwissRounded, ref rc_net, ref rc_rc);
                                    TzFormat.CalcVATAmount (amountFrn, VAT_2_val, VAT_5_proz, isVATInclusive, isVATSwissRounded,
                                        ref rc_net_Frn, ref rc_rc_Frn);
                                }

                                p_for_vta[TzPostingFilter.VATPercentage].Value = VAT_5_proz;
                                p_for_vta[TzPostingFilter.VATType].Value = VAT_2_val;

                                p_for_vta[TzPostingFrnFilter.VATCoa].Value = taxCode;

                                p_for_vta[TzPostingFilter.Amount].Value = rc_net;
                                p_for_vta[TzPostingFilter.VATAmount].Value = rc_rc;

                                p_for_vta[TzPostingFilter.AmountFrn].Value = rc_net_Frn;
                                p_for_vta[TzPostingFilter.VATAmountFrn].Value = rc_rc_Frn;

                                p_for_vta[TzPostingFilter.IsVATInclusive].Value = isVATInclusive;
                            }

                            #endregion
                            // Both postings are inserted before the transaction row they
                            // reference.
                            InsertRow(posting1);
                            InsertRow(posting2);
                        }

                        // Set only now because the type depends on the branch taken above.
                        drTransaction[TzTransactionFilter.Type].Value = (int)TransactionType;
                        InsertRow(drTransaction);

                        #endregion
                        #endregion
                    }//end if-else - isPeriodBalance

                }

                // Chart-mode finishing steps, run after the whole file has been read so that every
                // item exists before links are resolved.
                if (isPeriodBalance)
                {
                    TzDataTable dtAccount_Balance = new TzDataTable(TzTable.Account);

                    foreach (TzDataRow drAccount in tableAccount.Rows)
                    {
                        // Only accounts whose type value is 2 are offered to SelectAccount.
                        if (drAccount[TzAccountFilter.AccountType].IntValue == 2)
                            dtAccount_Balance.Rows.Add(drAccount);
                    }
                    // SelectAccount receives the filtered accounts and the string "2991". When it
                    // returns a row, the tree item linked through AccountNr becomes an Aggregate
                    // and the account is removed, so no account row is inserted for it.
                    TzDataRow drEK_BalanceAccount = TzFormResultAccount.SelectAccount(dtAccount_Balance, "2991");

                    if (drEK_BalanceAccount != null)
                    {
                        for (int i = 0; i < tableCOATreeView.Rows.Count; i++)
                        {
                            if (tableCOATreeView.Rows[i].ID == drEK_BalanceAccount[TzAccountFilter.AccountNr].IntValue)
                            {
                                tableCOATreeView.Rows[i][TzCOATreeViewFilter.COAItemType].Value = TzTreeItemType.Aggregate;
                                tableAccount.Rows.Remove(drEK_BalanceAccount);
                                break;
                            }
                        }
                    }

                    // Must run before the insert loop, because it sets the ModulType and ParentID
                    // values the loop depends on and removes groups marked skip.
                    FillTree(tableCOATreeView, balanceAccAcrea, nominalAccAcrea);
                }

                // Only items with an account area are inserted. COAType is reset first because it
                // held only the parent code used for tree building.
                foreach (TzDataRow drCoaItem in tableCOATreeView.Rows)
                {
                    if (drCoaItem[TzCOATreeViewFilter.ModulType].IntValue != -1)
                    {
                        drCoaItem[TzCOATreeViewFrnFilter.COAType].Reset();
                        InsertRow(drCoaItem);
                    }
                }

                // Accounts follow the tree items whose IDs their AccountNr holds; currencies, VAT
                // rows and counters follow in that order.
                foreach (TzDataRow drAccount in tableAccount.Rows)
                {
                    InsertRow(drAccount);
                }

                foreach (TzDataRow drCurrency in tableCurrency.Rows)
                {
                    InsertRow(drCurrency);
                }

                foreach (TzDataRow drVAT in tableVAT.Rows)
                {
                    InsertRow(drVAT);
                }

                foreach (TzDataRow drCounter in tableCounter.Rows)
                {
                    InsertRow(drCounter);
                }

            }
            finally
            {
                // Runs on success and on any parse error, so the file is closed and the base
                // thread method is called in both cases.
                if (sr != null)
                {
                    sr.Close();
                    sr = null;
                }
                base.ThreadMethod();
            }
        }

        /// <summary>
        /// Each match is one field: a quoted value without inner quotes, an unquoted run up to a
        /// comma, or a lone comma for an empty field. Example: 1,"A,B",,x gives "1", "A,B", "" and
        /// "x".
        /// </summary>
        Regex m_regex = new Regex("\"(?<value>[^\"]+?)\",?|(?<value>[^,]+),?|,", RegexOptions.Compiled);
        /// <summary>
        /// Splits one line into field values by index; callers read positional fields, so the value
        /// count and order matter.
        /// </summary>
        private List<string> ReadValues(TextReader reader, out string record)
        {
            // Callers check Peek before calling, because Trim on a null line would throw.
            record = reader.ReadLine().Trim();
            MatchCollection mc = m_regex.Matches(record);

            List<string> values = new List<string>();
            foreach (Match m in mc)
            {
                if (m.Success)
                    values.Add(m.Groups["value"].Value);
                else
                    values.Add(string.Empty);
            }

            for (int i = 0; i < values.Count; i++)
            {
                // An empty quoted field fails the first alternative and is captured with its two
                // quotes by the second; this turns it into an empty string.
                if (values[i] == "\"\"")
                    values[i] = string.Empty;
            }

            return values;
        }

        /// <summary>
        /// Builds the posting text from fields 5 and 7: each is trimmed, surrounding quotes are
        /// stripped, and the two are joined without a separator. Example: "Rent" and " May" give
        /// "RentMay".
        /// </summary>
        private string GetPostingText(List<string> values)
        {
            string text1 = values[5].Trim();
            if ((!string.IsNullOrEmpty(text1)) && text1.StartsWith("\"") && text1.EndsWith("\"")) text1 = text1.Substring(1, text1.Length - 2).Trim();

            string text2 = values[7].Trim();
            if ((!string.IsNullOrEmpty(text2)) && text2.StartsWith("\"") && text2.EndsWith("\"")) text2 = text2.Substring(1, text2.Length - 2).Trim();

            return text1 + text2;
        }


        #region Kontenplan Parser

        /// <summary>
        /// Links level-1 groups and their descendants through FixSubItems, removes groups left
        /// marked skip, then fills still-missing areas from CheckGroupCode's map. Level-1 items
        /// that are not groups keep their area from the sign.
        /// </summary>
        private void FillTree(TzDataTable dt_COATreeView, int balanceAccAcreaID, int nominalAccArreaID)
        {
            Dictionary<string, Dictionary<int, int>> dictAccAreaByCodeLevel = new Dictionary<string, Dictionary<int, int>>();

            foreach (TzDataRow drItem in dt_COATreeView.Rows)
            {
                // Every row must carry an int Tag; ThreadMethod sets one on each tree item it
                // creates.
                if ((int)drItem.Tag == 1)
                {// Level = 1
                    drItem[TzCOATreeViewFilter.ParentID].Value = 0;
                    // ein Konto oder Ergebnis der obersten Ebene behält seinen Kontobereich und bleibt im Baum; nur eine
                    // Gruppe richtet sich nach ihren Elementen (ohne solche fällt sie weg)
                    if (drItem[TzCOATreeViewFilter.COAItemType].IntValue != (int)TzTreeItemType.Group)
                        continue;
                    // A level-1 group starts with no area (-1) and takes one from its children in
                    // FixSubItems.
                    drItem[TzCOATreeViewFilter.ModulType].Value = -1;
                    FixSubItems(drItem, dt_COATreeView, dictAccAreaByCodeLevel, balanceAccAcreaID, nominalAccArreaID);
                } // end if
            } // end foreach


            // i-- compensates for the shift after RemoveAt. Example: with rows 0 to 3 and row 1
            // removed, the next check looks at the former row 2, now at index 1.
            for (int i = 0; i < dt_COATreeView.Rows.Count; i++)
            {
                if (dt_COATreeView.Rows[i][TzCOATreeViewFrnFilter.skip].BooleanValue)
                    dt_COATreeView.Rows.RemoveAt(i--);
            }

            // A second CheckGroupCode pass gives items still at -1 the area first recorded for the
            // same parent code and level.
            foreach (TzDataRow drItem in dt_COATreeView.Rows)
            {
                CheckGroupCode(drItem, dictAccAreaByCodeLevel);
            }

            // These values follow the level-1 order but are not stored anywhere, per the comments
            // below.
            int previousBalanceAccount = 0;
            int previousNominalAccount = 0;
            foreach (TzDataRow item in dt_COATreeView.Rows)
            {
                if ((int)item.Tag == 1)
                {
                    if (item[TzCOATreeViewFilter.ModulType].IntValue == balanceAccAcreaID)
                    {
                        // vorheriges Element der Ebene: Obbenix hat dafür keine Spalte, die Reihenfolge ergibt sich aus den IDs
                        previousBalanceAccount = item.ID;
                    }
                    else
                    {
                        // vorheriges Element der Ebene: Obbenix hat dafür keine Spalte, die Reihenfolge ergibt sich aus den IDs
                        previousNominalAccount = item.ID;
                    }
                }
            }
        }

        /// <summary>
        /// Recursively attaches direct children to a group, gives them an area, and clears the
        /// group's skip flag once any child is kept. Each call scans the whole table, so the cost
        /// grows with table size times group count.
        /// </summary>
        private void FixSubItems(TzDataRow drParentGroup, TzDataTable dtCoaTreeView, Dictionary<string, Dictionary<int, int>> dictAccAreaByCodeLevel, int balanceAccAcreaID, int nominalAccArreaID)
        {// Level >=1
            int prevChildID = 0;

            // The group counts as empty until a kept child is seen; a group left marked skip is
            // removed in FillTree.
            drParentGroup[TzCOATreeViewFrnFilter.skip].Value = true;

            foreach (TzDataRow child in dtCoaTreeView)
            {
                if (drParentGroup.ID == child.ID)
                    continue; // 自身なので処理をスキップする

                if ((int)child.Tag == 1)
                    continue; // ツリーの１レベル目(最終レベル）は処理をスキップする

                // Only items exactly one level deeper than the group qualify as its children.
                if ((int)child.Tag - (int)drParentGroup.Tag != 1)
                    continue; // 親のレベル＋１の処理をしていない。(レベル差分が１じゃない)

                // Parent matching uses the parent-code value ThreadMethod stored in COAType,
                // compared trimmed with the group's Code.
                if (child[TzCOATreeViewFrnFilter.COAType].StringTrimValue != drParentGroup[TzCOATreeViewFilter.Code].StringTrimValue)
                    continue; // 親の番号から始まるコードではないため処理をスキップする

                child[TzCOATreeViewFilter.ParentID].Value = drParentGroup.ID;

                // A leaf first gets the parent's area, then has it replaced by its account type:
                // Asset or Liability gives the balance area, anything else the nominal area.
                child[TzCOATreeViewFilter.ModulType].Value = drParentGroup[TzCOATreeViewFilter.ModulType].IntValue;

                int coaItemType = child[TzCOATreeViewFilter.COAItemType].IntValue;
                if (coaItemType == (int)TzTreeItemType.Item)
                {// ツリー先端
                    if (child[TzCOATreeViewFrnFilter.AccountType].IntValue == (int)TzAccountTypeEnum.Asset ||
                        child[TzCOATreeViewFrnFilter.AccountType].IntValue == (int)TzAccountTypeEnum.Liability)
                        child[TzCOATreeViewFilter.ModulType].Value = balanceAccAcreaID;
                    else
                        child[TzCOATreeViewFilter.ModulType].Value = nominalAccArreaID;

                    child[TzCOATreeViewFrnFilter.skip].Value = false;


                }
                else if (coaItemType == (int)TzTreeItemType.Group)
                {// Gruppe
                    // A child group is resolved first, so its area and skip flag are known when
                    // the steps below read them.
                    FixSubItems(child, dtCoaTreeView, dictAccAreaByCodeLevel, balanceAccAcreaID, nominalAccArreaID); // 子要素の修正を行う。
                }
                else
                {
                    child[TzCOATreeViewFrnFilter.skip].Value = false;
                }

                // A parent without an area takes the first child's area; later children are forced
                // to the parent's area. Example: first child Asset gives the parent the balance
                // area, and a later Expense child is moved there too.
                if (drParentGroup[TzCOATreeViewFilter.ModulType].IntValue == -1)
                    drParentGroup[TzCOATreeViewFilter.ModulType].Value = child[TzCOATreeViewFilter.ModulType].Value;
                else
                    child[TzCOATreeViewFilter.ModulType].Value = drParentGroup[TzCOATreeViewFilter.ModulType].Value;

                CheckGroupCode(drParentGroup, dictAccAreaByCodeLevel);
                CheckGroupCode(child, dictAccAreaByCodeLevel);

                // vorheriges Element der Ebene: Obbenix hat dafür keine Spalte, die Reihenfolge ergibt sich aus den IDs

                if (child[TzCOATreeViewFrnFilter.skip].BooleanValue == false)

                    prevChildID = child.ID;

                // Once a kept child has cleared the parent's flag it stays cleared; while it is
                // set, it follows the latest child.
                if (drParentGroup[TzCOATreeViewFrnFilter.skip].BooleanValue == true)
                    drParentGroup[TzCOATreeViewFrnFilter.skip].Value = child[TzCOATreeViewFrnFilter.skip].Value;

            }
        }
        /// <summary>
        /// Records the first area seen for each pair of parent code and level, and gives an item
        /// without an area the area recorded for its pair. Later areas for a recorded pair are
        /// ignored.
        /// </summary>
        private void CheckGroupCode(TzDataRow drCOAItem, Dictionary<string, Dictionary<int, int>> dictAccAreaByCodeLevel)
        {
            string code = drCOAItem[TzCOATreeViewFrnFilter.COAType].StringTrimValue;
            int tag = (int)drCOAItem.Tag;

            if (drCOAItem[TzCOATreeViewFilter.ModulType].IntValue != -1)
            {// tag = Level
                Dictionary<int, int> dictLevel = new Dictionary<int, int>();
                if (dictAccAreaByCodeLevel.ContainsKey(code))
                {
                    dictLevel = dictAccAreaByCodeLevel[code];
                }
                else
                {
                    dictAccAreaByCodeLevel.Add(code, dictLevel);
                }

                if (!dictLevel.ContainsKey(tag))
                {
                    dictLevel.Add(tag, drCOAItem[TzCOATreeViewFilter.ModulType].IntValue);
                }
            }
            else if (dictAccAreaByCodeLevel.ContainsKey(code) && dictAccAreaByCodeLevel[code].ContainsKey(tag))
            {
                // ひとつもModuleTypeが確定出来ない
                drCOAItem[TzCOATreeViewFilter.ModulType].Value = dictAccAreaByCodeLevel[code][tag];
            }
        }


        #endregion

        #region Utility Stuff
        /// <summary>
        /// Post-increment returns the current value and advances it. One counter serves every
        /// table, so IDs are unique across all rows created in a run.
        /// </summary>
        public int NewID()
        {
            return id++;
        }

        /// <summary>
        /// Returns a new random GUID; unlike NewID it does not depend on the id counter.
        /// </summary>
        public Guid NewGuid()
        {
            return Guid.NewGuid();
        }
        #endregion

        /// <summary>
        /// Converts a tax ID with the IsVATConvert setting and the given date, falling back to the
        /// unconverted ID when the converter returns null. Needs vatConverter, which ThreadMethod
        /// creates before the first booking is read.
        /// </summary>
        public string GetVATConverted(string TaxID, DateTime docDate)
        {
            string afterID = vatConverter.GetVATConverted(TaxID, Settings.IsVATConvert, docDate);

            // ist keine konvertierung vorhanden dann nicht konvertieren.
            if (afterID == null)
                afterID = TaxID;

            return afterID;
        }




    }



}
