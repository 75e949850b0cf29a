/*
 * Cell tagged ColumnType.AccountCode whose text parsing and blank check come from CodeCell.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class AccountCodeCell : CodeCell
    {
        public AccountCodeCell(object inputValue) : base(inputValue, ColumnType.AccountCode) { }


    }
}
