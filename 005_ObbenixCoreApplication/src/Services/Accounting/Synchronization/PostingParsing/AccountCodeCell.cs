/*
 * Cells for the account, currency and VAT code columns. Each one only sets its ColumnType and
 * relies on CodeCell, which treats blank input as invalid.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing
{
    public class AccountCodeCell : CodeCell
    {
        public AccountCodeCell(object inputValue) : base(inputValue, ColumnType.AccountCode)
        {
        }
    }
    public class CurrencyCodeCell : CodeCell
    {
        public CurrencyCodeCell(object inputValue) : base(inputValue, ColumnType.CurrencyCode)
        {
        }
    }
    public class VatCodeCell : CodeCell
    {
        public VatCodeCell(object inputValue) : base(inputValue, ColumnType.VatCode)
        {
        }
    }
}
