/*
 * Cell tagged ColumnType.FcAmount; its sign sets the side in PostingFactory when no debit or
 * credit columns exist.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class FcAmountCell : DecimalCell
    {
        public FcAmountCell(object inputValue) : base(inputValue, ColumnType.FcAmount) { }
    }
}
