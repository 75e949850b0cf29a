/*
 * Builds display text for a posting error from a localization key named after its runtime type,
 * adding details when the error has them.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using IxtaVik;

namespace AccountingSynchronization
{
    public static class PostingErrorHelper
    {
        public static string Localize(this IPostingError error)
        {
            // The key comes from the concrete runtime type, so each error class needs its own
            // entry.
            string errorText = TzLocalization.Localize("ID_PostingError_" + error.GetType().Name);

            return error is IPostingErrorWithDetails errorWithDetails ? $"{errorText} {errorWithDetails.ErrorDetails}" : errorText;
        }
    }
}
