/*
 * Defines the Priterel profile and its connection settings. The profile creates a
 * PriterelLoginSettings, which holds the server address, credentials and language. It counts as
 * complete only when Url, Login and ServerName all contain non-whitespace text, and it shows Url
 * as its info string.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TelbeNix
{
    public class PriterelDMSSettings : BaseListDMSSettings<PriterelFilesProxySettings>
    {
        override protected IDMSGeneralSettings OnCreateGeneralSettings()
        {
            return new PriterelLoginSettings();
        }
    }

    public class PriterelLoginSettings : BaseDMSGeneralSettings
    {
        /// <summary>
        /// The defaults fill Login, Port, ServerName and Language but not Url, so a new instance
        /// fails OnGetIsCorrect until a Url is entered.
        /// </summary>
        public PriterelLoginSettings()
        {
            Login = "DCIAdmin";
            Port = "23450";
            ServerName = "localhost";
            Language = "de-CH";
        }

        public string Url { get; set; }
        public String ServerName { get; set; }
        public String Port { get; set; }
        public String Login { get; set; }
        public string ProtectionDomain { get; set; } = String.Empty;
        public String Password { get; set; }
        public String Client { get; set; }
        public String Language { get; set; }

        /// <summary>
        /// Unlike ProtectionDomain, which starts as an empty string, this list starts as null.
        /// </summary>
        public List<String> ProtectionDomains { get; set; }

        override protected DMSType OnGetDMSType()
        {
            return DMSType.Priterel;
        }

        override protected bool OnGetIsCorrect()
        {
            return (string.IsNullOrWhiteSpace(this.Url) == false) && (string.IsNullOrWhiteSpace(this.Login) == false) && (string.IsNullOrWhiteSpace(this.ServerName) == false);
        }

        override protected string[] OnIgnoreCompareProperties()
        {
            return new string[] { nameof(this.ProtectionDomains) };
        }

        override protected string OnGetInfoString()
        {
            return this.Url;
        }
    }
}
