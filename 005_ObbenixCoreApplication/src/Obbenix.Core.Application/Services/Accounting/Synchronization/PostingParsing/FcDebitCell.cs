/*
 * Cell tagged ColumnType.FcDebit; a nonzero value sets FcAmount and marks the posting as a debit.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class FcDebitCell : DecimalCell
    {
        public FcDebitCell(object inputValue) : base(inputValue, ColumnType.FcDebit) { }
    }
}
