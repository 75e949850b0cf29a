/*
 * Holds the outcome of a login: the clients and the current client, fiscal year and VAT period,
 * plus lists of fiscal years and VAT periods that are narrowed to the current client when one is
 * found.
 */
namespace TelneZa.Queries
{
    using System.Collections.Generic;

    internal class LoginQueryResult
    {
        public IList<Client> Clients { get; set; }

        public Client CurrentClient { get; set; }

        public FiscalYear CurrentFiscalYear { get; set; }

        public VATPeriod CurrentVATPeriod { get; set; }

        internal IList<FiscalYear> FiscalYears { get; set; }

        internal IList<VATPeriod> VATPeriods { get; set; }
    }
}
