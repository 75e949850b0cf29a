/*
 * Report operations: design, export, print, page-count queries and updates, and file preview.
 */
namespace IxtaVik
{
    public enum TzReportPrintAction
    {
        Design,
        Export,
        Print,
        GetPageCount,
        SetPageCountFirst,
        SetPageCount,
        PreviewLLFile
    }
}
