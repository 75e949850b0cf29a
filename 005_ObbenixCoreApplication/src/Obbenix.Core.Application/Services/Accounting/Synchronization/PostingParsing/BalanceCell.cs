/*
 * Cell tagged ColumnType.Balance, parsed as a decimal by DecimalCell; PostingFactory copies it to
 * Posting.Balance.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class BalanceCell : DecimalCell
    {
        public BalanceCell(object inputValue) : base(inputValue, ColumnType.Balance) { }
    }
}
