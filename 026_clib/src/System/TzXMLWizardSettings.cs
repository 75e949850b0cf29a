/*
 * Holds the settings for a backup and restore wizard, adding wizard flags, paths, a tag and file
 * deleter settings to the inherited client manager settings. Public fields without XmlIgnore are
 * saved by XmlSerializer, while LogManager, Silent, WizardType and the registry key stay in memory
 * only. The Init overloads lay caller values, such as parsed arguments, over the defaults or the
 * loaded values. ToString turns the current state back into an argument string using the same
 * switches.
 */
using Microsoft.Win32;
using System;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using PelriDor;
using IxtaVik;

namespace TelbeNix
{
    /// <summary>
    /// TzXMLWizardSettings
    /// </summary>
    public class TzXMLWizardSettings: TzClientManagerSettings
    {
        /// <summary>
        /// LogManager
        /// </summary>
        [XmlIgnore]
        public TzLogManager LogManager;

        /// <summary>
        /// Auto start
        /// </summary>
        public bool Auto;

        /// <summary>
        /// Silent
        /// </summary>
        [XmlIgnore]
        public bool Silent;

        /// <summary>
        /// Force start
        /// </summary>
        public bool Force;

        /// <summary>
        /// Use zip archive
        /// </summary>
        public bool UseZIPArchive;

        /// <summary>
        /// Delete files on restore
        /// </summary>
        public bool DeleteFiles;

        /// <summary>
        /// Specifies the wizard type.
        /// </summary>
        [XmlIgnore]
        public TzXMLWizardType WizardType = TzXMLWizardType.Backup;

        /// <summary>
        /// Use date folder
        /// </summary>
        public bool UseDateFolder = true;

        /// <summary>
        /// Save or load current template file name 
        /// </summary>
        public string TemplateName = string.Empty;

        /// <summary>
        /// Tag
        /// </summary>
        public string Tag = string.Empty;

        /// <summary>
        /// Specifies backup path
        /// </summary>
        public string BackupPath = string.Empty;

        /// <summary>
        /// The File Deleter settings.
        /// </summary>
        public TzFileDeleterSettings DeleterSettings = new TzFileDeleterSettings();

        /// <summary>
        /// The registry key name.
        /// </summary>
        [XmlIgnore]
        private string m_REG_KEY = "Software\\Obbenix Software\\Obbenix\\Obbenix XML Wizard"; // Non-localized static text

        /// <summary>
        /// ConstructorEx
        /// </summary>
        public TzXMLWizardSettings()
            : base() { }

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="reg_key">reg_key</param>
        /// <param name="wizardType">wizardType</param>
        /// <param name="server">server</param>
        /// <param name="login">login</param>
        /// <param name="pass">pass</param>
        /// <param name="passkey">passkey</param>
        /// <param name="useSSL">useSSL</param>
        /// <param name="certThumbPrint">certThumbPrint</param>
        /// <param name="backupPath">backupPath</param>
        /// <param name="temaplateName">temaplateName</param>
        /// <param name="useDateFolder">useDateFolder</param>
        /// <param name="systemLogin">systemLogin</param>
        /// <param name="auto">auto</param>
        /// <param name="silent">silent</param>
        /// <param name="useZIP">useZIP</param>
        /// <param name="force">force</param>
        /// <param name="deleteFiles">deleteFiles</param>
        /// <param name="tag">tag</param>
        public void Init(string reg_key, TzXMLWizardType? wizardType, string server, string login, string pass, string passkey, bool useSSL, string certThumbPrint, string backupPath, string temaplateName, bool useDateFolder, bool systemLogin, bool auto, bool silent, bool useZIP, bool force, bool deleteFiles, string tag)
        {
            // A null reg_key keeps the current key, but an empty string replaces it.
            if (reg_key != null)
            {
                this.m_REG_KEY = reg_key;
            }

            // A null or NONE wizard type keeps the current type, which is Backup unless something
            // set it earlier.
            if (wizardType != null && wizardType != TzXMLWizardType.NONE)
            {
                WizardType = wizardType.Value;
            }

            // PassKey must be set before the login checks below, because UsePassKey reads PassKey
            // and decides which branch runs.
            if (passkey != null)
            {
                PassKey = passkey;
            }

            // In pass key mode only the system login flag is applied; the login and password
            // arguments are ignored.
            if (this.UsePassKey & systemLogin)
            {
                this.IsSysLogin = systemLogin;
            }

            // The login branch runs only without a pass key and with a non-null login, so a
            // password given without a login is dropped.
            if (!this.UsePassKey && login != null)
            {
                LoginName = login;
                if (pass != null)
                {
                    Password = pass;
                }

                if (systemLogin)
                {
                    this.IsSysLogin = systemLogin;
                }
            }

            // Each bool argument acts as a switch that can only turn a flag on. A false argument
            // leaves an earlier true value in place, so a UseSSL loaded as true stays true when
            // useSSL is false.
            if (useSSL)
            {
                UseSSL = useSSL;
            }

            // Unlike the other strings, an empty thumbprint is also skipped, while an empty
            // server, backup path or template name still overwrites the current value.
            if (!string.IsNullOrEmpty(certThumbPrint))
            {
                CertThumbprint = certThumbPrint;
            }

            if (server != null)
            {
                ServerAddress = server;
            }

            if (backupPath != null)
            {
                BackupPath = backupPath;
            }

            if (temaplateName != null)
            {
                TemplateName = temaplateName;
            }
            

            if (auto)
            {
                Auto = auto;
            }

            if (silent)
            {
                Silent = silent;
            }

            // UseDateFolder defaults to true, so only false is applied. This matches the -nodsf
            // switch in ToString.
            if (!useDateFolder)
            {
                UseDateFolder = useDateFolder;
            }

            if (useZIP)
            {
                UseZIPArchive = useZIP;
            }

            if (force)
            {
                Force = force;
            }

            if (deleteFiles)
            {
                DeleteFiles = deleteFiles;
            }

            if (tag != null)
            {
                Tag = tag;
            }
        }

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="reg_key">reg_key</param>
        /// <param name="wizardType">wizardType</param>
        public void Init(string reg_key, TzXMLWizardType wizardType)
        {
            // Unlike the long overload, this one assigns both values without checks, including a
            // null key or NONE.
            this.m_REG_KEY = reg_key;
            this.WizardType = wizardType;
        }

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="reg_key">reg_key</param>
        public void Init(string reg_key)
        {
            // Assigns without a null check, so null replaces the default key.
            this.m_REG_KEY = reg_key;
        }

