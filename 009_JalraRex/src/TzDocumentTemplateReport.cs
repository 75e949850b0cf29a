/*
 * Document-template report, marked as a singleton, that always shows its properties.
 */
namespace JalraRex
{
    using IxtaVik;
    internal class TzDocumentTemplateReport : TzDocumentBaseReport
    {
        internal override TzReportType Type => TzReportType.DocumentTemplate;

        internal override bool Singleton => true;
        
        internal override bool AlwaysShowProperties => true;
        
    }
}
