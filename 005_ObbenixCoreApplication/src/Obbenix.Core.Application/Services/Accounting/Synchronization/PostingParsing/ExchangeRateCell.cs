/*
 * Decimal cell for exchange rates; it overrides DecimalNumbers with 6, unlike the other
 * DecimalCell subclasses shown.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class ExchangeRateCell : DecimalCell
    {
        protected override int DecimalNumbers => 6;

        public ExchangeRateCell(object inputValue) : base(inputValue, ColumnType.ExchangeRate) { }
    }
}
