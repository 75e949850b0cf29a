/*
 * Priterel login settings with server, port, login, client, language and protection domain fields.
 * The constructor presets login, port, server and language, but Url stays unset, so IsCorrect is
 * false until Url is filled.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace TelbeNix
{
    public class PriterelLoginSettings : BaseDMSGeneralSettings
    {
        public string ProtectionDomain { get; set; } = string.Empty;

        /// <summary>
        /// The initializer for ProtectionDomain runs before this body; these four defaults are
        /// assigned afterwards.
        /// </summary>
        public PriterelLoginSettings()
        {
            Login = "DCIAdmin";
            // Port is held as text, not a number.
            Port = "23450";
            ServerName = "localhost";
            Language = "de-CH";
        }

        public string Url { get; set; }

        public string ServerName { get; set; }

        public string Port { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        public string Client { get; set; }

        public string Language { get; set; }

        public List<string> ProtectionDomains { get; set; }

        protected override DMSType OnGetDMSType()
        {
            return DMSType.Priterel;
        }

        protected override bool OnGetIsCorrect()
        {
            return !string.IsNullOrWhiteSpace(Url) && !string.IsNullOrWhiteSpace(Login) && !string.IsNullOrWhiteSpace(ServerName);
        }

        /// <summary>
        /// Only the list property ProtectionDomains is skipped by name; the single ProtectionDomain
        /// still takes part in comparison.
        /// </summary>
        protected override string[] OnIgnoreCompareProperties()
        {
            return new string[] { "ProtectionDomains" };
        }
        protected override string OnGetInfoString()
        {
            return Url;
        }

    }
}
