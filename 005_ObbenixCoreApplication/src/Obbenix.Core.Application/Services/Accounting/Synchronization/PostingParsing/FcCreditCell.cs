/*
 * Cell tagged ColumnType.FcCredit; a nonzero value sets FcAmount and marks the posting as a
 * credit.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class FcCreditCell : DecimalCell
    {
        public FcCreditCell(object inputValue) : base(inputValue, ColumnType.FcCredit) { }
    }
}
