/*
 * Reads and writes version numbers of program files and of versioned resource files, choosing the
 * method by extension and, for JSON and XML, by the folder named in the path. GetFileEnum
 * classifies a path, and GetVersion and SetVersion dispatch on that kind to the per-format readers
 * and writers below. Binaries are only read, through their embedded file version, while client
 * templates, report files and localization JSON can also be rewritten. The per-format readers and
 * writers catch exceptions and return false, as they do for a missing file, and the XML ones all
 * open files through CreateXmlReader.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace IxtaVik
{
    public static partial class TzVersionUtils
    {
        /// <summary>
        /// Shape the localization JSON is deserialized into; its version string must parse with
        /// System.Version.
        /// </summary>
        public class MyLocLanguage
        {
            public int id { get; set; }
            public string name { get; set; }
            public string version { get; set; }
        }
        /// <summary>
        /// The whole path is upper-cased first so both the extension and the folder checks ignore
        /// case. A JSON file outside a Resources\Localization folder breaks out of the switch and
        /// ends as Unknown.
        /// </summary>
        public static TzFileEnum GetFileEnum(string filePath)
        {
            filePath=filePath.ToUpper();
            switch (Path.GetExtension(filePath).ToUpper())
            {
                case ".EXE": return TzFileEnum.Exe;
                case ".DLL": return TzFileEnum.Dll;
                case ".LNG": return TzFileEnum.Lng;
                case ".LLX": return TzFileEnum.Llx;
                case ".OCX": return TzFileEnum.Ocx;
                case ".CPL": return TzFileEnum.Cpl;
                case ".XLL": return TzFileEnum.Xll;
                case ".JSON":
                    if (filePath.Contains(@"Resources\Localization".ToUpper()))
                        return TzFileEnum.LocalizationJson;
                    break;
                case ".XML":
                    // Folder checks are plain substring matches with backslash separators, and
                    // client templates are tested before reports. For example
                    // C:\App\Resources\Reports\fr.xml gives ReportXML and C:\App\Data\x.xml gives
                    // plain Xml.
                    if (filePath.Contains(@"Resources\Template Clients".ToUpper()))
                        return TzFileEnum.ClientXML;
                    if (filePath.Contains(@"Resources\Reports".ToUpper()))
                        return TzFileEnum.ReportXML;
                    return TzFileEnum.Xml;
            }
            return TzFileEnum.Unknown;
        }
        /// <summary>
        /// Only the three kinds whose version lives in the file content can be rewritten by
        /// SetVersion; binaries and plain XML cannot.
        /// </summary>
        public static bool CanChangeVersion(string filePath)
        {
            TzFileEnum fe = GetFileEnum(filePath);
            switch(fe)
            {
                case TzFileEnum.ClientXML:
                case TzFileEnum.LocalizationJson:
                case TzFileEnum.ReportXML:
                    return true;
            }
            return false;
        }
        public static Version GetFileVersion(string filePath)
        {
            // The success flag is ignored, so a missing or unsupported file yields the Value of a
            // default-constructed TzVersion.
            TzVersion version;
            GetVersion(filePath, out version);
            return version.Value;
        }
        public static bool GetVersion(string filePath, out TzVersion version)
        {
            if (!File.Exists(filePath))
            {
                version = new TzVersion();
                return false;
            }
            TzFileEnum fe = GetFileEnum(filePath);
            switch (fe)
            {
                case TzFileEnum.Exe:
                case TzFileEnum.Dll:
                case TzFileEnum.Lng:
                case TzFileEnum.Llx:
                case TzFileEnum.Ocx:
                case TzFileEnum.Cpl:
                    // Binaries take their version from the embedded version resource through
                    // FileVersionInfo.
                    FileVersionInfo info = FileVersionInfo.GetVersionInfo(filePath);
                    version = new TzVersion(info);
                    return true;
                case TzFileEnum.ClientXML:
                    {
                        TzNameVersion nameVer = new TzNameVersion();
                        var res = GetClientVersion(filePath, out nameVer);
                        // The name-and-version result goes back through the TzVersion out
                        // parameter; on failure it holds whatever the reader had filled in before
                        // stopping.
                        version = nameVer;
                        return res;
                    }
                case TzFileEnum.LocalizationJson:
                    TzNameVersion nameV = new TzNameVersion();
                    var res2 = GetLocalizationVersion(filePath, out nameV);
                    version = nameV;
                    return res2;
                case TzFileEnum.ReportXML:
                    TzNameVersion nameVerson = new TzNameVersion();
                    var res3 = GetReportVersion(filePath, out nameVerson);
                    version = nameVerson;
                    return res3;
                // Plain XML and unknown files report no version.
                default:
                    version = new TzVersion();
                    return false;
            }
        }
        public static bool SetVersion(string filePath, TzVersion version)
        {
            TzFileEnum fe = GetFileEnum(filePath);
            switch (fe)
            {
                case TzFileEnum.ClientXML:
                    // Only version.Value is copied into a fresh TzNameVersion, which is the form
                    // the client and localization writers take.
                    TzNameVersion nameVerC = new TzNameVersion();
                    nameVerC.Value = version.Value;
                    return SetClientVersion(filePath, nameVerC);
                case TzFileEnum.LocalizationJson:
                    TzNameVersion nameVerL = new TzNameVersion();
                    nameVerL.Value = version.Value;
                    return SetLocalizationVersion(filePath,nameVerL);
                case TzFileEnum.ReportXML:
                    // Report files take the TzVersion as given; binaries and other kinds return
                    // false without touching the file.
                    return SetReportVersion(filePath,version);
                default:
                    return false;
            }
        }

        internal static XmlReader CreateXmlReader(string filePath)
        {
            // DOCTYPE declarations are skipped and, with no resolver, no external entity or schema
            // is fetched while client and report files are read.
            return XmlReader.Create(filePath, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null });
        }

        #region Localization

        public static bool GetLocalizationVersion(string filePath, out TzNameVersion version)
        {

            version = new TzNameVersion();
            try
            {
                if (!File.Exists(filePath))
                {
                    return false;
                }
                // The whole file is read as UTF-8 and handed to the project serializer, which
                // fills the id, name and version properties.
                var all = File.ReadAllText(filePath, Encoding.UTF8);
                ObbenixObjectSerializer tObj = new ObbenixObjectSerializer();

                MyLocLanguage myLocL = tObj.Deserialize(all, typeof(MyLocLanguage)) as MyLocLanguage;
                if (myLocL != null)
                {
                    // new Version throws for a null or malformed string such as "1" or "v2.0"; the
                    // catch below logs it and the method returns false with version still empty.
                    version = new TzNameVersion() { ID = myLocL.id, Name = myLocL.name, Value = new Version(myLocL.version) };
                    return true;
                }
            }
            catch (Exception ex)
            {
                TzTypesSettings.OnLogException("TzVersionUtils.GetLocalizationVersion", ex, true);
            }
            return false;
        }

        public static bool SetLocalizationVersion(string filePath, TzNameVersion version)
        {
            try
            {
                if (!File.Exists(filePath))
                {
                    return false;
                }
                // nur die Version ersetzen, die Texte der Datei bleiben
                var json = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(filePath, Encoding.UTF8));
                // The JObject indexer adds the version property if the file lacks it;
                // json.ToString() writes indented JSON, so the file's original layout is not kept.
                json["version"] = version.Value.ToString();
                var fileInfo = new FileInfo(filePath);
                // The read-only attribute is cleared first, since File.WriteAllText fails on a
                // read-only file.
                if (fileInfo.IsReadOnly)
                {
                    fileInfo.IsReadOnly = false;
                }
                File.WriteAllText(filePath, json.ToString(), Encoding.UTF8);
                return true;
            }
            catch (Exception ex)
            {
                TzTypesSettings.OnLogException("TzVersionUtils.SetLocalizationVersion", ex, true);
            }
            return false;
        }
        #endregion

        #region Client
        public static bool GetClientVersion(string filePath, out TzNameVersion version)
        {
            version = new TzNameVersion();
            try
            {
                if (!File.Exists(filePath))
                {
                    return false;
                }

                XPathDocument xDoc;
                using (var reader = CreateXmlReader(filePath))
                {
                    // The reader can be disposed right after loading because XPathDocument keeps
                    // the whole document in memory.
                    xDoc = new XPathDocument(reader);
                }
                // The first Client element anywhere in the document is used; a file without one
                // reports false.
                var rootNode = xDoc.CreateNavigator().SelectSingleNode("//Client");
                if (rootNode == null)
                {
                    return false;
                }
                // Missing name or version children are tolerated and leave those fields at their
                // defaults while the method still returns true; a malformed version string ends in
                // the catch.
                var nameNode = rootNode.SelectSingleNode("name");
                if (nameNode != null)
                {
                    version.Name = nameNode.Value;
                }
                var versionNode = rootNode.SelectSingleNode("version");
                if (versionNode != null)
                {
                    version.Value = new Version(versionNode.Value);
                }
                return true;
            }
            catch
            {
                // Unlike the localization reader, failures here are not logged.
                return false;
            }
        }

        public static bool SetClientVersion(string filePath, TzNameVersion version)
        {
            DataSet ds = null;
            try
            {
                if (!File.Exists(filePath))
                {
                    return false;
                }

                ds = new DataSet();
                using (var reader = CreateXmlReader(filePath))
                {
                    // XmlReadMode.Auto reads an inline schema or infers one, so the Client element
                    // becomes a DataTable.
                    ds.ReadXml(reader, XmlReadMode.Auto);
                }

                TzDataTable table = new TzDataTable(TzTable.Client, ds);
                // Exactly one Client row is required; with none or several the method returns
                // false and the file stays as it was.
                if (table.Rows.Count == 1)
                {
                    // The loaded table is dropped so it can be replaced by the table exported from
                    // the edited row.
                    ds.Tables.Remove(table.TableName);
                }
                else
                    return false;

                TzDataRow row = table.Rows[0];
                // The whole TzNameVersion is formatted with its own ToString, not just its Value.
                row[TzClientFilter.version].Value = version.ToString();
                ds.Tables.Add(row.ExportToDataTable(row.TableInfo.FilterPrimary));

                var fileInfo = new FileInfo(filePath);
                if (fileInfo.IsReadOnly)
                {
                    fileInfo.IsReadOnly = false;
                }

                // WriteSchema embeds the schema, so the next ReadXml finds it in the file instead
                // of inferring columns.
                ds.WriteXml(filePath, XmlWriteMode.WriteSchema);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                // The DataSet is disposed whether the write succeeded, failed or returned early.
                if (ds != null)
                {
                    ds.Dispose();
                    ds = null;
                }
            }
        }
        #endregion

        #region Reports
        public static bool GetReportVersion(out TzNameVersion version)
        {
            // Without a path, the reports file configured in TzTypesSettings is used.
            return GetReportVersion(TzTypesSettings.ReportsFileName, out version);
        }

        public static bool GetReportVersion(string filePath, out TzNameVersion version)
        {
            version = new TzNameVersion();
            try
            {
                if (!File.Exists(filePath))
                {
                    return false;
                }

                XPathDocument xDoc;
                using (var reader = CreateXmlReader(filePath))
                {
                    xDoc = new XPathDocument(reader);
                }
                // Same scheme as GetClientVersion, but rooted at the first RepLanguage element.
                var rootNode = xDoc.CreateNavigator().SelectSingleNode("//RepLanguage");
                if (rootNode == null)
                {
                    return false;
                }
                var nameNode = rootNode.SelectSingleNode("name");
                if (nameNode != null)
                {
                    version.Name = nameNode.Value;
                }
                var versionNode = rootNode.SelectSingleNode("version");
                if (versionNode != null)
                {
                    version.Value = new Version(versionNode.Value);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool SetReportVersion(TzVersion version)
        {
            return SetReportVersion(TzTypesSettings.ReportsFileName, version);
        }

        public static bool SetReportVersion(string filePath, TzVersion version)
        {
            DataSet ds = null;
            try
            {
                if (!File.Exists(filePath))
                {
                    return false;
                }

                ds = new DataSet();
                using (var reader = CreateXmlReader(filePath))
                {
                    ds.ReadXml(reader, XmlReadMode.Auto);
                }

                // The table name comes from the provider's RepLanguage definition, not from a
                // literal.
                string tableName = TzTableProvider.Instance[TzTable.RepLanguage].TableName;
                DataTable dataTable = null;
                // Unlike the client writer, a file with no RepLanguage table or an empty one is
                // accepted; a new row is created and only its version is filled.
                if (ds.Tables.Contains(tableName))
                {
                    dataTable = ds.Tables[tableName];
                    ds.Tables.Remove(tableName);
                }

                TzDataRow row = new TzDataRow(TzTable.RepLanguage);
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // Only the first existing row is carried over; any further rows are lost when
                    // the table is replaced.
                    row.Import(dataTable.Rows[0], false);
                }
                // Here the TzVersion's own ToString is written.
                row[TzRepLanguageFilter.version].Value = version.ToString();
                ds.Tables.Add(row.ExportToDataTable(row.TableInfo.FilterPrimary));

                var fileInfo = new FileInfo(filePath);
                if (fileInfo.IsReadOnly)
                {
                    fileInfo.IsReadOnly = false;
                }

                ds.WriteXml(filePath, XmlWriteMode.WriteSchema);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (ds != null)
                {
                    ds.Dispose();
                    ds = null;
                }
            }
        }
        #endregion

    }
}
