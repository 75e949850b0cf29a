/*
 * Applies the VAT rate valid at a posting's date to posting data rows. GetPostingVatRate resolves
 * the rate through VatPeriodsCollection. SetPostingVatRate writes the rate and quote onto a row
 * and, unless simplified, recalculates the row's VAT base and amount. SetPostingsVatRate does this
 * for the first row and spreads the resulting change across the other rows.
 */
using System;

using JalraRex.Action.Reports.VAT.VatCalulators.Model;

using IxtaVik;

namespace JalraRex.Action.Transaction
{
    static class PostingHelper
    {
        public static VatRate GetPostingVatRate(VatPeriodsCollection vatPeriodsCollection, TzDataRow posting)
        {
            TzPostingType postingType = (TzPostingType)posting[TzPostingFilter.PostingType].IntValue;
            // The foreign-invoice posting types ptInvoiceFrCA and ptInvoiceFrDO use the invoice
            // date; every other type uses the posting date.
            DateTime date = postingType == TzPostingType.ptInvoiceFrCA || postingType == TzPostingType.ptInvoiceFrDO ? posting[TzPostingFrnFilter.PosInvoiceDate].DateValue : posting[TzPostingFrnFilter.PosDate].DateValue;
            Vat vat = new Vat(posting[TzPostingFilter.VatId].IntValue, posting[TzPostingFrnFilter.PosVatCode].StringTrimValue);
            return vatPeriodsCollection.GetVatRate(date, vat);
        }

        public static void SetPostingVatRate(bool vatSimplfied, bool vatSwissRounded, TzDataRow posting, VatRate rate)
        {
            decimal vatBaseFrn = posting[TzPostingFilter.VatBaseFrn].DecimalValue;
            decimal vatBase = posting[TzPostingFilter.VatBase].DecimalValue;
            decimal vatAmountFrn = posting[TzPostingFilter.VatAmountFrn].DecimalValue;
            decimal vatAmount = posting[TzPostingFilter.VatAmount].DecimalValue;

            // When the posting's VAT id differs from the base's VAT id, the foreign values are
            // added in first, so a base of 100 plus a foreign value of 20 gives 120.
            if (posting[TzPostingFilter.PosVatId].IntValue != posting[TzPostingFilter.VatBaseVatId].IntValue)
            {
                vatBase += vatBaseFrn;
                vatAmount += vatAmountFrn;
            }

            decimal value = rate.Rate.Value;
            decimal quote = rate.Rate.Quote;

            posting[TzPostingFilter.VatQuote].Value = quote;
            posting[TzPostingFilter.VatRate].Value = value;

            // Rate and quote are always written, but base and amount are recalculated only outside
            // simplified mode, and each call writes both of its ref outputs back to the row.
            if (!vatSimplfied)
            {
                TzFormat.CalcVATAmount(vatBase, value, quote, true, vatSwissRounded, ref vatBase, ref vatBaseFrn);
                posting[TzPostingFilter.VatBaseFrn].Value = vatBaseFrn;
                posting[TzPostingFilter.VatBase].Value = vatBase;

                TzFormat.CalcVATAmount(vatAmount, value, quote, true, vatSwissRounded, ref vatAmount, ref vatAmountFrn);
                posting[TzPostingFilter.VatAmountFrn].Value = vatAmountFrn;
                posting[TzPostingFilter.VatAmount].Value = vatAmount;
            }
        }

        public static void SetPostingsVatRate(bool vatSimplfied, bool vatSwissRounded, TzDataRow[] postings, VatRate rate)
        {
            // Needs at least two rows: the first row receives the rate, and the others absorb the
            // change.
            if (postings.Length < 2)
            {
                throw new Exception("Invalid postings count");
            }

            TzDataRow vatPosting = postings[0];
            // This copy must be taken before SetPostingVatRate changes the first row; otherwise
            // the difference below would always be 0.
            TzDataRow oldPosting = new TzDataRow(postings[0], false);
            SetPostingVatRate(vatSimplfied, vatSwissRounded, vatPosting, rate);

            var difference = oldPosting[TzPostingFilter.VatBaseFrn].DecimalValue - vatPosting[TzPostingFilter.VatBaseFrn].DecimalValue;

            for (var j = 1; j < postings.Length; j++)
            {
                var posting = postings[j];
                // Each row's share is its VatBase divided by the first row's old VatBase. With an
                // old base of 200, a difference of 2 and a row base of 50, the row gets
                // CalcConvertion(0.5). An old base of 0 throws DivideByZeroException.
                var differenceFactor = posting[TzPostingFilter.VatBase].DecimalValue / oldPosting[TzPostingFilter.VatBase].DecimalValue;
                posting[TzPostingFilter.VatBase].Value = posting[TzPostingFilter.VatBase].DecimalValue + TzFormat.CalcConvertion(difference * differenceFactor, inv: false, swissRounded: true);
            }
        }
    }
}
