using System.Data;
using System.IO;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Lizenz des Servers für die Lizenzseiten (030 TzControlLicenseInfo, TzUtils.LicenseUpdate: CMD_LICENSE_INFO_GET;
	/// 026 LicenseManagementControl: CMD_COMPANY_LICENSE_GET, SetCompanyLicense, CMD_COMPANY_LICENSE_REMOVE). Einen Handler dafür gibt es in keiner Quelle; geschrieben wie
	/// die mobilen Geräte (TzNetClient.MobileUsers.cs): der Server öffnet die Lizenz (Hauptlizenz oder Firmenlizenz
	/// "companyName") beim Lizenzdienst; verweigert er die Sitzung, geht dessen Meldung an den Client.
	/// </summary>
	public partial class TzNetClient
	{
		TzCommandError OpenLicense(out TzServerLicenseInstance license)
		{
			DataTable info = ds_in.Tables["LicenseInfo"];
			string companyName = info != null && info.Columns.Contains("companyName") && info.Rows.Count > 0 ? info.Rows[0]["companyName"] as string : null;
			license = string.IsNullOrEmpty(companyName) ? TzLicenseServer.LicenseInstance : new TzServerLicenseInstance(companyName);
			if (license.Init(TzLicenseServer.ApplicationSecurityPassword) != 0)
			{
				AddErrorMessage(license.GetLastErrorMsg());
				return TzCommandError.LICENSE_ERROR;
			}
			return TzCommandError.OK;
		}

		static DataTable LicenseInfoTable(TzServerLicenseInstance license)
		{
			DataTable dt = new DataTable("LicenseInfo");
			dt.Columns.Add("licenseXML", typeof(string));
			dt.Rows.Add(license.LicenseXML);
			return dt;
		}

		internal TzCommandError bllGetLicenseInfo()
		{
			TzServerLicenseInstance license;
			TzCommandError result = OpenLicense(out license);
			if (result == TzCommandError.OK)
				AddOutTable(LicenseInfoTable(license));
			return result;
		}

		internal TzCommandError bllGetCompanyLicenseInfo()
		{
			TzServerLicenseInstance license;
			TzCommandError result = OpenLicense(out license);
			if (result != TzCommandError.OK)
				return result;
			AddOutTable(CompanyLicenseTable(null));
			AddOutTable(LicenseInfoTable(license));
			return result;
		}

		/// <summary>Die Firmenlizenzen im Lizenzverzeichnis (mit Namen nur diese); die Anzahl Benutzer nennt keine Quelle (bleibt -1).</summary>
		static DataTable CompanyLicenseTable(string licenseName)
		{
			DataTable companies = new TzCompanyLicenseInfo().CreateDataTable("CompanyLicense");
			foreach (TzLicenseInstance company in TzLicenseManager.GetCompanyLicenses(licenseName))
			{
				TzCompanyLicenseInfo info = new TzCompanyLicenseInfo();
				info["licenseName"].Value = company.GroupName;
				info["companyName"].Value = company.Company;
				info["licenseCode"].Value = company.LicenseCode;
				info["date"].Value = company.LicenseDate;
				info["expirationDate"].Value = company.ExpirationDate;
				info["isActive"].Value = !company.IsExpired;
				companies.Rows.Add(info.Export(companies));
			}
			return companies;
		}

		/// <summary>
		/// Firmenlizenz speichern (026 LicenseManagementControl, SetCompanyLicense): die neue Lizenz "licenseXML" geht an den
		/// Lizenzdienst der Firmenlizenz "companyName", die Antwort ist ihre Zeile; mit "newCompanyName" wird sie umbenannt.
		/// </summary>
		internal TzCommandError bllSetCompanyLicense()
		{
			TzServerLicenseInstance license;
			TzCommandError result = OpenLicense(out license);
			if (result != TzCommandError.OK)
				return result;
			DataRow row = ds_in.Tables["LicenseInfo"].Rows[0];
			string name = (string)row["companyName"];
			if (row.Table.Columns.Contains("newCompanyName"))
			{
				File.Move(TzLicenseManager.GetFileNameByGroup(name), TzLicenseManager.GetFileNameByGroup((string)row["newCompanyName"]));
				return result;
			}
			if (license.ImportXMLLicense((string)row["licenseXML"]) != 0)
			{
				AddErrorMessage(license.GetLastErrorMsg());
				return TzCommandError.LICENSE_ERROR;
			}
			AddOutTable(CompanyLicenseTable(name));
			return result;
		}

		/// <summary>Firmenlizenzen löschen (026 LicenseManagementControl, CMD_COMPANY_LICENSE_REMOVE): je Zeile "companyName" die Lizenzdatei.</summary>
		internal TzCommandError bllDeleteCompanyLicense()
		{
			TzServerLicenseInstance license;
			TzCommandError result = OpenLicense(out license);
			if (result != TzCommandError.OK)
				return result;
			foreach (DataRow row in ds_in.Tables["LicenseInfo"].Rows)
				File.Delete(TzLicenseManager.GetFileNameByGroup((string)row["companyName"]));
			return result;
		}

		/// <summary>
		/// Lizenz aktualisieren (030 TzUtils.LicenseUpdate, CMD_LICENSE_INFO_SET): die neue Lizenz "licenseXML" geht an den
		/// Lizenzdienst der Hauptlizenz oder der Firmenlizenz "companyName", die Antwort ist die Lizenz. Einen Handler dafür gibt
		/// es in keiner Quelle; geschrieben wie bllSetCompanyLicense.
		/// </summary>
		internal TzCommandError bllSetLicenseInfo()
		{
			TzServerLicenseInstance license;
			TzCommandError result = OpenLicense(out license);
			if (result != TzCommandError.OK)
				return result;
			if (license.ImportXMLLicense((string)ds_in.Tables["LicenseInfo"].Rows[0]["licenseXML"]) != 0)
			{
				AddErrorMessage(license.GetLastErrorMsg());
				return TzCommandError.LICENSE_ERROR;
			}
			AddOutTable(LicenseInfoTable(license));
			return result;
		}

		/// <summary>
		/// Notfallcode (030 TzUtils.LicenseEmergency, CMD_LICENSE_EMERGENCY_SET), aus JalraRex/TZ/TZSLib/TzNetClient.cs hierher
		/// verschoben: der Code geht über die Hauptlizenz an den Lizenzdienst; verweigert er ihn, geht dessen Meldung an den Client.
		/// </summary>
		internal TzCommandError SetEmergencyCode()
		{
			TzCommandError err;

			if ((err = CheckOnInputValues(ds_in, "LicenseInfo", 1, "emergencyCode", typeof(string), -1)) != 0)
				return err;

			if (TzLicenseServer.Status == TzLicenseStatus.Emergency)
				return TzCommandError.ecATLAS_EMERGENCY_IS_ALREADY_ACTIVATED;

			if (TzLicenseServer.LicenseInstance.ImportEmergency(ds_in.Tables["LicenseInfo"].Rows[0]["emergencyCode"].ToString()) != 0)
			{
				AddErrorMessage(TzLicenseServer.LicenseInstance.GetLastErrorMsg());
				return TzCommandError.ecATLAS_INVALID_EMERGENCY_CODE;
			}

			DataTable dt = new DataTable("LicenseInfo");
			dt.Columns.Add("licenseXML", typeof(string));
			DataRow dr = dt.NewRow();
			dt.Rows.Add(dr);
			dr["licenseXML"] = TzLicenseServer.LicenseInstance.LicenseXML;
			AddOutTable(dt);

			return err;
		}
	}
}
