/*
 * Names two bank sync stages, each tagged with a display text prefix.
 */
namespace IxtaVik
{
    public enum TzBankSyncProcessState
    {
        [TzLocalization(282014, "Downloading file: ", null)]
        Download,
        [TzLocalization(282015, "Preparing file: ", null)]
        Prepare
    }
}
