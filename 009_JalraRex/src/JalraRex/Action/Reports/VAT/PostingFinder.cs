/*
 * Loads one client's postings in a given date range and turns each row into a Posting model.
 * FindPostings first runs SelectPostings, which builds and executes a query on a new TzDBManager.
 * It then runs MapPostings, which converts the rows and uses MapInvoice for the invoice part of
 * each one. The only shared state is the client object given to the constructor, which also
 * supplies the client id used as a filter.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using JalraRex.Action.Reports.VAT.VatCalulators;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;
using IxtaVik;

namespace JalraRex.Action.Reports.VAT
{
    public class PostingFinder : IPostingFinder
    {

        /// <summary>
        /// Each query builds its own TzDBManager from this object, and its ClientID limits the
        /// selection to the current client.
        /// </summary>
        private readonly TzNetClient _TZ_CI;
        public PostingFinder(TzNetClient TZ_CI)
        {

            _TZ_CI = TZ_CI;
        }

        public IReadOnlyCollection<Posting> FindPostings(PostingFilter postingFilter)
        {
            var dtPosting = SelectPostings(postingFilter);
            return MapPostings(dtPosting);
        }

        /// <summary>
        /// Because a new manager is created on each call, criteria and column flags from earlier
        /// calls cannot carry over into this query; errors from loading the view or selecting are
        /// checked with ThrowExceptionIfError.
        /// </summary>
        private TzDataTable SelectPostings(PostingFilter postingFilter)
        {
            var dbm = new TzDBManager(_TZ_CI, false);
            var dateRangeFrom = TzIxtaVikHelper.SqlDateTime(postingFilter.DateRange.DateFrom);
            var dateRangeUntil = TzIxtaVikHelper.SqlDateTime(postingFilter.DateRange.DateUntil);

            var vatIds = postingFilter.Vats.Select(v => v.Id).ToList();
            dbm.Table = TzTable.POSTING;
            // When requested, the posting data view adds its criteria to the manager before the
            // fixed criteria below are added.
            if (postingFilter.UseDataView)
            {
                TzDBDataViewManager filterView = null;
                TzDBDataViewManager.GetInstance(_TZ_CI, TzDataViewEnum.TZ_DATAVIEW_POSTING, false, ref filterView)
                    .ThrowExceptionIfError();

                filterView.FillDBManagerCriteria(dbm);
            }

            // Columns read from the posting row itself; MapPostings and MapInvoice read their
            // fields from these and the joined columns below, so a field added to the mapping
            // needs to be requested here too.
            dbm.SelFlt = dbm.SelFlt.Empty |
                TzPostingFilter.POS_AMOUNT |
                TzPostingFilter.POS_AMOUNT_BASIS |
                TzPostingFilter.POS_AMOUNT_CUR |
                TzPostingFilter.POS_AMOUNT_BASIS_CUR |
                TzPostingFilter.POS_TEXT |
                TzPostingFilter.POS_ACCOUNT_ID |
                TzPostingFilter.POS_CURRENCY_EXCH |
                TzPostingFilter.POS_VAT_CALC_RATE |
                TzPostingFilter.POS_VAT_CALC_VAL |
                TzPostingFilter.POS_VATID |
                TzPostingFilter.POS_INVOICE_ID |
                TzPostingFilter.POS_IS_VATCALC |
                TzPostingFilter.POS_TYPE;

            // Joined columns returned with each posting; the account date also serves as the date
            // filter, and the invoice and currency columns feed MapInvoice.
            dbm.FrnFlt = dbm.FrnFlt.Empty |
                TzPostingFrnFilter.POS_ACCDATE |
                TzPostingFrnFilter.POS_VATNAME |
                TzPostingFrnFilter.POS_ACCNO |
                TzPostingFrnFilter.POS_ACCNAME |
                TzPostingFrnFilter.POS_ROLE |
                TzPostingFrnFilter.POS_INVNO |
                TzPostingFrnFilter.POS_INVTYPE |
                TzPostingFrnFilter.POS_INVVAT_NR |
                TzPostingFrnFilter.POS_CASEACCSTATUS |
                TzPostingFrnFilter.POS_CASEACCDATE |
                TzPostingFrnFilter.POS_INVAMOUNT_BASIS |
                TzPostingFrnFilter.POS_INVAMOUNT |
                TzPostingFrnFilter.POS_INVCURRENCY_TO_BASE |
                TzPostingFrnFilter.POS_INVDATE |
                TzPostingFrnFilter.POS_INVCREDIT_FROM |
                TzPostingFrnFilter.POS_INVCREDIT_TO |
                TzPostingFrnFilter.POS_ACCCURRENCYCODE |
                TzPostingFrnFilter.POS_ACCCURRENCYID |
                TzPostingFrnFilter.POS_ACCCURRENCYFACT |
                TzPostingFrnFilter.POS_INVEXCH |
                TzPostingFrnFilter.POS_INVCUR_CURCODE |
                TzPostingFrnFilter.POS_INVCUR_ID |
                TzPostingFrnFilter.POS_BIT_PriceIncl;

            // Both bounds are inclusive, so a posting whose account date equals DateFrom or
            // DateUntil is kept.
            dbm.Criteria.Add(TzPostingFrnFilter.POS_ACCDATE, TzSQLOperator.GreaterEqual, dateRangeFrom, true);
            dbm.Criteria.Add(TzPostingFrnFilter.POS_ACCDATE, TzSQLOperator.LessEqual, dateRangeUntil, true);
            dbm.Criteria.Add(TzPostingFrnFilter.POS_DAT_DELETED, TzSQLOperator.LessEqual, false, true);
            dbm.Criteria.Add(TzPostingFrnFilter.POS_CLIENT_ID, TzSQLOperator.Equal, _TZ_CI.ClientID, true);

            // An empty list adds no criterion, so an empty Vats, InvoiceIds or PostingTypes
            // collection means no restriction on that field rather than no rows.
            if (vatIds.Any())
            {
                dbm.Criteria.Add(TzPostingFilter.POS_VATID, TzSQLOperator.InList, vatIds, true);
            }

            if (postingFilter.InvoiceIds.Any())
            {
                dbm.Criteria.Add(TzPostingFilter.POS_INVOICE_ID, TzSQLOperator.InList, postingFilter.InvoiceIds, true);
            }

            if (postingFilter.PostingTypes.Any())
            {
                dbm.Criteria.Add(TzPostingFilter.POS_TYPE, TzSQLOperator.InList, postingFilter.PostingTypes, true);
            }

            TzDataTable dtPosting;
            // With invoice ids, the split select is used and also receives the id list; otherwise
            // a single plain select runs.
            if (postingFilter.InvoiceIds.Any())
            {
                dbm.dbSelectSplit(out dtPosting, postingFilter.InvoiceIds, false).ThrowExceptionIfError();
            }
            else
            {
                dbm.dbSelect(out dtPosting).ThrowExceptionIfError();
            }
            
            return dtPosting;
        }



        /// <summary>
        /// Produces one Posting per row and materialises the result with ToList. Both Amount values
        /// share a Rate built from the VAT calculation rate and value columns: the first uses the
        /// plain amount columns and the second the _CUR ones. The currency comes from the account
        /// currency columns, and the posting type is cast from its stored integer.
        /// </summary>
        private IReadOnlyCollection<Posting> MapPostings(TzDataTable dtPosting)
        {
            return dtPosting.Rows
                .Select(dr =>
                new Posting(
                    new Account(dr[TzPostingFilter.POS_ACCOUNT_ID].IntValue,
                                dr[TzPostingFrnFilter.POS_ACCNO].StringTrimValue,
                                dr[TzPostingFrnFilter.POS_ACCNAME].StringTrimValue),
                    new Amount(dr[TzPostingFilter.POS_AMOUNT].DecimalValue,
                               dr[TzPostingFilter.POS_AMOUNT_BASIS].DecimalValue,
                               new Rate(dr[TzPostingFilter.POS_VAT_CALC_RATE].DecimalValue, dr[TzPostingFilter.POS_VAT_CALC_VAL].DecimalValue)),
                    new Amount(dr[TzPostingFilter.POS_AMOUNT_CUR].DecimalValue,
                               dr[TzPostingFilter.POS_AMOUNT_BASIS_CUR].DecimalValue,
                               new Rate(dr[TzPostingFilter.POS_VAT_CALC_RATE].DecimalValue, dr[TzPostingFilter.POS_VAT_CALC_VAL].DecimalValue)),
                    new Currency(dr[TzPostingFrnFilter.POS_ACCCURRENCYID].IntValue,
                                 dr[TzPostingFrnFilter.POS_ACCCURRENCYCODE].StringTrimValue,
                                 dr[TzPostingFrnFilter.POS_ACCCURRENCYFACT].DecimalValue),
                    new ExchangeRate(dr[TzPostingFilter.POS_CURRENCY_EXCH].DecimalValue),
                    dr[TzPostingFilter.POS_IS_VATCALC].BooleanValue,
                    dr[TzPostingFilter.POS_TEXT].StringTrimValue,
                    new Vat(dr[TzPostingFilter.POS_VATID].IntValue,
                            dr[TzPostingFrnFilter.POS_VATNAME].StringTrimValue),
                    dr[TzPostingFrnFilter.POS_ACCDATE].DateValue,
                    MapInvoice(dr),
                    (TzPostingType)dr[TzPostingFilter.POS_TYPE].IntValue,
                    dr[TzPostingFrnFilter.POS_BIT_PriceIncl].IntValue))
                .ToList();
        }

        /// <summary>
        /// A row whose invoice id is Guid.Empty gets the shared Invoice.Empty, so an Invoice is
        /// never built from the other invoice columns for a posting without an invoice.
        /// </summary>
        private Invoice MapInvoice(TzDataRow dr)
        {
            var invoiceId = dr[TzPostingFilter.POS_INVOICE_ID].GuidValue;
            if (invoiceId == Guid.Empty)
            {
                return Invoice.Empty;
            }

            return new Invoice(
                invoiceId,
                dr[TzPostingFrnFilter.POS_INVTYPE].IntValue,
                dr[TzPostingFrnFilter.POS_INVVAT_NR].StringTrimValue,
                dr[TzPostingFrnFilter.POS_INVNO].StringTrimValue,
                (TzPersonRole)dr[TzPostingFrnFilter.POS_ROLE].IntValue,
                new Party(dr[TzPostingFrnFilter.POS_CASEACCSTATUS].IntValue,
                          dr[TzPostingFrnFilter.POS_CASEACCDATE].StringTrimValue),
                dr[TzPostingFrnFilter.POS_INVDATE].DateValue,
                dr[TzPostingFrnFilter.POS_INVAMOUNT_BASIS].DecimalValue,
                dr[TzPostingFrnFilter.POS_INVAMOUNT].DecimalValue,
                new Currency(dr[TzPostingFrnFilter.POS_INVCUR_ID].IntValue,
                             dr[TzPostingFrnFilter.POS_INVCUR_CURCODE].StringTrimValue,
                             dr[TzPostingFrnFilter.POS_INVEXCH].DecimalValue),
                new ExchangeRate(dr[TzPostingFrnFilter.POS_INVCURRENCY_TO_BASE].DecimalValue),
                new Vat(dr[TzPostingFrnFilter.POS_INVCREDIT_FROM].IntValue,
                        dr[TzPostingFrnFilter.POS_INVCREDIT_TO].StringTrimValue));
        }

    }
}
