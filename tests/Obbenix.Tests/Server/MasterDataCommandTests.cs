using System;
using System.Data;
using System.Data.SqlClient;
using DradeRia.Types.DTO;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Befehle der Stammdaten und Mandanteneigenschaften von 015, über TCP an den TzServer der Testsammlung:
	/// Mandantenpasswort (SET_PASS_KEY wie TzFormClientDetail.SetPassKey), ISO-Prüfung von der Währungsseite
	/// (D_SERVER_SET_CLIENT_GEN_CONFIG wie TzCurrencyDVManager), ISO-Codes umsetzen (UpdateIsoXmlImportCodes wie
	/// TzISODataViewManager.ConvertMethod), Parteien zusammenführen (MERGE_PARTIES wie FormPartyMergeWizard).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class MasterDataCommandTests
	{
		readonly TzServerFixture fixture;

		public MasterDataCommandTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		Guid OpenClient(Connection c, string name, string code, out int clientID)
		{
			using (TzQuery answer = c.Login("TopUser", string.Empty))
				Assert.Equal(TzCommandError.OK, answer.Result);
			Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1)), out clientID);
			using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
				Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
			return clientGuid;
		}

		static DataSet PassKey(Guid clientGuid, string passKey)
		{
			var ds = new DataSet("DS");
			DataTable t = ds.Tables.Add("Client");
			t.Columns.Add("clientGUID", typeof(Guid));
			t.Columns.Add("passKey", typeof(string));
			t.Rows.Add(clientGuid, passKey);
			return ds;
		}

		[Fact]
		public void ClientPasswordIsSetAndRemoved()
		{
			using (Connection c = fixture.Connect())
			{
				Guid clientGuid = OpenClient(c, "Passwort AG", "PW", out int clientID);
				using (TzQuery answer = c.Ask(TzCommand.SET_PASS_KEY, PassKey(clientGuid, "geheim")))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (var db = fixture.OpenDatabase())
					Assert.Equal(TzUtils.EncodePassKey("geheim"), (string)new SqlCommand("SELECT passKey FROM [Client] WHERE clientID = " + clientID, db).ExecuteScalar());

				using (TzQuery answer = c.Ask(TzCommand.SET_PASS_KEY, PassKey(clientGuid, string.Empty)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (var db = fixture.OpenDatabase())
					Assert.Equal(string.Empty, Convert.ToString(new SqlCommand("SELECT passKey FROM [Client] WHERE clientID = " + clientID, db).ExecuteScalar()));

				// ein Mandant, den es nicht gibt
				using (TzQuery answer = c.Ask(TzCommand.SET_PASS_KEY, PassKey(Guid.NewGuid(), "geheim")))
					Assert.NotEqual(TzCommandError.OK, answer.Result);
			}
		}

		[Fact]
		public void ControlOfIsoCodesIsSetFromTheCurrencyPage()
		{
			using (Connection c = fixture.Connect())
			{
				OpenClient(c, "ISO Währung AG", "IW", out _);
				var ds = new DataSet("DS");
				ds.Tables.Add("Client").Columns.Add("controlMDISO", typeof(bool));
				ds.Tables["Client"].Rows.Add(true);
				using (TzQuery answer = c.Ask(TzCommand.D_SERVER_SET_CLIENT_GEN_CONFIG, ds))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (TzQuery answer = c.Ask(TzCommand.COMCMD_LOAD_DEFAULTS))
					Assert.True(Convert.ToBoolean(answer.DS.Tables["IsDefault"].Rows[0]["controlMDISO"]));
			}
		}

		static DataSet IsoCodes(TzTable table, string originalCode, string convertedCode)
		{
			var ds = new DataSet("DS");
			DataTable codes = ds.Tables.Add("ISOValues");
			codes.Columns.Add("originalCode", typeof(string));
			codes.Columns.Add("convertedCode", typeof(string));
			codes.Rows.Add(originalCode, convertedCode);
			ds.Tables.Add("ISOTable").Columns.Add("tableEnum", typeof(int));
			ds.Tables["ISOTable"].Rows.Add((int)table);
			return ds;
		}

		[Fact]
		public void AnUnknownCurrencyCodeIsConverted()
		{
			using (Connection c = fixture.Connect())
			{
				OpenClient(c, "ISO Umsetzen AG", "IU", out int clientID);
				using (var db = fixture.OpenDatabase())
					new SqlCommand("INSERT INTO [Currency] (clientFID, isoCode, symbol, name, rate) VALUES (" + clientID + ", 'SFR', 'SFR', 'Franken alt', 1)", db).ExecuteNonQuery();

				using (TzQuery answer = c.Ask(TzCommand.UpdateIsoXmlImportCodes, IsoCodes(TzTable.Currency, "SFR", "XSF")))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (var db = fixture.OpenDatabase())
					Assert.Equal(1, (int)new SqlCommand("SELECT COUNT(*) FROM [Currency] WHERE isoCode = 'XSF' AND clientFID = " + clientID, db).ExecuteScalar());

				// ein Code, den der Mandant nicht hat
				using (TzQuery answer = c.Ask(TzCommand.UpdateIsoXmlImportCodes, IsoCodes(TzTable.Currency, "QQQ", "XSF")))
					Assert.NotEqual(TzCommandError.OK, answer.Result);
			}
		}

		[Fact]
		public void PartiesAreMergedWithTheirInvoices()
		{
			using (Connection c = fixture.Connect())
			{
				OpenClient(c, "Zusammenführen AG", "ZF", out int clientID);
				int source, target;
				using (var db = fixture.OpenDatabase())
				{
					new SqlCommand("INSERT INTO [Party] (clientFID, partyNum, name) VALUES (" + clientID + ", 1, 'Muster AG'); INSERT INTO [Party] (clientFID, partyNum, name) VALUES (" + clientID + ", 2, 'Muster AG (doppelt)')", db).ExecuteNonQuery();
					target = Convert.ToInt32(new SqlCommand("SELECT partyID FROM [Party] WHERE partyNum = 1 AND clientFID = " + clientID, db).ExecuteScalar());
					source = Convert.ToInt32(new SqlCommand("SELECT partyID FROM [Party] WHERE partyNum = 2 AND clientFID = " + clientID, db).ExecuteScalar());
					new SqlCommand("INSERT INTO [Invoice] (invoiceID, clientFID, partyFID) VALUES (NEWID(), " + clientID + ", " + source + ")", db).ExecuteNonQuery();
				}

				var ds = new DataSet("DS");
				ds.AddObject(new MergePartyDto(new[] { source }, target));
				using (TzQuery answer = c.Ask(TzCommand.MERGE_PARTIES, ds))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (var db = fixture.OpenDatabase())
				{
					Assert.Equal(target, Convert.ToInt32(new SqlCommand("SELECT partyFID FROM [Invoice] WHERE clientFID = " + clientID, db).ExecuteScalar()));
					Assert.Equal(0, (int)new SqlCommand("SELECT COUNT(*) FROM [Party] WHERE partyID = " + source, db).ExecuteScalar());
				}

				// eine Zielpartei, die es nicht gibt
				ds = new DataSet("DS");
				ds.AddObject(new MergePartyDto(new[] { target }, target + 1000));
				using (TzQuery answer = c.Ask(TzCommand.MERGE_PARTIES, ds))
					Assert.NotEqual(TzCommandError.OK, answer.Result);
			}
		}

		[Fact]
		public void MergedPartiesKeepEachProductCodeOnce()
		{
			using (Connection c = fixture.Connect())
			{
				OpenClient(c, "Produkte zusammenführen AG", "PZ", out int clientID);
				int source, target;
				using (var db = fixture.OpenDatabase())
				{
					new SqlCommand("INSERT INTO [Party] (clientFID, partyNum, name) VALUES (" + clientID + ", 1, 'Lieferant AG'); INSERT INTO [Party] (clientFID, partyNum, name) VALUES (" + clientID + ", 2, 'Lieferant AG (doppelt)')", db).ExecuteNonQuery();
					target = Convert.ToInt32(new SqlCommand("SELECT partyID FROM [Party] WHERE partyNum = 1 AND clientFID = " + clientID, db).ExecuteScalar());
					source = Convert.ToInt32(new SqlCommand("SELECT partyID FROM [Party] WHERE partyNum = 2 AND clientFID = " + clientID, db).ExecuteScalar());
					// beide haben das Produkt Toner, nur die doppelte hat Papier
					new SqlCommand("INSERT INTO [PartyProduct] (partyFID, productCode) VALUES (" + target + ", 'Toner'); INSERT INTO [PartyProduct] (partyFID, productCode) VALUES (" + source + ", 'Toner'); INSERT INTO [PartyProduct] (partyFID, productCode) VALUES (" + source + ", 'Papier')", db).ExecuteNonQuery();
				}

				var ds = new DataSet("DS");
				ds.AddObject(new MergePartyDto(new[] { source }, target));
				using (TzQuery answer = c.Ask(TzCommand.MERGE_PARTIES, ds))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (var db = fixture.OpenDatabase())
				{
					Assert.Equal(1, (int)new SqlCommand("SELECT COUNT(*) FROM [PartyProduct] WHERE productCode = 'Toner' AND partyFID = " + target, db).ExecuteScalar());
					Assert.Equal(1, (int)new SqlCommand("SELECT COUNT(*) FROM [PartyProduct] WHERE productCode = 'Papier' AND partyFID = " + target, db).ExecuteScalar());
					Assert.Equal(0, (int)new SqlCommand("SELECT COUNT(*) FROM [PartyProduct] WHERE partyFID = " + source, db).ExecuteScalar());
				}
			}
		}
	}
}
