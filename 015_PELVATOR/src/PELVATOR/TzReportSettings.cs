/*
 * Holds three path strings for import and export, each initialised to empty rather than null.
 */
namespace PelvaTor
{
    using IxtaVik;

    [TzConfigClass]
    public class TzReportSettings
    {
        public string importPath = string.Empty;
        public string exportPath = string.Empty;
        public string exportToPath = string.Empty;

        public TzReportSettings()
        {
        }
    }
}
