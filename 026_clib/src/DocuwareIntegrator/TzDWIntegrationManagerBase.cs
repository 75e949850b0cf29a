/*
 * Holds the settings for calling a DocuWare web client integration and turns them into a request
 * URL. Generate joins GetMainUrl, which builds the scheme, server, sub-directory, an optional NTLM
 * segment and the organization path, with GetParametersUrl. GetParametersUrl collects the
 * credential, action, file cabinet and query parameters, joins them with '&', and hands them to a
 * DocuwareEncrytedUrlParameter when a passphrase is set. The settings are TzConfigItem properties,
 * so Save can write them through TzConfigManager as XML turned into Base64, and Load reverses
 * that. IsValid should hold before Generate, because the URL code dereferences organization and
 * searchFieldName.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace IxtaVik
{
    [TzCustomConfigClass("Name")]
    public class TzDWIntegrationManagerBase
    {
        protected bool isSchemeHTTPS;
        protected string serverName;
        /// <summary>
        /// Same default that Reset restores; it is the path appended after the server name.
        /// </summary>
        protected string targetDirectory = "DocuWare/Platform/WebClient";
        protected string organization;
        protected string fileCabinetID;
        protected bool attemptWindowsLogin;
        protected string userName;
        protected string password;
        protected string passPhrase;
        protected string searchFieldName;
        /// <summary>
        /// Starts as an empty string rather than null because GetParameters calls Trim on it.
        /// </summary>
        protected string searchFieldValue = string.Empty;
        protected TzDWIntegratorAction action;
        protected TzDWControl field;

        public TzDWIntegrationManagerBase()
        {
        }


        public string Name
        {
            get
            {
                return "DWIntegrator";
            }
        }

        #region Properties

        /// <summary>
        /// Each TzConfigItem property passes straight through to its field, and these properties
        /// are what Save and Load move through TzConfigManager.
        /// </summary>
        [TzConfigItem]
        public bool IsSchemeHTTPS
        {
            get { return this.isSchemeHTTPS; }
            set { this.isSchemeHTTPS = value; }
        }

        [TzConfigItem]
        public string ServerName
        {
            get { return this.serverName; }
            set { this.serverName = value; }
        }

        [TzConfigItem]
        public string SubDirectory
        {
            get { return this.targetDirectory; }
            set { this.targetDirectory = value; }
        }

        [TzConfigItem]
        public string Organization
        {
            get { return this.organization; }
            set { this.organization = value; }
        }

        [TzConfigItem]
        public string FileCabinetID
        {
            get { return this.fileCabinetID; }
            set { this.fileCabinetID = value; }
        }

        [TzConfigItem]
        public bool AttemptWindowsLogin
        {
            get { return this.attemptWindowsLogin; }
            set { this.attemptWindowsLogin = value;  }
        }

        [TzConfigItem]
        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }

        [TzConfigItem]
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        [TzConfigItem]
        public string PassPhrase
        {
            get { return this.passPhrase; }
            set { this.passPhrase = value;  }
        }

        [TzConfigItem]
        public string SearchFieldName
        {
            get { return this.searchFieldName; }
            set { this.searchFieldName = value; }
        }

        [TzConfigItem]
        public string SearchFieldValue
        {
            get { return this.searchFieldValue; }
            set { this.searchFieldValue = value; }
        }

        [TzConfigItem]
        public TzDWIntegratorAction Action
        {
            get { return this.action; }
            set { this.action = value; }
        }

        [TzConfigItem]
        public TzDWControl Field
        {
            get { return this.field; }
            set { this.field = value; }
        }

        #endregion Properties

        /// <summary>
        /// Die Anbindung an DocuWare ist eingerichtet: alle Angaben für den Aufruf des Web-Clients sind gesetzt.
        /// </summary>
        public bool IsIntegrated
        {
            get { return IsValid; }
        }

        /// <summary>
        /// Das Feld der Maske, dessen Wert in DocuWare gesucht wird (die Rechnungsnummer oder der Barcode).
        /// </summary>
        public TzDWControl InvoiceControl
        {
            get { return this.field; }
        }

        /// <summary>
        /// Übernimmt den Suchwert aus den Feldern der Maske; die Basis kennt keine Felder (die Ableitung des Clients
        /// verbindet die Textfelder der Buchungsmaske).
        /// </summary>
        public virtual void Processing()
        {
        }

        /// <summary>
        /// Only the five settings the URL cannot do without are required; credentials and
        /// passphrase may stay empty, since GetParameters and GetParametersUrl skip them when
        /// empty.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return  !string.IsNullOrEmpty(SubDirectory) &&
                        !string.IsNullOrEmpty(ServerName) &&
                        !string.IsNullOrEmpty(Organization) &&
                        !string.IsNullOrEmpty(SearchFieldName) &&
                        !string.IsNullOrEmpty(FileCabinetID);
            }
        }

		/// <summary>
		/// Plain concatenation works because CombineUrl leaves no trailing slash and the parameter
		/// part begins with '?'.
		/// </summary>
		public string Generate()
		{
			return GetMainUrl() + GetParametersUrl();
		}

		public bool Load(string strValue)
		{
            // A null or empty input returns false without parsing, and any exception, such as
            // input that is not valid Base64, also yields false instead of propagating.
            try
            {
                bool result = false;

                if (string.IsNullOrEmpty(strValue))
                    return result;

                // Mirrors Save step for step: Base64 back to bytes, then bytes to text with the
                // same Encoding.Default.
                byte[] data = System.Convert.FromBase64String(strValue);
                string plainText = Encoding.Default.GetString(data);

                TzConfigManager configManager = new TzConfigManager();
                // Properties are overwritten only when the XML parses; otherwise the current
                // settings stay as they were.
                if (configManager.LoadXmlString(plainText))
                {
                    configManager.LoadItem(this);
                    result = true;
                }

                return result;
            }
            catch (Exception)
            {
                return false;
            }
		}

		public string Save()
		{
			TzConfigManager configManager = new TzConfigManager();
			configManager.SaveItem(this);
			string configString = configManager.XmlString;

			// Encoding.Default here must match the decoding in Load for a saved string to read
			// back the same.
			return System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(configString));
		}

        /// <summary>
        /// Restores the values the field initializers give, and sets the action to OPEN and the
        /// field to barCode explicitly.
        /// </summary>
        public void Reset()
        {
            isSchemeHTTPS = false;
            serverName = null;
            targetDirectory = "DocuWare/Platform/WebClient";
            organization = null;
            fileCabinetID = null;
            attemptWindowsLogin = false;
            userName = null;
            password = null;
            passPhrase = null;
            searchFieldName = null;
            searchFieldValue = string.Empty;
            action = TzDWIntegratorAction.OPEN;
            field = TzDWControl.barCode;
        }

        public string GetMainUrl()
        {
            string url = string.Format("{0}://{1}", isSchemeHTTPS ? "https" : "http", serverName);

            url = CombineUrl(url, targetDirectory);

            // The NTLM segment goes between the sub-directory and the organization only when
            // Windows login is requested.
            if (attemptWindowsLogin)
                url = CombineUrl(url, "NTLM");

            // Spaces in the organization become %20 and other characters pass unchanged; a null
            // organization throws here, which IsValid rules out.
            url = CombineUrl(url, string.Format("{0}/Integration", organization.Replace(" ", "%20")));

            return url;
        }

        public List<DocuwareUrlParameter> GetParameters()
        {
            // The credential entry is null when no user name is set, so the list can hold a null
            // item that GetParametersString skips. The query entry is built as [NAME]=value, with
            // the name trimmed and upper-cased and the value trimmed: a search field name '
            // invoice ' and value ' 42 ' give [INVOICE]=42.
            List<DocuwareUrlParameter> parameters = new List<DocuwareUrlParameter>
			{
				string.IsNullOrEmpty(userName) ? null : new DocuwareCredentialUrlParameter(userName, password),
				new DocuwareActionUrlParameter(action),
				new DocuwareFileCabinetUrlParameter(fileCabinetID),
				new DocuwareQueryUrlParameter(string.Format("[{0}]={1}", searchFieldName.Trim().ToUpper(), searchFieldValue.Trim())),
			};

            return parameters;
        }

        public string GetParametersString()
        {
            var parameters = new List<string>();
            foreach(DocuwareUrlParameter parameter in GetParameters())
            {
                if (parameter != null)
                    parameters.Add(parameter.GetUrlString());
            }
            // Entries keep list order: credential, action, file cabinet, query.
            return string.Join("&", parameters.ToArray());
        }

        public string GetParametersUrl()
        {
            // Without a passphrase the joined parameters follow the '?' directly; with one, the
            // whole joined string is handed with passPhrase to DocuwareEncrytedUrlParameter and
            // only its URL string follows the '?'.
            if (string.IsNullOrEmpty(passPhrase))
                return "?" + GetParametersString();
            DocuwareUrlParameter uerlParameter = new DocuwareEncrytedUrlParameter(GetParametersString(), passPhrase);
            return "?" + uerlParameter.GetUrlString();
        }

        #region Private Members

        /// <summary>
        /// Trims the facing ends of both parts so exactly one joining slash remains, including when
        /// a part carries repeated slashes: 'a//' and '/b' give 'a/b'.
        /// </summary>
        private string CombineUrl(string uri1, string uri2)
        {
            uri1 = uri1.TrimEnd('/');
            uri2 = uri2.TrimStart('/');
            return string.Format("{0}/{1}", uri1, uri2);
        }

        private string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        #endregion
    }
}
