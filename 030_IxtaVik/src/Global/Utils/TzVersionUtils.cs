/*
 * Works out a file's kind from its extension and path, then reads or writes its version in the way
 * that kind needs. Binary files are read through their embedded file-version resource, client and
 * report XML through XPath reads and DataSet rewrites, and localization JSON through the project
 * serializer. GetVersion and SetVersion dispatch on GetFileEnum. GetVersion and the three text
 * readers return false with an empty version for a missing file. Only the JSON reader logs its
 * exceptions; the others swallow them. SetVersion handles only the three kinds that
 * CanChangeVersion accepts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Text;
using System.Xml.XPath;

namespace IxtaVik
{
    public static partial class TzVersionUtils
    {


        /// <summary>
        /// Dosyam uzantısına göre versiyon bilgisi okunabilir mi kontrolü.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static TzFileEnum GetFileEnum(String filePath)
        {
            // The whole path is upper-cased so the prefix checks below ignore case. The prefixes
            // are matched anywhere in the path, folder names included, so a folder whose name
            // contains the client prefix turns every .xml inside it into ClientXML.
            filePath = filePath.ToUpper();
            switch (System.IO.Path.GetExtension(filePath).ToUpper())
            {
                case ".EXE":
                    return TzFileEnum.Exe;
                case ".DLL":
                    return TzFileEnum.Dll;
                case ".LNG":
                    return TzFileEnum.Lng;
                case ".LLX":
                    return TzFileEnum.Llx;
                case ".OCX":
                    return TzFileEnum.Ocx;
                case ".CPL":
                    return TzFileEnum.Cpl;
                case ".XLL":
                    return TzFileEnum.Xll;
                case ".JSON":
                    if (filePath.Contains(TzTypesSettings.localizationFilePrefix.ToUpper()))
                        return TzFileEnum.LocalizationJson;
                    else
                        return TzFileEnum.Unknown;
                case ".XML":
                    // The client prefix is tested before the reports prefix, so a path containing
                    // both is ClientXML; an .xml file matching neither prefix is plain Xml.
                    if (filePath.Contains(TzTypesSettings.clientFilePrefix.ToUpper()))
                        return TzFileEnum.ClientXML;
                    else if (filePath.Contains(TzTypesSettings.reportsFilePrefix.ToUpper()))
                        return TzFileEnum.ReportXML;
                    else
                        return TzFileEnum.Xml;
                default:
                    return TzFileEnum.Unknown;
            }
        }

        /// <summary>
        /// Versiyonu değiştirilebilir mi.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool CanChangeVersion(String filePath)
        {
            // Returns true only for the three kinds SetVersion can rewrite: client XML,
            // localization JSON and report XML.
            var fileEnum = GetFileEnum(filePath);
            switch (fileEnum)
            {
                case TzFileEnum.ClientXML:
                case TzFileEnum.LocalizationJson:
                    return true;
                default:
                    return fileEnum == TzFileEnum.ReportXML;
            }
        }

        /// <summary>
        /// Dosyaya ait versiyon bilgisini döner.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static System.Version GetFileVersion(String filePath)
        {
            // The bool from GetVersion is ignored, so for a missing or unsupported file this
            // returns the Value of the empty TzVersion that GetVersion left in its out parameter.
            TzVersion value;
            GetVersion(filePath, out value);
            return value.Value;
        }

        /// <summary>
        /// Dosyaya ait versiyon bilgisini döner.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static bool GetVersion(String filePath, out TzVersion version)
        {
            // Existence is checked here for every kind; the text readers check again on their own.
            if (!File.Exists(filePath))
            {
                version = new TzVersion();
                return false;
            }

            switch (GetFileEnum(filePath))
            {
                case TzFileEnum.Exe:
                case TzFileEnum.Dll:
                case TzFileEnum.Lng:
                case TzFileEnum.Llx:
                case TzFileEnum.Ocx:
                case TzFileEnum.Cpl:
                    // The six binary kinds read the embedded version resource. Xll, plain Xml and
                    // Unknown fall through to the default case and return false.
                    var fileVersion = FileVersionInfo.GetVersionInfo(filePath);
                    version = new TzVersion(fileVersion);
                    return true;
                case TzFileEnum.ClientXML:
                    TzNameVersion clientVersion = new TzNameVersion();
                    // The reader's own bool is returned, so a file that exists but has no Client
                    // node still reports false.
                    var result = GetClientVersion(filePath, out clientVersion);
                    version = clientVersion;
                    return result;
                case TzFileEnum.LocalizationJson:
                    TzNameVersion localVersion = new TzNameVersion();
                    var resultLLX = GetLocalizationVersion(filePath, out localVersion);
                    version = localVersion;
                    return resultLLX;
                case TzFileEnum.ReportXML:
                    TzNameVersion reportVersion = new TzNameVersion();
                    var resultReport = GetReportVersion(filePath, out reportVersion);
                    version = reportVersion;
                    return resultReport;
                default:
                    version = new TzVersion();
                    return false;
            }
        }

        /// <summary>
        /// Dosyaya ait versiyon bilgisini set eder.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static bool SetVersion(String filePath, TzVersion version)
        {
            // Client and localization writers receive a fresh TzNameVersion with only Value
            // copied; the report writer takes version as given. Any other kind returns false and
            // leaves the file untouched.
            switch (GetFileEnum(filePath))
            {
                case TzFileEnum.ClientXML:
                    var newClientVer = new TzNameVersion();
                    newClientVer.Value = version.Value;
                    return SetClientVersion(filePath, newClientVer);
                case TzFileEnum.LocalizationJson:
                    var newLocaVer = new TzNameVersion();
                    newLocaVer.Value = version.Value;
                    return SetLocalizationVersion(filePath, newLocaVer);
                case TzFileEnum.ReportXML:
                    return SetReportVersion(filePath, version);
                default:
                    return false;
            }

        }

        /// <summary>
        /// Holds the id, name and version read from a localization JSON file.
        /// </summary>
        public class MyLocLanguage
        {
            public int id { get; set; }
            public string name { get; set; }
            public string version { get; set; }
        }
        public static bool GetLocalizationVersion(string filePath, out TzNameVersion version)
        {
            // Assigned before the try so the out parameter is set on every return path, including
            // exceptions.
            version = new TzNameVersion();
            try
            {
                if (!File.Exists(filePath))
                    return false;

                // Dosya içeriğini oku
                string jsonContent = File.ReadAllText(filePath, System.Text.Encoding.UTF8);

                //Serialize Ojeye Topalobject yapısından aktarıy yapıyorum.
                ObbenixObjectSerializer serializer = new ObbenixObjectSerializer();
                //Deserilaize ediyorum
                MyLocLanguage culture = serializer.Deserialize(jsonContent, typeof(MyLocLanguage)) as MyLocLanguage;

                // A null result means the JSON did not map to MyLocLanguage, and the method falls
                // through to false. new Version needs two to four numeric parts, so "1" throws
                // while "1.2" works; the exception is logged and false is returned with version
                // still empty.
                if (culture != null)
                {
                    //Ilgili parametreler üzerinden setliyorum.
                    version = new TzNameVersion
                    {
                        ID = culture.id,
                        Name = culture.name,
                        Value = new Version(culture.version)
                    };
                    return true;
                }
            }
            catch (Exception ex)
            {
                TzTypesSettings.OnLogException("TzVersionUtils.GetLocalizationVersion", ex, true);
            }
            return false;
        }

        /// <summary>
        /// Client xml dosyasına ait ismi, version-u byte olarak döndürür.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static bool GetClientVersion(String filePath, out TzNameVersion version)
        {
            // Assigned before the try so the out parameter is set on every return path, including
            // exceptions.
            version = new TzNameVersion();

            try
            {
                if (!File.Exists(filePath))
                    return false;

                XPathDocument doc = new XPathDocument(filePath);
                XPathNavigator nav = doc.CreateNavigator();
                // "//Client" matches the first Client element at any depth; if there is none,
                // false is returned.
                XPathNavigator n = nav.SelectSingleNode("//Client");
                if (n == null)
                    return false;

                // Missing name or version children are tolerated: the field keeps its default and
                // true is still returned.
                XPathNavigator name = n.SelectSingleNode("name");
                if (name != null)
                    version.Name = name.Value;

                XPathNavigator ver = n.SelectSingleNode("version");
                // new Version throws on a value such as "3"; the catch then returns false,
                // possibly with Name already filled in.
                if (ver != null)
                    version.Value = new Version(ver.Value);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Client xml dosyasına ait versiyon bilgisini günceller.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool SetClientVersion(string filePath, TzNameVersion version)
        {
            DataSet ds = null;
            try
            {
                if (!File.Exists(filePath))
                    return false;

                ds = new DataSet();
                // The whole XML is read into a DataSet so it can be written back with the other
                // tables intact.
                ds.ReadXml(filePath);
                TzDataTable dtClient = new TzDataTable(TzTable.Client, ds);
                // Exactly one Client row is required; zero or several rows leave the file
                // untouched and return false.
                if (dtClient.Rows.Count == 1)
                {
                    // The table is detached before its row is edited. A table exported from the
                    // row is added back below, so the DataSet is written with a single Client
                    // table.
                    ds.Tables.Remove(dtClient.TableName);
                }
                else
                {
                    return false;
                }

                TzDataRow dr = dtClient.Rows[0];
                // Only the version column is changed, to version.ToString().
                dr[TzClientFilter.version].Value = version.ToString();

                ds.Tables.Add(dr.ExportToDataTable(dr.TableInfo.FilterPrimary));
                FileInfo finfo = new FileInfo(filePath);
                // The read-only flag is cleared so WriteXml can overwrite the file, and it is not
                // set again afterwards.
                if (finfo.IsReadOnly)
                    finfo.IsReadOnly = false;

                // WriteSchema writes the schema along with the data, so column types survive the
                // next ReadXml.
                ds.WriteXml(filePath, XmlWriteMode.WriteSchema);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                // Runs on every exit, including the early returns and exceptions.
                if (ds != null)
                {
                    ds.Dispose();
                    ds = null;
                }
            }
        }

        /// <summary>
        /// Rapor xml dosyasına ait ismi, version-u byte olarak döndürür.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static bool GetReportVersion(out TzNameVersion version)
        {
            // Uses the configured reports file name as the path.
            return GetReportVersion(TzTypesSettings.ReportsFileName, out version);
        }
        public static bool GetReportVersion(String filePath, out TzNameVersion version)
        {
            version = new TzNameVersion();

            try
            {
                if (!File.Exists(filePath))
                    return false;

                XPathDocument doc = new XPathDocument(filePath);
                XPathNavigator nav = doc.CreateNavigator();
                // Same steps as GetClientVersion, but it looks for the first RepLanguage element
                // at any depth.
                XPathNavigator node = nav.SelectSingleNode("//RepLanguage");
                if (node == null)
                    return false;

                //Ismini okuyoruz
                XPathNavigator name = node.SelectSingleNode("name");
                if (name != null)
                    version.Name = name.Value;

                //Versionu okuyoruz
                XPathNavigator ver = node.SelectSingleNode("version");
                // A malformed version string throws here and the catch returns false.
                if (ver != null)
                    version.Value = new Version(ver.Value);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Rapor xml dosyasına ait versiyon bilgisini günceller.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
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
                    return false;

                ds = new DataSet();
                ds.ReadXml(filePath);

                // The RepLanguage table name comes from the table provider so the existing table
                // can be found in the DataSet.
                string TableName = TzTableProvider.Instance[TzTable.RepLanguage].TableName;
                DataTable dtRep = null;

                // Unlike the client writer, a missing table or an empty one is not an error: a new
                // row is built and only its version column is filled.
                if (ds.Tables.Contains(TableName))
                {
                    dtRep = ds.Tables[TableName];
                    ds.Tables.Remove(TableName);
                }

                TzDataRow dr = new TzDataRow(TzTable.RepLanguage);
                // Only the first existing row is carried into the new row; no other existing rows
                // are read.
                if (dtRep != null && dtRep.Rows.Count > 0)
                    dr.Import(dtRep.Rows[0], false);

                // version.ToString() becomes the stored version text.
                dr[TzRepLanguageFilter.version].Value = version.ToString();

                ds.Tables.Add(dr.ExportToDataTable(dr.TableInfo.FilterPrimary));
                FileInfo finfo = new FileInfo(filePath);
                // The read-only flag is cleared before writing and stays cleared.
                if (finfo.IsReadOnly)
                    finfo.IsReadOnly = false;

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



    }



}
