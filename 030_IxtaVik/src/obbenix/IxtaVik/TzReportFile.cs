/*
 * Represents one report XML file. The file whose path matches the configured reports file name
 * counts as the default; it reports an empty Name and displays as the localized "None". Reading
 * the version is delegated to TzVersionUtils.GetReportVersion.
 */
namespace IxtaVik
{
    public class TzReportFile : TzXMLFile
    {
        public TzReportFile(string filePath) : base(filePath, TzFileEnum.ReportXML)
        {
        }

        public override bool OnGetVersion(string filePath, out TzNameVersion version)
        {
            return TzVersionUtils.GetReportVersion(filePath, out version);
        }

        public override string DisplayName
        {
            get
            {
                // Name is empty exactly for the default file, so this check is the default-file
                // test seen from DisplayName.
                if (this.Name == string.Empty)
                {
                    return TzLocalization.CreateText(532800, "None");
                }
                return base.DisplayName;
            }
        }

        public override string Name
        {
            get
            {
                if (!this.IsDefault)
                {
                    return base.Name;
                }
                return string.Empty;
            }
        }

        public override bool IsDefault
        {
            get
            {
                // Both sides are upper-cased and trimmed, so " reports.xml " and "REPORTS.XML"
                // count as equal.
                return (this.FilePath.ToUpper().Trim() == TzTypesSettings.ReportsFileName.ToUpper().Trim());
            }
        }
    }
}
