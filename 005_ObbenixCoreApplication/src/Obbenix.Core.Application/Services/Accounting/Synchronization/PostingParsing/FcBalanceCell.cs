/*
 * Cell tagged ColumnType.FcBalance, parsed by DecimalCell and copied to Posting.FcBalance.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class FcBalanceCell : DecimalCell
    {
        public FcBalanceCell(object inputValue) : base(inputValue, ColumnType.FcBalance) { }
    }
}
