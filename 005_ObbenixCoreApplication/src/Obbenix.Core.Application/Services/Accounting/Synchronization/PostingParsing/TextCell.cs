/*
 * Free-text cell whose parsing never fails: any input is accepted, and null input leaves the
 * parsed value null.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class TextCell : Cell<string>
    {
        public TextCell(object inputValue) : base(inputValue, ColumnType.Text) { }

        protected override bool TryParse(object inputValue, out string value)
        {
            value = inputValue?.ToString();
            return true;
        }
    }
}
