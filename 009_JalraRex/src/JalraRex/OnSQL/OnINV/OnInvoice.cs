/*
 * Builds the posting rows for an invoice and finds or creates a matching payment-term record, all
 * as static helpers on the partial OnInvoice transaction. GenerateInvoicePostings reads the VAT
 * rates of the invoice date's VAT period, the client's accounts and an optional cost center. It
 * then emits one main posting for the invoice total, followed by contra postings per VAT rate or a
 * single contra posting, each of which may be followed by a cost-center copy. GetPayterm compares
 * the requested discount conditions against the client's existing pay terms and otherwise calls
 * CreatePayterm, which imports a new header row before its detail rows. Every step returns the
 * first non-None TzCommandError unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

using IxtaVik;

namespace JalraRex
{
    partial class OnInvoice : SQLTransaction
    {
        /// <summary>
        /// Fills Postings in index order: first the main posting on accountID, then either one
        /// contra posting per entry of rates on contraAccountID, or, when rates is empty and
        /// createContraPosting is set, a single contra posting. With no rates and no flag, only the
        /// main posting is produced. Only the first row of dtInvoice is read, and its totalAmount,
        /// totalAmountFC and exchangeRate columns must hold decimals for the casts to succeed. On
        /// an early error, Postings holds whatever rows were added so far.
        /// </summary>
        private static TzCommandError GenerateInvoicePostings(TzNetClient TZ_CI, DateTime invoiceDate, int partyFID,
      (decimal value, decimal? amount)[] rates, DataTable dtInvoice,
                                                              int accountID, int contraAccountID, string costCenterCode,
                                                              (string main, string rate) defaultTexts, bool createContraPosting,
                                                              TzPersonRole personRole, out TzDataTable Postings)
        {
            // Created before any query so the out parameter is assigned on every return path,
            // including the early error returns.
            Postings = new TzDataTable(TzTable.Postings);
            // The VAT period determined by the invoice date limits which VAT rates are loaded
            // below.
            TzCommandError err = OnAT.GetVatPeriodByDate(TZ_CI, invoiceDate, out var vatPeriod);
            if (err != TzCommandError.None) return err;
            TzDataRow drClient = TZ_CI.ClientRow;
            // These two client settings decide whether tax stays a separate amount on contra
            // postings or is folded back into the amount, and whether VAT code data remains on the
            // row at all.
            bool isVATRateCalculateByLine = drClient[TzClientFilter.VATRateCalcByLine].BooleanValue;
            bool isVATSeparationByLine = drClient[TzClientFilter.VATSeparationByLine].BooleanValue;
            // -1 means no cost center yet. The variable is shared by the local function and all
            // contra postings, so once it is resolved it is reused for every later posting instead
            // of being looked up again.
            int ccId = -1;

            // VATRATES
            TzDBManager tzDBManager = new TzDBManager(TZ_CI);
            // One manager instance serves several tables; each query sets Table, SelFlt and FrnFlt
            // anew before selecting.
            tzDBManager.Table = TzTable.VATRates;
            tzDBManager.SelFlt = tzDBManager.SelFlt.Empty | TzVATFilter.Code | TzVATFilter.Rate | TzVATFilter.Quote;
            tzDBManager.FrnFlt = tzDBManager.FrnFlt.Empty | TzVATFrnFilter.AccountFID | TzVATFrnFilter.FromDate | TzVATFrnFilter.ToDate;
            tzDBManager.Criteria.Add(TzVATFrnFilter.VATPeriodFID, TzSQLOperator.Equal, vatPeriod);
            err = tzDBManager.dbSelect(out DataTable dtVATRates);
            if (err != TzCommandError.None) return err;
            // ACCOUNTS
            tzDBManager.Table = TzTable.Accounts;
            tzDBManager.SelFlt = tzDBManager.SelFlt.Empty | TzAccountFilter.Class | TzAccountFilter.AccountNbr | TzAccountFilter.VATAccountFID | TzAccountFilter.CCCompanyFID;
            tzDBManager.FrnFlt = tzDBManager.FrnFlt.Empty | TzAccountFrnFilter.ClientFID | TzAccountFrnFilter.Role | TzAccountFrnFilter.VATRelevant;
            tzDBManager.Criteria.Add(TzAccountFrnFilter.AccountFID, TzSQLOperator.Equal, TZ_CI.ClientID);
            err = tzDBManager.dbSelect(out TzDataTable dtAccounts);
            if (err != TzCommandError.None) return err;

            // The cost center is matched by its description against costCenterCode within the
            // client. With several matches the first row wins; with none, ccId stays -1.
            if (!string.IsNullOrEmpty(costCenterCode))
            {
                tzDBManager.Table = TzTable.CostCenters;
                tzDBManager.SelFlt = tzDBManager.SelFlt.Empty | TzCostCenterFilter.Code;
                tzDBManager.Criteria.Add(TzCostCenterFilter.Description, TzSQLOperator.Equal, costCenterCode);
                tzDBManager.Criteria.Add(TzCostCenterFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
                err = tzDBManager.dbSelect(out TzDataTable dtCC);
                if (err != TzCommandError.None) return err;
                if (dtCC.Rows.Count > 0)
                {
                    ccId = dtCC.Rows[0].ID;
                }
            }
            // Running index shared by every row, including cost-center copies, so indexes are
            // consecutive, starting at 1 for the main posting.
            int postingIndex = 0;

            // Lokal funktion, um weitere Cost Center Postings zu erzeugen
            TzPostingDataRow CreateCCPosting(TzPostingDataRow pos)
            {
                // Local function that copies a contra posting onto the cost center. Amounts, rate,
                // role, text, lock flag and account are copied, while the current ccId and
                // costCenterCode are set and the type is fixed at 8. It takes the next index, so
                // the copy directly follows the posting it was made from.
                TzPostingDataRow drCC = new TzPostingDataRow();
                drCC[TzPostingFilter.AmountHC].Value = pos[TzPostingFilter.AmountHC].Value;
                drCC[TzPostingFilter.AmountFC].Value = pos[TzPostingFilter.AmountFC].Value;
                drCC[TzPostingFilter.ExchangeRate].Value = pos[TzPostingFilter.ExchangeRate].Value;
                drCC[TzPostingFilter.Role].Value = pos[TzPostingFilter.Role].Value;
                drCC[TzPostingFilter.Text].Value = pos[TzPostingFilter.Text].Value;
                drCC[TzPostingFilter.Locked].Value = pos[TzPostingFilter.Locked].Value;
                drCC[TzPostingFilter.TAccountFID].Value = pos[TzPostingFilter.TAccountFID].Value;
                drCC[TzPostingFilter.TCostCenterFID].Value = ccId;
                drCC[TzPostingFilter.Index].Value = ++postingIndex;
                drCC[TzPostingFilter.Type].Value = 8;
                drCC[TzPostingFrnFilter.TCostCenterCode].Value = costCenterCode;
                return drCC;
            }

            TzPostingDataRow drPosting = new TzPostingDataRow();
            // The main posting carries the gross invoice total in home and foreign currency,
            // untouched by any VAT logic.
            drPosting[TzPostingFilter.AmountHC].Value = dtInvoice.Rows[0]["totalAmount"];
            drPosting[TzPostingFilter.AmountFC].Value = dtInvoice.Rows[0]["totalAmountFC"];
            drPosting[TzPostingFilter.ExchangeRate].Value = dtInvoice.Rows[0]["exchangeRate"];
            drPosting[TzPostingFilter.Index].Value = ++postingIndex;

            FillAccount(drPosting, dtAccounts, accountID);
            // The main account's currency is compared later with each contra account's currency to
            // decide whether foreign amounts are kept.
            int currencyId = drPosting[TzPostingFrnFilter.TAccountCurrencyFID].IntValue;
            drPosting[TzPostingFilter.Text].Value = TzJokerManager.GetString(defaultTexts.main, typeof(TzInvoiceJokers), dtInvoice.Rows[0]);
            drPosting[TzPostingFrnFilter.TWithVATTotals].Value = true;
            // The main posting's Role flag is true for customers, while contra postings set it
            // true for vendors, so for a customer or vendor the two sides carry opposite flags.
            drPosting[TzPostingFilter.Role].Value = personRole == TzPersonRole.Customer;
            Postings.Rows.Add(drPosting);
            //Gegenkonto
            decimal amountTotal = (decimal)dtInvoice.Rows[0]["totalAmount"];
            decimal amountTotalFC = (decimal)dtInvoice.Rows[0]["totalAmountFC"];
            decimal exchangeRate = (decimal)dtInvoice.Rows[0]["exchangeRate"];
            // Effective rate derived from the totals; below it turns an explicit per-rate amount
            // into amountHC.
            decimal realRate = TzFormat.CalcRealRate(exchangeRate, amountTotal, amountTotalFC, decimal.One);
            if (rates.Length > 0)
            {
                foreach (var rate in rates)
                {
                    TzPostingDataRow drPosting2 = new TzPostingDataRow();
                    drPosting2[TzPostingFilter.AmountHC].Value = amountTotal;
                    drPosting2[TzPostingFilter.AmountFC].Value = amountTotalFC;
                    drPosting2[TzPostingFilter.ExchangeRate].Value = exchangeRate;
                    drPosting2[TzPostingFilter.Index].Value = ++postingIndex;
                    drPosting2[TzPostingFilter.Text].Value = TzJokerManager.GetString(defaultTexts.rate, typeof(TzInvoiceJokers), dtInvoice.Rows[0]);
                    drPosting2[TzPostingFrnFilter.TWithVATTotals].Value = true;
                    bool hasCC = false;
                    // FillAccount returning true is what enables a cost-center copy for this
                    // posting. The cost center then comes either from costCenterCode or, if none
                    // was found, from the account's CCCompanyFID.
                    if (FillAccount(drPosting2, dtAccounts, contraAccountID, isVATRateCalculateByLine))
                    {
                        //Wenn auf der Einstellung gerechnet wird und das Konto ein Traegerkonto ist, Company fuer Kostenstelle (Filiale) beruecksichtigen
                        if (ccId == -1)
                        {
                            // Single throws unless exactly one loaded account has the ID that
                            // FillAccount wrote into the row.
                            TzDataRow drAccount = dtAccounts.Rows.Single(x => x.ID == drPosting2[TzPostingFilter.TAccountFID].IntValue);
                            ccId = drAccount[TzAccountFilter.CCCompanyFID].IntValue;
                            // A CCCompanyFID of 0 or less means the account brings no cost center,
                            // so no copy is created.
                            hasCC = ccId > 0;
                        }
                        else
                        {
                            hasCC = true;
                        }
                    }
                    int gegenCurrencyId = drPosting2[TzPostingFrnFilter.TAccountCurrencyFID].IntValue;
                    int vatId = drPosting2[TzPostingFilter.TVATCodeFID].IntValue;

                    bool isInclusive = false;
                    int gegenAccountId = -1;
                    decimal rate_i = rate.value;
                    decimal quote = 100;
                    // Defaults to the invoice totals; a rate entry with an explicit non-zero
                    // amount replaces them. Example: amount 100 with realRate 1.1 gives amountFC
                    // 100 and amountHC from CalcAmount(100, 1.1, 1, ...).
                    decimal amountHC = (decimal)dtInvoice.Rows[0]["totalAmount"];
                    decimal amountFC = (decimal)dtInvoice.Rows[0]["totalAmountFC"];
                    decimal rateFC = exchangeRate;
                    if (rate.amount.HasValue && rate.amount != 0)
                    {
                        amountHC = rate.amount.Value;
                        amountFC = amountHC;
                        if (realRate != decimal.One)
                        {
                            amountHC = TzFormat.CalcAmount(amountHC, realRate, decimal.One, TZ_CI.isVATSwissRounded);
                        }
                    }
                    // When the contra account is held in a different currency from the main
                    // account, the foreign side is set to the home amount at rate 1.
                    if (currencyId != gegenCurrencyId)
                    {
                        amountFC = amountHC;
                        rateFC = decimal.One;
                    }

                    DataRow drVAT = null;
                    // Steuersatz für jede Buchung heraufsuchen, wenn Steuerausweis auf Buchungsebene aktiviert ist und die Post an einen Perosnentraeger geht
                    if (isVATSeparationByLine && personRole == TzPersonRole.Customer && vatId > 0)
                    {
                        // When VAT is shown per line for a customer, the VAT code that FillAccount
                        // put on the row selects the rate record directly.
                        drVAT = dtVATRates.Select($"vatID={vatId}").FirstOrDefault();
                    }
                    else // Suche einen passende Steuersatz in den Stammdaten heraus
                    {
                        // Otherwise the candidates are the period's rates equal to rate.value. The
                        // row's VAT code narrows them only if it leaves exactly one.
                        DataRow[] drRates = dtVATRates.AsEnumerable().Where(dr => (decimal)dr["rate"] == rate.value).ToArray();
                        if (vatId > 0)
                        {
                            DataRow[] drRatesOfCode = drRates.Where(dr => (int)dr["vatID"] == vatId).ToArray();
                            if (drRatesOfCode.Length == 1)
                            {
                                drRates = drRatesOfCode;
                            }
                        }
                        if (drRates.Length == 1)
                        {
                            drVAT = drRates[0];
                        }
                        else
                        {
                            // Several candidates remain, so the row's code is preferred; failing
                            // that, the party's posting history decides.
                            drVAT = drRates.FirstOrDefault(v => (int)v["vatID"] == vatId);
                            if (drVAT == null)
                            {
                                // Steuercode der letzten Buchung des Partners mit diesem Steuersatz verwenden
                                tzDBManager.Table = TzTable.Postings;
                                // Takes the VAT code of the party's most recent non-cancelled
                                // posting in journal type 3 with the same rate, and uses it only
                                // if that code is among the candidates; otherwise drVAT stays
                                // null.
                                tzDBManager.SelFlt = tzDBManager.SelFlt.Empty | TzPostingFilter.TVATCodeFID;
                                tzDBManager.Criteria.Add(TzPostingFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
                                tzDBManager.Criteria.Add(TzPostingFrnFilter.JournalType, TzSQLOperator.Equal, 3);
                                tzDBManager.Criteria.Add(TzPostingFrnFilter.PartyFID, TzSQLOperator.Equal, partyFID);
                                tzDBManager.Criteria.Add(TzPostingFilter.VATRate, TzSQLOperator.Equal, rate_i);
                                tzDBManager.Criteria.Add(TzPostingFrnFilter.Cancelled, TzSQLOperator.Equal, false);
                                tzDBManager.Order.Add(TzPostingFrnFilter.TransactionDate, SortOrder.Descending);
                                tzDBManager.TopValue = 1;
                                err = tzDBManager.dbSelect(out TzDataTable dtLastPosting);
                                if (err != TzCommandError.None) return err;
                                if (dtLastPosting.Rows.Count > 0)
                                {
                                    vatId = dtLastPosting.Rows[0][TzPostingFilter.TVATCodeFID].IntValue;
                                    drVAT = drRates.FirstOrDefault(v => (int)v["vatID"] == vatId);
                                }
                            }
                        }
                    }

                    string vatCode = string.Empty;
                    decimal taxHC = 0, taxFC = 0;
                    // A found record supplies the code, inclusive flag, tax account, rate and
                    // quote, overriding the values defaulted above.
                    if (drVAT != null)
                    {
                        vatId = (int)drVAT["vatID"];
                        isInclusive = (bool)drVAT["isInclusive"];
                        gegenAccountId = (int)drVAT["accountFID"];
                        rate_i = (decimal)drVAT["rate"];
                        quote = (decimal)drVAT["quote"];
                        vatCode = (string)drVAT["code"];
                    }
                    else
                    {
                        // Without a record, the posting gets no VAT code ID, counts as inclusive
                        // and shows the bare rate as its code, with a 100 percent quote; rate 8
                        // gives "<8%>".
                        vatId = -1;
                        isInclusive = true;
                        vatCode = string.Format("<{0}%>", rate_i);
                        rate_i = rate.value;
                        quote = 100;
                    }
                    // Splits the home and foreign amounts into amount and tax through the ref
                    // parameters. The fourth argument is true only when the rate entry has no
                    // explicit amount.
                    TzFormat.CalcVATAmount(amountHC, rate.value, quote, rate.amount == null, TZ_CI.isVATSwissRounded, ref amountHC, ref taxHC);
                    TzFormat.CalcVATAmount(amountFC, rate.value, quote, rate.amount == null, TZ_CI.isVATSwissRounded, ref amountFC, ref taxFC);
                    // Nur bei Abtrennung werden die Steuerbtraege mitgegeben
                    if (!isVATRateCalculateByLine || isVATSeparationByLine)
                    {
                        // Tax stays a separate field only when VAT is calculated per line and not
                        // separated per line. Otherwise it is added back to a non-zero amount,
                        // which makes that amount gross again, and the VAT gross is set to zero.
                        if (amountHC != 0)
                        {
                            amountHC += taxHC;   //taxes are added for mandat			
                            taxHC = 0;
                        }
                        if (amountFC != 0)
                        {
                            amountFC = amountFC + taxFC;		//taxes are added for mandat
                            taxFC = 0;
                        }
                        // Without per-line calculation, the row keeps no VAT code, rate or tax
                        // account at all.
                        if (!isVATRateCalculateByLine)
                        {
                            vatId = -1;
                            vatCode = string.Empty;
                            rate_i = 0;
                            gegenAccountId = -1;
                        }
                    }
                    // Role and all VAT fields are written last because the lookup above may have
                    // changed vatId, the rate and the amounts.
                    drPosting2[TzPostingFilter.Role].Value = personRole == TzPersonRole.Vendor;
                    drPosting2[TzPostingFilter.ExchangeRate].Value = rateFC;
                    drPosting2[TzPostingFilter.AmountHC].Value = amountHC;
                    drPosting2[TzPostingFilter.AmountFC].Value = amountFC;
                    drPosting2[TzPostingFilter.VATGrossHC].Value = taxHC;
                    drPosting2[TzPostingFilter.VATGrossFC].Value = taxFC;
                    drPosting2[TzPostingFilter.VATInclusive].Value = isInclusive;
                    drPosting2[TzPostingFilter.VATRate].Value = rate_i;
                    drPosting2[TzPostingFilter.VATPercent].Value = quote;
                    drPosting2[TzPostingFilter.TVATCodeAccountFID].Value = gegenAccountId;
                    drPosting2[TzPostingFilter.TVATCodeFID].Value = vatId;
                    drPosting2[TzPostingFrnFilter.TVATCode].Value = vatCode;
                    // Nur geschaetzte CCPostings erzeugen, wenn CCBu und CCBtrg gesetzt werden, und das Traegerkonto eine CC enthaelt
                    Postings.Rows.Add(drPosting2);
                    if (hasCC)
                    {
                        // The copy is built after the contra posting is added, so its index
                        // follows it and it copies the final amounts.
                        TzPostingDataRow ccPosting = CreateCCPosting(drPosting2);
                        Postings.Rows.Add(ccPosting);
                    }
                }
            }
            else if (createContraPosting)
            {
                // Single contra posting for the whole invoice total, used when no VAT rates are
                // supplied.
                TzPostingDataRow drPosting2 = new TzPostingDataRow();
                drPosting2[TzPostingFilter.AmountHC].Value = amountTotal;
                drPosting2[TzPostingFilter.AmountFC].Value = amountTotalFC;
                drPosting2[TzPostingFilter.ExchangeRate].Value = exchangeRate;
                drPosting2[TzPostingFilter.Index].Value = ++postingIndex;
                drPosting2[TzPostingFilter.Text].Value = TzJokerManager.GetString(defaultTexts.rate, typeof(TzInvoiceJokers), dtInvoice.Rows[0]);
                drPosting2[TzPostingFrnFilter.TWithVATTotals].Value = true;
                bool hasCC = false;
                if (FillAccount(drPosting2, dtAccounts, contraAccountID, isVATRateCalculateByLine))
                {
                    //Wenn auf der Einstellung gerechnet wird und das Konto ein Traegerkonto ist, Company fuer Kostenstelle (Filiale) beruecksichtigen
                    if (ccId == -1)
                    {
                        TzDataRow drAccount = dtAccounts.Rows.Single(x => x.ID == drPosting2[TzPostingFilter.TAccountFID].IntValue);
                        ccId = drAccount[TzAccountFilter.CCCompanyFID].IntValue;
                        hasCC = ccId > 0;
                    }
                    else
                    {
                        hasCC = true;
                    }
                }
                // VAT is computed only when FillAccount gave the row a VAT code that exists among
                // the period's rates. Otherwise the row keeps the gross totals and no VAT fields
                // are written.
                if (drPosting2[TzPostingFilter.TVATCodeFID].IntValue != -1
                    && dtVATRates.AsEnumerable().Any(dr => (int)dr["vatID"] == drPosting2[TzPostingFilter.TVATCodeFID].IntValue))
                {
                    int vatId = drPosting2[TzPostingFilter.TVATCodeFID].IntValue;
                    // SingleOrDefault throws if the period holds more than one row with this
                    // vatID; the Any check above guarantees there is at least one match.
                    DataRow drVAT = dtVATRates.AsEnumerable().SingleOrDefault(dr => (int)dr["vatID"] == vatId);
                    bool isInclusive = (bool)drVAT["isInclusive"];
                    int gegenAccountId = (int)drVAT["accountFID"];
                    decimal rate_i = (decimal)drVAT["rate"];
                    decimal quote = (decimal)drVAT["quote"];
                    string vatCode = (string)drVAT["code"];
                    decimal taxHC = 0, taxFC = 0;
                    decimal amountHC = (decimal)dtInvoice.Rows[0]["totalAmount"];
                    decimal amountFC = (decimal)dtInvoice.Rows[0]["totalAmountFC"];
                    // Here the fourth argument is always true, unlike in the rate loop, where an
                    // explicit amount makes it false.
                    TzFormat.CalcVATAmount(amountHC, rate_i, quote, true, TZ_CI.isVATSwissRounded, ref amountHC, ref taxHC);
                    TzFormat.CalcVATAmount(amountFC, rate_i, quote, true, TZ_CI.isVATSwissRounded, ref amountFC, ref taxFC);
                    // Nur bei Abtrennung werden die Steuerbtraege mitgegeben
                    if (!isVATRateCalculateByLine || isVATSeparationByLine)
                    {
                        amountHC += taxHC;   //taxes are added for mandat			
                        taxHC = 0;
                        amountFC = amountFC + taxFC;      //taxes are added for mandat			
                        taxFC = 0;
                        if (!isVATRateCalculateByLine)
                        {
                            vatId = -1;
                            vatCode = string.Empty;
                            rate_i = 0;
                            gegenAccountId = -1;
                        }
                    }
                    drPosting2[TzPostingFilter.AmountHC].Value = amountHC;
                    drPosting2[TzPostingFilter.AmountFC].Value = amountFC;
                    drPosting2[TzPostingFilter.VATGrossHC].Value = taxHC;
                    drPosting2[TzPostingFilter.VATGrossFC].Value = taxFC;
                    drPosting2[TzPostingFilter.VATInclusive].Value = isInclusive;
                    drPosting2[TzPostingFilter.VATRate].Value = rate_i;
                    drPosting2[TzPostingFilter.VATPercent].Value = quote;
                    drPosting2[TzPostingFilter.TVATCodeAccountFID].Value = gegenAccountId;
                    drPosting2[TzPostingFilter.TVATCodeFID].Value = vatId;
                    drPosting2[TzPostingFrnFilter.TVATCode].Value = vatCode;
                }
                drPosting2[TzPostingFilter.Role].Value = personRole == TzPersonRole.Vendor;
                // Nur geschaetzte CCPostings erzeugen, wenn CCBu und CCBtrg gesetzt werden, und das Traegerkonto eine CC enthaelt
                Postings.Rows.Add(drPosting2);
                if (hasCC)
                {
                    TzPostingDataRow ccPosting = CreateCCPosting(drPosting2);
                    Postings.Rows.Add(ccPosting);
                }
            }

            // Every failing step has already returned, so err is None at this point.
            return err;
        }

        /// <summary>
        /// Looks for an existing pay term of the client whose details equal the given (since,
        /// discount) conditions. isCreatedNew is true only when none matched and CreatePayterm
        /// succeeded. Duplicates are dropped first, so [(10,2),(10,2),(30,0)] is compared as two
        /// conditions.
        /// </summary>
        private static TzCommandError GetPayterm(TzNetClient TZ_CI, (int since, decimal discount)[] conditions, out int paytermID, out bool isCreatedNew)
        {
            conditions = conditions.Distinct().ToArray();
            paytermID = -1;
            isCreatedNew = false;
            TzDBManager dbm = new TzDBManager(TZ_CI);
            dbm.Table = TzTable.PayTerms;
            dbm.SelFlt = dbm.SelFlt.Empty | TzPayTermFilter.PayTermNbr | TzPayTermFilter.ToDiscountCount;
            dbm.AddCriteria(TzPayTermFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
            if (conditions.Any())
            {
                // Candidates are narrowed to pay terms whose ToDiscountCount equals the largest
                // since value. With no conditions, every pay term of the client is a candidate,
                // and Max is never called on an empty set.
                dbm.AddCriteria(TzPayTermFilter.ToDiscountCount, TzSQLOperator.Equal, conditions.Max(c => c.since));
            }
            TzCommandError err = dbm.dbSelect(out TzDataTable dtPayterms);
            if (err != TzCommandError.None) return err;
            if (dtPayterms.Rows.Count > 0)
            {
                int[] paytermIds = dtPayterms.Rows.Select(dr => dr.ID).ToArray();
                dbm.Table = TzTable.PayTermDetails;
                dbm.SelFlt = dbm.SelFlt.Empty | TzPayTermDetailFilter.DiscountPercent | TzPayTermDetailFilter.DiscountAfter | TzPayTermDetailFilter.PayTermFID;
                // All details of all candidates are loaded in one query and then split per pay
                // term below.
                dbm.AddCriteria(TzPayTermDetailFilter.PayTermFID, TzSQLOperator.In, paytermIds);
                err = dbm.dbSelect(out TzDataTable dtPaytermDetails);
                if (err != TzCommandError.None) return err;
                foreach (TzDataRow drPayterm in dtPayterms.Rows)
                {
                    TzDataRow[] drDetails = dtPaytermDetails.Rows.Where(dr => dr[TzPayTermDetailFilter.PayTermFID].IntValue == drPayterm.ID).ToArray();
                    // The first candidate whose details match wins, and its ID is returned without
                    // creating anything.
                    if (AreSamePaytermDetails(conditions, drDetails, drPayterm))
                    {
                        paytermID = drPayterm.ID;
                        return TzCommandError.None;
                    }
                }
            }
            err = CreatePayterm(TZ_CI, conditions, out paytermID);
            if (err != TzCommandError.None)
                return err;
            isCreatedNew = true;
            return TzCommandError.None;
        }

        /// <summary>
        /// The header row is imported first because its ID, read after import, becomes the
        /// PayTermFID of each detail row. Any error from the code check or from an import returns
        /// at once; payTermID stays -1 if the header was not imported.
        /// </summary>
        private static TzCommandError CreatePayterm(TzNetClient TZ_CI, IEnumerable<(int since, decimal discount)> conditions, out int payTermID)
        {
            payTermID = -1;
            GeneratePayterm(conditions, out var drPayterm, out var dtPaytermDetails);
            // The generated header is checked before anything is written.
            TzCommandError err = CheckPaytermCode(TZ_CI, drPayterm);
            if (err != TzCommandError.None)
                return err;
            TzDataManager dm = new TzDataManager(TZ_CI, true);
            err = dm.ImportLocalRow(drPayterm);
            if (err != TzCommandError.None)
                return err;
            payTermID = drPayterm.ID;
            foreach (TzDataRow drDetail in dtPaytermDetails.Rows)
            {
                drDetail[TzPayTermDetailFilter.PayTermFID].Value = drPayterm.ID;
                err = dm.ImportLocalRow(drDetail);
                if (err != TzCommandError.None)
                    return err;
            }
            return TzCommandError.None;
        }
    }
}
