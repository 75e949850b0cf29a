/*
 * ELO login settings. They count as correct only when neither Url nor UserName is null or
 * whitespace; Password and Language are not checked. Url doubles as the info string, and an empty
 * ignore list means every property takes part in comparison.
 */
namespace TelbeNix
{
    public class EloLoginSettings : BaseDMSGeneralSettings
    {
        public string Url { get; set; } = string.Empty;
        public string UserName { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;

        public string Language { get; set; } = string.Empty;
        protected override DMSType OnGetDMSType()
        {
            return DMSType.ELO;
        }
        protected override string OnGetInfoString()
        {
            return Url;
        }

        protected override bool OnGetIsCorrect()
        {
            return !string.IsNullOrWhiteSpace(Url) && !string.IsNullOrWhiteSpace(UserName);
        }

        protected override string[] OnIgnoreCompareProperties()
        {
            return new string[] { };
        }
    }
}
