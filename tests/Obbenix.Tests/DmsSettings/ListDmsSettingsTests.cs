using System;
using System.Linq;
using IxtaVik;
using RenvaVex;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.DmsSettings
{
	// Listenbasierte DMS (ELO, Therefore, SharePoint, ...): Ablage-Einstellungen eines Profils und ihre Datei-Angaben.
	public class ListDmsSettingsTests
	{
		static readonly SubListItem[] Register =
		{
			new SubListItem { Name = "Register", Value = "Belege", Values = new[] { "Belege", "Rechnungen" } }
		};

		[Fact]
		public void Profile_FilesSettings_SavedAndReadBack_LandInTheirPlaces()
		{
			var profile = new EloDMSSettings();
			var transactions = (BaseListTransactionDMSSettings<EloProxySettings>)profile.CreateTransactionSettings();
			transactions.ListName = "Buchhaltung";
			transactions.SubItems = Register;
			transactions.FiscalYearFieldName = "Jahr";
			profile.TransactionSettings = transactions;
			profile.ReceivablesSettings = profile.CreateReceivablesSettings();
			profile.PayablesSettings = profile.CreatePayablesSettings();
			var report = (BaseListReportDMSSettings<EloProxySettings>)profile.CreateReportSettings();
			report.ReportName = "Bilanz";
			profile.ReportSettings.Add(report);

			string xml = profile.FilesSettingsToXML();
			var read = new EloDMSSettings();
			read.FilesSettingsFromXML(xml);

			var t = Assert.IsType<BaseListTransactionDMSSettings<EloProxySettings>>(read.TransactionSettings);
			Assert.Equal(transactions.ID, t.ID);
			Assert.Equal(read.ID, t.ProfileID);
			Assert.Equal("Buchhaltung", t.ListID);
			Assert.Equal("Jahr", t.FiscalYearFieldName);
			var sub = Assert.Single(t.SubItems);
			Assert.Equal("Belege", sub.Value);
			Assert.Equal(new[] { "Belege", "Rechnungen" }, sub.Values);
			Assert.Equal(TzPersonRole.RECV, read.ReceivablesSettings.PersonRole);
			Assert.Equal(profile.ReceivablesSettings.ID, read.ReceivablesSettings.ID);
			Assert.Equal(profile.PayablesSettings.ID, read.PayablesSettings.ID);
			Assert.Equal("Bilanz", Assert.IsType<BaseListReportDMSSettings<EloProxySettings>>(Assert.Single(read.ReportSettings)).ReportName);
		}

		[Fact]
		public void Profile_FilesSettingsOfAnotherDms_AreRefused()
		{
			var therefore = new ThereforeDMSSettings();
			therefore.TransactionSettings = therefore.CreateTransactionSettings();

			var elo = new EloDMSSettings();
			var ex = Assert.Throws<InvalidCastException>(() => elo.FilesSettingsFromXML(therefore.FilesSettingsToXML()));
			Assert.Equal("Wrong DMS type", ex.Message);
		}

		[Fact]
		public void TransactionSettings_ToProxyAndBack_CarryYearAndDocNumAsFields()
		{
			var settings = new BaseListTransactionDMSSettings<EloProxySettings>
			{
				ListName = "Buchhaltung", FileName = "17.pdf", FiscalYearFieldName = "Jahr", DocNumFieldName = "BelegNr",
				FiscalYearName = "2024", DocNum = 17, SubItems = Register
			};
			settings.FieldValues.Add(new FieldValue("Kostenstelle", "400"));

			var proxy = Assert.IsType<EloProxySettings>(settings.ToProxyFileSettings());
			Assert.Equal(new[] { "Kostenstelle=400", "Jahr=2024", "BelegNr=17" }, proxy.FieldValues.Select(f => f.FieldName + "=" + f.Value));
			Assert.Equal("Buchhaltung", proxy.ListID);
			Assert.Same(Register, proxy.SubItems);

			var read = new BaseListTransactionDMSSettings<EloProxySettings> { FiscalYearFieldName = "Jahr", DocNumFieldName = "BelegNr" };
			read.FromProxyFileSettings(proxy);
			Assert.Equal("2024", read.FiscalYearName);
			Assert.Equal(17, read.DocNum);
			Assert.Equal("17.pdf", read.FileName);
			Assert.Equal("Kostenstelle", Assert.Single(read.FieldValues).FieldName);
		}

		[Theory]
		[InlineData(true, "Receivables")]
		[InlineData(false, "Payables")]
		public void InvoiceSettings_ToProxy_NameThePersonRole(bool receivables, string expected)
		{
			var profile = new EloDMSSettings();
			var settings = receivables ? profile.CreateReceivablesSettings() : profile.CreatePayablesSettings();
			((BaseListInvoiceDMSSettings<EloProxySettings>)settings).PersonRoleFieldName = "Rolle";

			var proxy = settings.ToProxyFileSettings();
			Assert.Equal(expected, proxy.FieldValues.Single(f => f.FieldName == "Rolle").Value);

			// zurückgelesen: dieselbe Rolle
			var read = new BaseListInvoiceDMSSettings<EloProxySettings> { PersonRoleFieldName = "Rolle" };
			read.FromProxyFileSettings(proxy);
			Assert.Equal(settings.PersonRole, read.PersonRole);
		}

		[Fact]
		public void ClientSettings_FromProxy_ReadClientAndMandate()
		{
			var proxy = new EloProxySettings();
			proxy.FieldValues.Add(new FieldValue("Mandant", "Muster AG"));
			proxy.FieldValues.Add(new FieldValue("Mandat", "1"));

			var settings = new BaseListDMSClientFileSettings<EloProxySettings> { ClientFieldName = "Mandant", IsMandateFieldName = "Mandat" };
			settings.FromProxyFileSettings(proxy);
			Assert.Equal("Muster AG", settings.ClientName);
			Assert.True(settings.IsMandate);
			Assert.Empty(settings.FieldValues);
		}

		[Theory]
		[InlineData(typeof(EloProxySettings), DMSType.ELO)]
		[InlineData(typeof(SharePointFilesProxySettings), DMSType.SharePoint)]
		public void FileProxySettingsType_NamesTheDms(Type proxyType, DMSType expected)
		{
			Assert.Equal(expected, FileProxySettingsTypeAttribute.GetType(proxyType));
		}

		[Theory]
		[InlineData(null, true, "anna", null, true)]     // alte Einstellung: online = App-Passwort, braucht die Anmeldung
		[InlineData(null, false, null, null, false)]     // alte Einstellung: OnPremise ohne Anmeldung
		[InlineData(SharePointConnectionAuthType.DeviceCodeFlow, false, null, "tenant", true)]
		[InlineData(SharePointConnectionAuthType.DeviceCodeFlow, false, null, null, false)]
		[InlineData(SharePointConnectionAuthType.CertificateFlow, false, null, "tenant", false)]  // ohne Zertifikat
		public void SharePointLogin_IsCorrect_FollowsAuthType(SharePointConnectionAuthType? authType, bool online, string login, string tenant, bool expected)
		{
			var settings = new SharePointLoginSettings
			{
				Server = "https://127.0.0.1/sites/obbenix", IsOnlineCredentials = online, AuthType = authType,
				Login = login, ClientId = "client", TenantId = tenant
			};

			var read = Settings.Deserialize<SharePointLoginSettings>(Settings.Serialize(settings));
			Assert.Equal(settings.AuthType, read.AuthType);
			Assert.Equal(expected, read.IsCorrect);
		}
	}
}
