/*
 * M-Files login settings. They are correct when Url and User are both non-blank, and
 * WithWindowsAuthentication plays no part in that check. Url is the info string, and nothing is
 * excluded from comparison.
 */
using IxtaVik;

namespace TelbeNix
{
    public class MFilesLoginSettings : BaseDMSGeneralSettings
    {
        public string Url { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public bool WithWindowsAuthentication { get; set; }

        protected override DMSType OnGetDMSType()
        {
            return DMSType.MFiles;
        }
        protected override string OnGetInfoString()
        {
            return Url;
        }

        protected override bool OnGetIsCorrect()
        {
            return !string.IsNullOrWhiteSpace(Url) && !string.IsNullOrWhiteSpace(User);
        }

        protected override string[] OnIgnoreCompareProperties()
        {
            return new string[] { };
        }
    }
}
