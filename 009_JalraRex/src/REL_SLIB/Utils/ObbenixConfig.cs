/*
 * Reads and writes per-client configuration stored as a zipped set of named byte parts in the
 * defaultValue column of the IsDefault table, with one row per client ID. GetConfig and
 * SaveClientConfig select that row through TzDBManager. ExtractConfigString unzips the stored
 * bytes and decodes one named part, DATA by default, as UTF-8. SaveClientConfig replaces a single
 * part and writes the re-zipped dictionary back. The remaining helpers work only on XML text: they
 * read the Version and DMSManagerSettings values, or edit a CustomSettings document whose child
 * elements each hold one named setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using IxtaVik;
using IxtaVik.Interfaces;

namespace JalraRex.Utils
{
    /// <summary>
    /// Static configuration helper class
    /// </summary>
    public static class ConfigHelper
    {
        /// <summary>
        /// Get the version number of the client config XML string
        /// </summary>
        public static int GetClientConfigVersion(string configString)
        {
            // Blank input gives 0, the same result as a missing node or an unparsable value.
            if (string.IsNullOrWhiteSpace(configString)) return 0;

            var retValue = 0;

            // Every exception is swallowed, so malformed XML also yields 0.
            try
            {
                var xml = new XmlDocument();
                xml.LoadXml(configString);

                // The path expects a root ObbenixConfig element with a child element literally
                // named PelvaTor.TzClientConfig.
                var node = xml.SelectSingleNode("/ObbenixConfig/PelvaTor.TzClientConfig/Version");
                if (node != null)
                {
                    // A missing value attribute makes the indexer return null, so .Value throws
                    // and the catch returns 0; a non-numeric value leaves retValue at 0.
                    int.TryParse(node.Attributes["value"].Value, out retValue);
                }
            }
            catch
            {
                
            }

            return retValue;
        }

        /// <summary>
        /// Get the Obbenix client configs
        /// </summary>
        public static TzCommandError GetConfig(TzNetClient TZ_CI, out string configString, string configName = "", int clientId = -1, bool returnErrorWhenNotExists = false)
        {
            configString = string.Empty;

            // -1 is the sentinel for "use the calling connection's own client".
            if (clientId == -1)
            {
                clientId = TZ_CI.ClientID;
            }

            var manager = new TzDBManager(TZ_CI, false) {Table = TzTable.IsDefault};
            // Only the defaultValue column is selected, because that single blob holds every
            // config part.
            manager.SelFlt = manager.SelFlt.Empty|TzIsDefaultFilter.defaultValue;
            manager.Criteria.Add(TzIsDefaultFilter.clientID, TzSQLOperator.Equ, clientId);

            var err = manager.dbSelect(out TzDataTable dt);
            if (err != TzCommandError.none)
            {
                return err;
            }
            // Return an error, if client not found 
            if (dt.Rows.Count == 0)
            {
                // Lets callers tell a missing client row apart from an existing client with no
                // config; by default both return none with an empty string.
                if (returnErrorWhenNotExists)
                {
                    return TzCommandError.RecordNotExists;
                }
                // No error, but return an empty string
                return TzCommandError.none;
            }

            // Only the first matching row is read.
            configString = ExtractConfigString(dt, configName);

            return TzCommandError.none;
        }

        /// <summary>
        /// Extract Obbenix client config
        /// </summary>
        public static string ExtractConfigString(TzDataTable dt, string configName = "")
        {
            var hideAsserts = false;
            var configString = string.Empty;

            hideAsserts = true;

            // An empty table gives an empty string, and only row 0 is used.
            if (dt.Rows.Count > 0)
            {
                configString = ExtractConfigString(dt.Rows[0][TzIsDefaultFilter.defaultValue].BytesValue, hideAsserts, configName);

            }

            return configString;
        }

        /// <summary>
        /// Extract Obbenix client config
        /// </summary>
        public static string ExtractConfigString(byte[] config, bool hideAssert = false, string configName = "")
        {
            // A blank name falls back to the DATA part, which is the name ZipDefaultConfigString
            // writes.
            if (string.IsNullOrWhiteSpace(configName))
                configName = TzConfigFileParts.DATA.ToString();

            // Corrupt or null bytes make unzipping throw and return an empty string, so callers
            // cannot tell a failed unzip from a missing part.
            try
            {
                if (TzUtils.UnZipWithNames((int)TzTypesSettings.CompressionLevel, config)
                        .TryGetValue(configName, out var bytes))
                {
                    // UTF-8 matches the encoding used by ZipDefaultConfigString and
                    // SaveClientConfig.
                    return Encoding.UTF8.GetString(bytes);
                }
            }

            catch (Exception)
            {
                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds an archive with the single DATA part, which ExtractConfigString reads back when
        /// called with a blank name.
        /// </summary>
        public static byte[] ZipDefaultConfigString(string configString)
        {
            return TzUtils.ZipWithNames((int)TzTypesSettings.CompressionLevel, new Dictionary<string,byte[]>(){{TzConfigFileParts.DATA.ToString(),Encoding.UTF8.GetBytes(configString)}});
        }

        /// <summary>
        /// Save client config
        /// </summary>
        public static TzCommandError SaveClientConfig(INetClient TZ_CI, string configString, int clientId = -1, string configName = "")
        {
            if (string.IsNullOrWhiteSpace(configName))
                configName = TzConfigFileParts.DATA.ToString();

            // As in GetConfig, -1 means the caller's own client.
            if (clientId == -1)
            {
                clientId = TZ_CI.ClientID;
            }

            var manager = new TzDBManager(TZ_CI, false);
            manager.Table = TzTable.IsDefault;
            manager.SelFlt = manager.SelFlt.Empty|TzIsDefaultFilter.defaultValue;
            manager.Criteria.Add(TzIsDefaultFilter.clientID, TzSQLOperator.Equ, clientId);

            var err = manager.dbSelect(out TzDataTable dt);
            if (err != TzCommandError.none)
            {
                return err;
            }

            // Unlike GetConfig, a missing row is always an error, because this method only updates
            // and never inserts.
            if (dt.Rows.Count == 0)
            {
                return TzCommandError.RecordNotExists;
            }

            // ein neuer Mandant hat noch keine gespeicherte Konfiguration: die Teile beginnen leer
            byte[] stored = dt.Rows[0][TzIsDefaultFilter.defaultValue].BytesValue;
            // Parts already stored are kept, so saving part A leaves part B untouched; an empty or
            // null blob starts from an empty dictionary.
            var config = stored == null || stored.Length == 0
                ? new Dictionary<string, byte[]>()
                : TzUtils.UnZipWithNames((int)TzTypesSettings.CompressionLevel, stored);
            
            // The indexer overwrites an existing part of that name or adds a new one.
            config[configName] = Encoding.UTF8.GetBytes(configString);

            manager.Table = TzTable.IsDefault;
            // The whole dictionary is zipped again, so the written blob contains every part, not
            // just the edited one.
            manager.DataRow[TzIsDefaultFilter.defaultValue].Value = TzUtils.ZipWithNames((int) TzTypesSettings.CompressionLevel,config);

            manager.UpdFlt = manager.UpdFlt.Empty|TzIsDefaultFilter.defaultValue;
            manager.Criteria.Add(TzIsDefaultFilter.clientID, TzSQLOperator.Equ, clientId);

            err = manager.dbUpdate();
            if (err != TzCommandError.none)
            {
                return err;
            }

            return TzCommandError.none;
        }

        /// <summary>
        /// Returns null for blank input, a missing node or malformed XML, and otherwise returns the
        /// raw value attribute.
        /// </summary>
        public static string GetDMSSettings(string configString)
        {
            if (string.IsNullOrWhiteSpace(configString))
            {
                return null;
            }

            try
            {
                var xml = new XmlDocument();
                xml.LoadXml(configString);

                var node = xml.SelectSingleNode("/ObbenixConfig/PelvaTor.TzClientConfig/DMSManagerSettings");
                if (node != null)
                {
                    return node.Attributes["value"].Value;
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Reads the DATA part of a zipped blob, then parses it like the string overload; a missing
        /// or unreadable part gives null.
        /// </summary>
        public static string GetDMSSettings(byte[] config)
        {
            var configString = ExtractConfigString(config);
            if (string.IsNullOrWhiteSpace(configString))
            {
                return null;
            }

            return GetDMSSettings(configString);
        }

        // Custom Settings
        private const string prefix = "OBBENIX_SETTINS_PREFIX";
        /// <summary>
        /// Setting names that start with a digit get the prefix above, because XML element names
        /// cannot begin with a digit.
        /// </summary>
        private const string CustomSettingsNodeName = "CustomSettings";
        
        /// <summary>
        /// Returns new XML text containing the stored setting; the input string is not changed, and
        /// malformed input throws XmlException from LoadXml.
        /// </summary>
        public static string SaveCustomSettings(string configString, string settingsName, string settings)
        {
            settingsName = EscapeName(settingsName);

            var doc = new XmlDocument();

            if (!string.IsNullOrWhiteSpace(configString))
            {
                doc.LoadXml(configString);
            }

            var customSettingsNode = doc.SelectSingleNode("/" + CustomSettingsNodeName);

            // If the root is not CustomSettings, RemoveAll discards the entire existing document.
            // For example, "<Other/>" becomes "<CustomSettings><x>v</x></CustomSettings>".
            if (customSettingsNode == null)
            {
                customSettingsNode = doc.CreateElement(CustomSettingsNodeName);
                doc.RemoveAll();
                doc.AppendChild(customSettingsNode);
            }

            // The element indexer returns the first child element with that name, so a repeated
            // save updates it rather than adding a duplicate.
            var currentSettingNode = customSettingsNode[settingsName];
            if (currentSettingNode == null)
            {
                currentSettingNode = doc.CreateElement(settingsName);

                customSettingsNode.AppendChild(currentSettingNode);
            }
            // InnerText escapes markup, so the setting is stored as text even if it contains XML.
            currentSettingNode.InnerText = settings;
            
            return doc.InnerXml;
        }


        /// <summary>
        /// A missing root or setting throws ObbenixException with SettingNotFound; a blank
        /// configString yields an empty document and throws at the root check.
        /// </summary>
        public static string DeleteCustomSettings(string configString, string settingsName)
        {
            settingsName = EscapeName(settingsName);

            var doc = new XmlDocument();

            if (!string.IsNullOrWhiteSpace(configString))
            {
                doc.LoadXml(configString);
            }

            var customSettingsNode = doc.SelectSingleNode("/" + CustomSettingsNodeName);

            if (customSettingsNode == null)
            {
                throw new ObbenixException("Custom Settings not found", TzCommandError.SettingNotFound);
            }

            var currentSettingsNode = customSettingsNode[settingsName];
            if (currentSettingsNode == null)
            {
                throw new ObbenixException("Settings '" + settingsName + "' in Custom Settings not found", TzCommandError.SettingNotFound);
            }
            customSettingsNode.RemoveChild(currentSettingsNode);
            return doc.InnerXml;
        }

        /// <summary>
        /// Blank config returns an empty string, while a missing setting returns null, so callers
        /// can tell "no config" from "no such setting".
        /// </summary>
        public static string GetCustomSettings(string configString, string settingsName)
        {
            settingsName = EscapeName(settingsName);

            if (string.IsNullOrWhiteSpace(configString))
            {
                return string.Empty;
            }

            var doc = new XmlDocument();
            doc.LoadXml(configString);
            var settingsNode = doc.SelectSingleNode("/" + CustomSettingsNodeName + "/" + settingsName);

            if (settingsNode == null)
            {
                return null;
            }

            return settingsNode.InnerText ?? string.Empty;
        }

        /// <summary>
        /// Names come back with the digit prefix removed and in document order; blank config or a
        /// missing root gives an empty array.
        /// </summary>
        public static string[] GetCustomSettingsNames(string configString)
        {
            if (string.IsNullOrWhiteSpace(configString))
            {
                return Array.Empty<string>();
            }

            var doc = new XmlDocument();
            doc.LoadXml(configString);
            var customSettingsNode = doc.SelectSingleNode("/" + CustomSettingsNodeName);

            if (customSettingsNode == null)
            {
                return Array.Empty<string>();
            }

            var result = new List<string>();
            foreach (XmlNode node in customSettingsNode.ChildNodes)
            {
                result.Add(UnescapeEscapeName(node.Name));
            }
            return result.ToArray();
        }

        /// <summary>
        /// Reads name[0], so an empty name throws IndexOutOfRangeException and a null name throws
        /// NullReferenceException. For example, "1abc" becomes "OBBENIX_SETTINS_PREFIX1abc".
        /// </summary>
        private static string EscapeName(string name)
        {
            if (char.IsDigit(name[0]))
            {
                return prefix + name;
            }

            return name;
        }

        /// <summary>
        /// Reverses EscapeName by stripping the leading prefix, so "OBBENIX_SETTINS_PREFIX1abc"
        /// becomes "1abc".
        /// </summary>
        private static string UnescapeEscapeName(string name)
        {
            if (name.StartsWith(prefix))
            {
                return name.Substring(prefix.Length, name.Length - prefix.Length);
            }

            return name;
        }

    }
}
