using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace IxtaVik
{
    public static partial class TzUtils
    {
        #region Lizenz aktualisieren
        /// <summary>
        /// Holt die Lizenz des Servers (CMD_LICENSE_INFO_GET), lässt sie vom Lizenzdienst über Dialog oder Web erneuern
        /// und sendet die neue Lizenz an den Server (CMD_LICENSE_INFO_SET).
        /// </summary>
        public static bool LicenseUpdate(IWin32Window owner, IQueryManager manager, TzGetLicenseType type, string companyName)
        {
            DataRow info = GetLicenseInfo(owner, manager, companyName);
            if (info == null)
                return false;

            string connection = info.Table.Columns.Contains("connectionString") ? Convert.ToString(info["connectionString"]) : string.Empty;
            string license = Convert.ToString(info["licenseXML"]);
            string newLicense = string.Empty;
            int res;
            using (TzLicenseProxyManager licenseManager = new TzLicenseProxyManager())
            {
                res = type == TzGetLicenseType.Web
                    ? licenseManager.getLicenseDataFromWeb(GetWindowHandle(owner), ref connection, ref license, ref newLicense)
                    : licenseManager.getLicenseDataByDialog(GetWindowHandle(owner), ref connection, ref license, ref newLicense);

                // 1 und 2: abgebrochen oder nichts aktualisiert
                if (res != 0 && res != 1 && res != 2)
                    ShowLicenseErrorMessage(licenseManager, owner);
            }
            if (res != 0)
                return false;

            return SendLicenseInfo(owner, manager, TzCommand.CMD_LICENSE_INFO_SET, "licenseXML", newLicense, companyName);
        }

        /// <summary>
        /// Notfallcode: zeigt den Notfalldialog des Lizenzdienstes zum Installationscode des Servers und sendet den Code
        /// an den Server (CMD_LICENSE_EMERGENCY_SET), der ihn prüft.
        /// </summary>
        public static bool LicenseEmergency(IWin32Window owner, IQueryManager manager)
        {
            DataRow info = GetLicenseInfo(owner, manager, null);
            if (info == null)
                return false;

            XmlDocument xml = new XmlDocument();
            xml.LoadXml(Convert.ToString(info["licenseXML"]));
            XmlNode node = xml.SelectSingleNode("/license/status/currentinstallationcode");
            string installationCode = node == null ? string.Empty : node.InnerText;
            string emergencyCode = string.Empty;
            int res;
            using (TzLicenseProxyManager licenseManager = new TzLicenseProxyManager())
            {
                res = licenseManager.showEmergencyDialog(GetWindowHandle(owner), ref installationCode, ref emergencyCode);
                if (res != 0 && res != 1)
                    ShowLicenseErrorMessage(licenseManager, owner);
            }
            if (res != 0)
                return false;

            return SendLicenseInfo(owner, manager, TzCommand.CMD_LICENSE_EMERGENCY_SET, "emergencyCode", emergencyCode, null);
        }

        /// <summary>Zeigt den letzten Fehler des Lizenzdienstes.</summary>
        public static void ShowLicenseErrorMessage(TzLicenseProxyManager licenseManager, IWin32Window owner)
        {
            string message = string.Empty;
            int helpContext = 0;
            if (TzLicenseProxyManager.Exception != null)
                message = TzLicenseProxyManager.Exception.Message;
            else if (licenseManager.getLastException(ref message, ref helpContext) != 0)
                message = TzLocalization.GetEnumText(TzCommandError.LICENSE_NO_LICENSE);
            TzTypesSettings.LogMessage("TzUtils.ShowLicenseErrorMessage", message);
            MessageBox.Show(owner, message, TzTypesSettings.SetupKind, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        static int GetWindowHandle(IWin32Window owner)
        {
            return owner == null ? 0 : owner.Handle.ToInt32();
        }

        static DataRow GetLicenseInfo(IWin32Window owner, IQueryManager manager, string companyName)
        {
            using (TzQuery query = new TzQuery(owner, TzCommand.CMD_LICENSE_INFO_GET))
            {
                if (!string.IsNullOrEmpty(companyName))
                    AddLicenseInfoTable(query, "companyName", companyName, null);
                using (TzQuery result = manager.ProcessQuery(query))
                {
                    if (result.Result != TzCommandError.OK || !result.DS.Tables.Contains("LicenseInfo") || result.DS.Tables["LicenseInfo"].Rows.Count == 0)
                    {
                        result.ShowMessage();
                        return null;
                    }
                    DataTable dt = result.DS.Tables["LicenseInfo"].Copy();
                    return dt.Rows[0];
                }
            }
        }

        static bool SendLicenseInfo(IWin32Window owner, IQueryManager manager, TzCommand cmd, string column, string value, string companyName)
        {
            using (TzQuery query = new TzQuery(owner, cmd))
            {
                AddLicenseInfoTable(query, column, value, companyName);
                using (TzQuery result = manager.ProcessQuery(query))
                {
                    if (result.Result != TzCommandError.OK)
                    {
                        result.ShowMessage();
                        return false;
                    }
                    return true;
                }
            }
        }

        static void AddLicenseInfoTable(TzQuery query, string column, string value, string companyName)
        {
            DataTable dt = query.DS.Tables.Add("LicenseInfo");
            dt.Columns.Add(column, typeof(string));
            if (!string.IsNullOrEmpty(companyName))
                dt.Columns.Add("companyName", typeof(string));
            DataRow row = dt.NewRow();
            row[column] = value;
            if (!string.IsNullOrEmpty(companyName))
                row["companyName"] = companyName;
            dt.Rows.Add(row);
        }
        #endregion
    }
}
