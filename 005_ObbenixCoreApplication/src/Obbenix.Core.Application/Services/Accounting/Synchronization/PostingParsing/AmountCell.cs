/*
 * Cell tagged ColumnType.Amount; its decimal parsing is inherited unchanged from DecimalCell.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class AmountCell : DecimalCell
    {
        public AmountCell(object inputValue) : base(inputValue, ColumnType.Amount) { }
    }
}
