/*
 * Cell tagged ColumnType.Currency whose non-blank check comes from CodeCell; it fills
 * Posting.CurrencyCode.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class CurrencyCodeCell : CodeCell
    {
        public CurrencyCodeCell(object inputValue) : base(inputValue, ColumnType.Currency) { }
    }
}
