/*
 * Base for code-like string cells: the text is kept untrimmed, null becomes an empty string, and
 * parsing fails when the text is blank.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public abstract class CodeCell : Cell<string>
    {
        public CodeCell(object inputValue, ColumnType type) : base(inputValue, type) { }

        protected override bool TryParse(object inputValue, out string value)
        {
            value = inputValue?.ToString() ?? string.Empty;

            return !string.IsNullOrWhiteSpace(value);
        }
    }
}
