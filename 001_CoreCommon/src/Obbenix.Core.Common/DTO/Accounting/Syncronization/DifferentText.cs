/*
 * Represents a mismatch between a source and a target text value, always reported with the WARNING
 * state.
 */
namespace Obbenix.Core.Common.DTO.Accounting.Syncronization
{
    public class DifferentText : CompareError<string>
    {
        public DifferentText(string sourceValue, string targetValue) : base(sourceValue, targetValue)
        {
        }

        /// <summary>
        /// Fixed for every instance, whatever the two compared strings are.
        /// </summary>
        public override PostingErrorState State => PostingErrorState.WARNING;
    }
}
