/*
 * Specializes the XML file list for report files. It gives the report collection as its item type,
 * reads from the configured reports directory, creates TzReportFile instances, and takes the name
 * and version, trimmed, from a data row's name and version columns.
 */
namespace IxtaVik
{
    public class TzReportFiles : TzXMLFiles
    {
        protected override int ItemType
        {
            get
            {
                return (int)TzXMLFileType.ReportCollection;
            }
        }

        protected override TzXMLFile OnCreateInstance(string path)
        {
            return new TzReportFile(path);
        }

        protected override string InitDirectory
        {
            get
            {
                return TzTypesSettings.ReportsPath;
            }
        }

        public override TzNameVersion GetNameVersion(TzDataRow dr)
        {
            // The column keys come from TzRepLanguageFilter, and both values are taken trimmed.
            return new TzNameVersion(
                dr[TzRepLanguageFilter.name].StringTrimValue,
                dr[TzRepLanguageFilter.version].StringTrimValue);
        }
    }

    /// <summary>
    /// Art der XML-Dateiliste (Schlüssel des Caches in TzXMLFiles)
    /// </summary>
    public enum TzXMLFileType
    {
        /// <summary>
        /// ItemType passes these values as integers: ReportCollection is 0 and ClientCollection is
        /// 1.
        /// </summary>
        ReportCollection,
        ClientCollection
    }
}
