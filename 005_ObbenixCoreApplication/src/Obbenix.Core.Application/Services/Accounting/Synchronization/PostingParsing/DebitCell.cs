/*
 * Cell tagged ColumnType.Debit and parsed by DecimalCell; PostingFactory treats a nonzero value as
 * a debit.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class DebitCell : DecimalCell
    {
        public DebitCell(object inputValue) : base(inputValue, ColumnType.Debit) { }
    }
}
