/*
 * Lists reconciliation kinds as integer codes, with NONE at -1.
 */
namespace IxtaVik
{
    public enum ReconcilationTypeEnum
    {
        /// <summary>
        /// Negative, so it never equals any of the zero-based kinds.
        /// </summary>
        NONE = -1,
        camt_052 = 0,
        camt_053 = 1,
        camt_054 = 2
    }
}
