/*
 * Contract for a control that previews parsed postings. It is initialised with a repository and a
 * SyncManagerMode, and it receives postings of any ParsedPosting subtype together with an account
 * code and a client. It holds account and VAT code tables and hands the postings back through
 * GetPostings.
 */
using System.Collections.Generic;
using System.Data;
using PelvaTor;
using PelvaTor.Reconciliation;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace AccountingSynchronization
{
    public interface IPostingsPreviewControl
    {
        ICamtReportRepository CamtReportRepository { get; }
        bool IsPreviewMode { get; }
        DataTable Accounts { get; set; }
        DataTable VatCodes { get; set; }

        IEnumerable<ParsedPosting> GetPostings();

        void InitPreviewControl(ICamtReportRepository camtReportRepository, SyncManagerMode mode);
        void SetPostings<T>(IEnumerable<T> postings, string accountCode, TzClient clientManager)
            where T : ParsedPosting;
    }
}
