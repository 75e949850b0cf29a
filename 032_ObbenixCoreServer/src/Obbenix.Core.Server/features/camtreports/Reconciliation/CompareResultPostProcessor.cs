/*
 * Trims and filters statement compare results before they are returned. Each result loses the
 * transaction lists on its source and target statements. Its transaction results are limited to
 * the filter's date range and sorted by source date, with results that have no source always kept
 * and placed last. For an unprocessed-only filter, results without errors are dropped as well, and
 * a statement stays only if it has its own errors or some transaction results remain. The output
 * is ordered by source statement start date, and statements without a source come first.
 */
using System.Linq;
using System.Collections.Generic;


namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    using Obbenix.Core.Common.Messages.CamtReports;
    using Obbenix.Core.Common.Reconciliation.CompareResults;
    using Obbenix.Core.Common.Reconciliation.Entities;


    public class CompareResultPostProcessor : ICompareResultPostProcessor
    {

        public StatementCompareResult[] PostProcess(ReportFilterQuery filter, StatementCompareResult[] result)
        {
            IList<StatementCompareResult> postedResult = new List<StatementCompareResult>();

            foreach (var sCompareResult in result)
            {
                if (sCompareResult.Source != null)
                {
                    sCompareResult.Source.Transactions = null;
                }

                if (sCompareResult.Target != null)
                {
                    sCompareResult.Target.Transactions = null;
                }

                if (filter.OnlyUnprocessed)
                {

                    if (sCompareResult.TransactionCompareResults != null)
                    {

                        sCompareResult.TransactionCompareResults = sCompareResult.TransactionCompareResults.Where
                        (
                            t => t.Source == null || (t.Errors.Length != 0 && t.Source.Date >= filter.DateFrom && t.Source.Date <= filter.DateUntil)
                        ).OrderBy(o => o.Source == null ?  System.DateTime.MaxValue : o.Source.Date)
                        .ToArray();
                    }

                    // If filtering removes every transaction result, the statement survives only
                    // through statement-level errors.
                    if (sCompareResult.Errors.Length != 0 || (sCompareResult.TransactionCompareResults != null && sCompareResult.TransactionCompareResults.Length != 0))
                    {
                        postedResult.Add(sCompareResult);
                    }

                    continue;
                }
                else
                {
                    if (sCompareResult.TransactionCompareResults != null)
                    {
                        sCompareResult.TransactionCompareResults = sCompareResult.TransactionCompareResults.Where
                        (
                            t => t.Source == null || (t.Source.Date >= filter.DateFrom && t.Source.Date <= filter.DateUntil)
                        ).OrderBy(o => o.Source == null ? System.DateTime.MaxValue : o.Source.Date)
                        .ToArray();
                    }

                    postedResult.Add(sCompareResult);
                    continue;
                }
            }

            return postedResult.OrderBy(s => s.Source == null ? System.DateTime.MinValue : s.Source.DateFrom).ToArray();
        }

    }
}
