/*
 * Cell tagged ColumnType.Credit and parsed by DecimalCell; PostingFactory treats a nonzero value
 * as a credit.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class CreditCell : DecimalCell
    {
        public CreditCell(object inputValue) : base(inputValue, ColumnType.Credit)
        {
        }
    }
}
