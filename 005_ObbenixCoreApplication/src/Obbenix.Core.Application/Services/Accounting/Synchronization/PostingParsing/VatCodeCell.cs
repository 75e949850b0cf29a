/*
 * Cell tagged ColumnType.VatCode whose non-blank check comes from CodeCell; it fills
 * Posting.VatCode.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class VatCodeCell : CodeCell
    {
        public VatCodeCell(object inputValue) : base(inputValue, ColumnType.VatCode) { }
    }
}
