/*
 * Defines the request and result messages, dispatched through MediatR, for storing, listing,
 * reading, deleting, reconciling and marking bank account reports. The listing, reconciliation and
 * auto-resolve requests inherit their shared filter fields from ReportFilterQuery. CreateCommand
 * supplies a report's dates, account identifiers, type and raw content. Reads return either full
 * report records or just id and content pairs.
 */
using System;
using System.Collections.Generic;
using MediatR;

namespace Obbenix.Core.Common.Messages.CamtReports
{
    public abstract class ReportFilterQuery
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateUntil { get; set; }
        public bool OnlyUnprocessed { get; set; }
        public string BankAccountNumber { get; set; }
        public string IBAN { get; set; }
        /// <summary>
        /// Nullable here, unlike Report.Type and CreateCommand.Type, so a filter can leave the type
        /// unset.
        /// </summary>
        public int? Type { get; set; }
    }

    public class CreateCommand : IRequestCommand<int?>
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateUntil { get; set; }
        public string BankAccountNumber { get; set; }
        public string IBAN { get; set; }
        public string Content { get; set; }
        public int Type { get; set; }
        public bool AutoConfirm { get; set; }
    }

    public class DeleteCommand : IRequestCommand
    {
        /// <summary>
        /// A public field defaulting to 0 rather than a property, as in MarkProcessedCommand.
        /// </summary>
        public int ReportId = 0;
    }

    /// <summary>
    /// Declares MediatR's IRequest with the same result type alongside IRequestQuery, as the other
    /// queries here do.
    /// </summary>
    public class ListQuery : ReportFilterQuery, IRequestQuery<ListResult>, IRequest<ListResult>
    {
    }

    public class ListResult
    {
        public System.Collections.Generic.IEnumerable<Report> Reports { get; set; }
    }

    public class Report
    {
        public int camtReportId { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateUntil { get; set; }
        public string BankAccountNumber { get; set; }
        public string IBAN { get; set; }
        public string Content { get; set; }
        public int Type { get; set; }
        public bool Processed { get; set; }
    }

    public class ReconciliationListQuery : ReportFilterQuery, IRequestQuery<Core.Common.Reconciliation.CompareResults.StatementCompareResult[]>,
        IRequest<Core.Common.Reconciliation.CompareResults.StatementCompareResult[]>
    {
    }

    /// <summary>
    /// Takes statement text directly instead of filtering stored reports, yet yields the same
    /// result type as ReconciliationListQuery.
    /// </summary>
    public class ParseQuery : IRequestQuery<Core.Common.Reconciliation.CompareResults.StatementCompareResult[]>,
        IRequest<Core.Common.Reconciliation.CompareResults.StatementCompareResult[]>
    {
        public String Statement { get; set; }
    }

    public class AutoResolveCommand : ReportFilterQuery, IRequestCommand
    {
    }

    public class MarkProcessedCommand : IRequestCommand
    {
        public int ReportId = 0;
    }
    
    public class ContentListQuery : IRequestQuery<ContentListResult>, IRequest<ContentListResult>
    {
        /// <summary>
        /// Selects reports by id; the result carries only each id with its content.
        /// </summary>
        public int[] ReportIds { get; set; }
    }
    
    public class ContentListResult
    {
        public System.Collections.Generic.IEnumerable<ReportContent> ReportContents { get; set; }
    }
    
    public class ReportContent
    {
        public int ReportId { get; set; }
        public System.String Content { get; set; }
    }
}
