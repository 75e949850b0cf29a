/*
 * Concrete document report whose filter and data handling come entirely from the base.
 */
namespace JalraRex
{
    using IxtaVik;
    internal class TzDocumentReport : TzDocumentBaseReport
    {
        internal override TzReportType Type => TzReportType.Document;
    }
}