        /// <summary>
        /// Indicates if manager starts immediatly.
        /// </summary>
        public bool AutoStart
        {
            // Silent also counts as an automatic start, so a silent run never waits for the user
            // to start it.
            get { return Auto || Silent; }
        }

        /// <summary>
        /// Indicates if pass key is used for the login
        /// </summary>
        public bool UsePassKey
        {
            // The value is worked out on every call and not stored. An empty PassKey counts as no
            // pass key, so the login and password are used instead.
            get { return !string.IsNullOrEmpty(PassKey); }
        }

        /// <summary>
        /// Exchange settings type
        /// </summary>
        public override SettingsKind Type
        {
            get
            {
                return SettingsKind.SUI;
            }
        }

        /// <summary>
        /// The path to the settings file.
        /// </summary>
        protected override string SettingsPath
        {
            get { return TzTypesSettings.ObbenixXMLWizardSettingsXML; }
        }

        /// <summary>
        /// The current application login name.
        /// </summary>
        public override string LoginApp
        {
            get { return "XML Wizard"; }
        }

        /// <summary>
        /// The application ID.
        /// </summary>
        protected override Guid ID
        {
            // Builds a new Guid from the same fixed text on each call, so callers always get an
            // equal value.
            get { return new Guid("8598DA3B-BACA-4783-A9BF-2EA06042BCED"); }
        }

        /// <summary>
        /// The registry key name.
        /// </summary>
        protected override string REG_KEY
        {
            // Returns the key set by the most recent Init call, or the default held in m_REG_KEY.
            get { return this.m_REG_KEY; }
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            // Only Backup and Restore add a mode switch; any other type leaves the mode out of the
            // string.
            switch (WizardType)
            {
                case TzXMLWizardType.Backup:
                    result.Append("-backup ");
                    break;
                case TzXMLWizardType.Restore:
                    result.Append("-restore ");
                    break;
            }

            // The server is always written, so an empty address comes out as -server="".
            result.Append(string.Format("-server=\"{0}\" ", ServerAddress));

            // Pass key and login credentials are exclusive here, mirroring the branches in Init: a
            // pass key hides the login and password.
            if (UsePassKey)
            {
                result.Append(string.Format("-passkey=\"{0}\" ", PassKey));
            }
            else
            {
                result.Append(string.Format("-login=\"{0}\" ", LoginName));
                result.Append(string.Format("-password=\"{0}\" ", Password));
            }

            if (UseSSL)
            {
                result.Append("-ssl ");
            }

            // A thumbprint is written only together with -ssl, even if CertThumbprint is set while
            // SSL is off.
            if (UseSSL && !string.IsNullOrEmpty(CertThumbprint))
            {
                result.Append(string.Format("-certThumbPrint=\"{0}\" ", CertThumbprint));
            }

            if (IsSysLogin)
            {
                result.Append("-sl ");
            }

            // The folder is always written, even when it is empty.
            result.Append(string.Format("-folder=\"{0}\" ", BackupPath));

            if (!string.IsNullOrEmpty(TemplateName))
            {
                result.Append(string.Format("-template=\"{0}\" ", TemplateName));
            }

            // The switch is written only when date folders are off, because on is the default.
            if (!UseDateFolder)
            {
                result.Append("-nodsf ");
            }

            if (Auto)
            {
                result.Append("-auto ");
            }

            // Silent is not saved to XML, but it is still written here, so a run started from this
            // string keeps it.
            if (Silent)
            {
                result.Append("-silent ");
            }

            if (UseZIPArchive)
            {
                result.Append("-zip ");
            }

            if (Force)
            {
                result.Append("-force ");
            }

            if (DeleteFiles)
            {
                result.Append("-delete ");
            }

            if (!string.IsNullOrEmpty(Tag))
            {
                result.Append(string.Format("-tag=\"{0}\" ", Tag));
            }

            // Each token ends with a space, and Trim removes the last one. For example, Backup
            // with server "s", pass key "k" and an empty folder gives -backup -server="s"
            // -passkey="k" -folder="".
            return result.ToString().Trim();
        }
    }
}
