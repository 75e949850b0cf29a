using System;
using System.Collections.Generic;
using RenvaVex;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.DmsSettings
{
	// DMS- und Automations-Einstellungen werden als XML gespeichert (RenvaVex.Settings) und wieder gelesen.
	public class DmsSettingsXmlTests
	{
		[Fact]
		public void DmsFileSettings_RoundTrip_KeepsValuesListsAndType()
		{
			var settings = new LocalDMSTransactionFileSettings
			{
				Name = "Buchungen",
				ProfileID = Guid.NewGuid(),
				FiscalYearName = "2024",
				DocNum = 17,
				UseDatesSubFolder = true,
				ModifyDate = new DateTime(2024, 3, 31, 12, 30, 0),
				FileParts = new List<string> { "100", "2024", "17.pdf" }
			};
			settings.FieldValues.Add(new FieldValue { FieldName = "Mandant", FieldID = "client", Value = "100" });

			string xml = Settings.Serialize(settings);
			var read = Settings.Deserialize<LocalDMSTransactionFileSettings>(xml);

			Assert.NotNull(read);
			Assert.Equal(settings.ID, read.ID);
			Assert.Equal(settings.ProfileID, read.ProfileID);
			Assert.Equal("Buchungen", read.Name);
			Assert.Equal("2024", read.FiscalYearName);
			Assert.Equal(17, read.DocNum);
			Assert.True(read.UseDatesSubFolder);
			Assert.Equal(settings.ModifyDate, read.ModifyDate);
			Assert.Equal(new[] { "100", "2024", "17.pdf" }, read.FileParts);
			Assert.Equal("Mandant", Assert.Single(read.FieldValues).FieldName);
			Assert.Equal("100", read.FieldValues[0].Value);
		}

		[Fact]
		public void LoginSettings_PasswordIsNotStoredPlain_AndReadCopyIsSame()
		{
			var login = new EloLoginSettings { Name = "ELO", Url = "http://127.0.0.1/elo", UserName = "anna", Password = "Geheim-42" };

			string xml = Settings.Serialize(login);
			Assert.DoesNotContain("Geheim-42", xml);

			var read = Settings.Deserialize<EloLoginSettings>(xml);
			Assert.Equal("Geheim-42", read.Password);
			Assert.Equal(DMSType.ELO, read.DMSSProviderType);
			Assert.True(read.IsCorrect);
			Assert.True(login.AreSame(read));

			read.Url = "http://127.0.0.1/other";
			Assert.False(login.AreSame(read));
		}

		[Fact]
		public void Deserialize_EmptyOrBrokenText_GivesNull()
		{
			Assert.Null(Settings.Deserialize<SleepSettings>("  "));
			Assert.Null(Settings.Deserialize<SleepSettings>("<kein xml"));
		}
	}
}
