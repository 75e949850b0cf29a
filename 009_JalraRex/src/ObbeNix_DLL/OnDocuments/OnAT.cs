/*
 * Makes posting rows of an accounting transaction absorb an amount difference, then recalculates
 * their VAT and foreign-currency amounts, and looks up currency rates. PreparePostingVATAmounts
 * adds the difference to the first posting. It reruns PreparePostingVATAmount when a VAT code is
 * set and PreparePostingFCAmount when the exchange-rate flag is clear. It then rescales the other
 * postings of that document. GetRate fetches and caches rates. A Pad passed by ref carries the
 * client row, rate cache, database manager, document date and last error between these methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    internal partial class OnAT : SQLTransaction
    {
        // listFYEnums steht im Build (für dieses Schema) in OBBENIX_Diary/ClientPlugin/OnAccountingTransaction.NumRange.cs (dorthin verschoben)

        private static bool PreparePostingVATAmounts(decimal diffAmount, TzDataRow[] postings, bool vatSimplified, ref Pad p)
        {
            // A zero difference leaves every row untouched and counts as success.
            if (diffAmount == 0)
                return true;
            // With no postings there is nothing to absorb the difference, so the caller gets
            // false.
            if (postings.Length == 0)
                return false;
            TzDataRow posting = postings.First();
            // The amount before the difference is kept as the base for the ratios in the loop
            // below.
            decimal al = posting[TzPostingFilter.Amount].DecimalValue;
            posting[TzPostingFilter.Amount].Value = al + diffAmount;
            if (posting[TzPostingFilter.VATFID].IntValue != -1)
                PreparePostingVATAmount(posting, vatSimplified, ref p);
            if (!posting[TzPostingFrnFilter.ExchangeRateFlag].BooleanValue)
                PreparePostingFCAmount(posting);
            // The first posting always matches its own rank and document, and Where keeps order,
            // so relatedPostings[0] is that posting.
            List<TzDataRow> relatedPostings = postings.Where(row => row[TzPostingFilter.TaxItemRank].IntValue >= posting[TzPostingFilter.TaxItemRank].IntValue &&
                row[TzPostingFilter.DocumentID].IntValue == posting[TzPostingFilter.DocumentID].IntValue).ToList();
            if (relatedPostings.Count > 1)
            {
                // This is the first posting's amount after the difference and any VAT
                // recalculation.
                decimal blo = relatedPostings[0][TzPostingFilter.Amount].DecimalValue;
                for (int i = 1; i < relatedPostings.Count; i++)
                {
                    // Each related amount keeps its share of the old first amount. For example, if
                    // al is 100, this row is 20 and blo is 110, the row becomes 0.2 × 110 = 22
                    // before rounding.
                    decimal percent = relatedPostings[i][TzPostingFilter.Amount].DecimalValue / al;
                    relatedPostings[i][TzPostingFilter.Amount].Value = TzFormat.CalcConvertion(percent * blo, p.client[TzClientFilter.Rounding].BooleanValue);
                }
            }
            return true;
        }

        private static void GetRate(int currencyFID, out decimal? rate, ref Pad p)
        {
            // A cache hit skips the query and leaves p.err unchanged.
            if (p.ratesCache.ContainsKey(currencyFID))
            {
                rate = p.ratesCache[currencyFID];
                return;
            }
            // The rate stays null when the query fails or finds no rate.
            rate = null;
            p.dbm.Table = TzTable.CurRates;
            p.dbm.SelFlt = p.dbm.SelFlt.Empty | TzCurrencyRateFilter.ValueOnDate;
            p.dbm.Criteria.Add(TzCurrencyRateFilter.CurrencyFID, TzSQLOperator.opEqual, currencyFID);
            p.dbm.Criteria.Add(TzCurrencyRateFilter.ValueDate, TzSQLOperator.opLessOrEq, p.docDate);
            // Descending date order with TopValue 1 selects the latest rate on or before the
            // document date.
            p.dbm.Order.Add(TzCurrencyRateFilter.ValueDate, SortOrder.Descending);
            p.dbm.TopValue = 1;
            p.err = p.dbm.dbSelect(out TzDataTable rates);
            // The error stays in p.err for the caller, and nothing is cached, so a later call
            // queries again.
            if (p.err != TzCommandError.NoError)
                return;
            if (rates.Rows.Count > 0)
            {
                rate = rates.Rows[0][TzCurrencyRateFilter.ValueOnDate].DecimalValue;
                p.ratesCache[currencyFID] = rate.Value;
            }
        }

        internal static void PreparePostingFCAmount(TzDataRow posting)
        {
            decimal amount = posting[TzPostingFilter.Amount].DecimalValue;
            decimal rate = posting[TzPostingFilter.ExchangeRate].DecimalValue;
            posting[TzPostingFilter.FCAmount].Value = TzFormat.CalcFCAmount(amount, rate, 1);
        }

        private static void PreparePostingVATAmount(TzDataRow posting, bool vatSimplified, ref Pad p)
        {
            decimal vatAmount = posting[TzPostingFilter.VATAmount].DecimalValue;
            decimal vatFCAmount = posting[TzPostingFilter.VATFCAmount].DecimalValue;
            // VAT is added back so that CalcVATAmount can split the gross total into net amount
            // and VAT through its ref arguments.
            decimal amount = posting[TzPostingFilter.Amount].DecimalValue + vatAmount;
            decimal fcAmount = posting[TzPostingFilter.FCAmount].DecimalValue + vatFCAmount;
            decimal vatPercent = posting[TzPostingFilter.VATPercent].DecimalValue;
            decimal fcPercent = posting[TzPostingFilter.FCVATPercent].DecimalValue;
            if (vatSimplified)
            {
                // In simplified mode the whole gross total stays in Amount and VAT becomes zero.
                vatAmount = 0;
                vatFCAmount = 0;
            }
            else
            {
                TzFormat.CalcVATAmount(amount, vatPercent, fcPercent, true, p.client[TzClientFilter.VATRounding].BooleanValue, ref amount, ref vatAmount);
                TzFormat.CalcVATAmount(fcAmount, vatPercent, fcPercent, true, p.client[TzClientFilter.VATRounding].BooleanValue, ref fcAmount, ref vatFCAmount);
            }
            posting[TzPostingFilter.VATAmount].Value = vatAmount;
            posting[TzPostingFilter.Amount].Value = amount;
            posting[TzPostingFilter.VATFCAmount].Value = vatFCAmount;
            posting[TzPostingFilter.FCAmount].Value = fcAmount;
        }

        private struct Pad
        {
            public TzDataRow client;
            public Dictionary<int, decimal> ratesCache;
            public TzDBManager dbm;
            public System.DateTime docDate;
            public TzCommandError err;
        }
    }
}
