using System.Data;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Lizenz des Servers für die Lizenzseiten (030 TzControlLicenseInfo, TzUtils.LicenseUpdate: CMD_LICENSE_INFO_GET;
	/// 026 LicenseManagementControl: CMD_COMPANY_LICENSE_GET). Einen Handler dafür gibt es in keiner Quelle; geschrieben wie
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
			// die Firmenlizenzen im Lizenzverzeichnis; die Anzahl Benutzer nennt keine Quelle (bleibt -1)
			DataTable companies = new TzCompanyLicenseInfo().CreateDataTable("CompanyLicense");
			foreach (TzLicenseInstance company in TzLicenseManager.GetCompanyLicenses(null))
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
			AddOutTable(companies);
			AddOutTable(LicenseInfoTable(license));
			return result;
		}
	}
}
