using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using ATM;
using IxtaVik;
using TelbeNix;
using Xunit;
using static Obbenix.Tests.Client.ImportIntoClientTests;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Import einer XML-Sicherung eines Mandanten, roh oder als ZIP mit Belegdokumenten (015 TzXMLParser,
	/// TzZipXMLParser): die Tabellen der Sicherung werden das DataSet, das TzFormImport an den Server schickt.
	/// </summary>
	public class XmlBackupImportTests : IDisposable
	{
		readonly string folder = Path.Combine(Path.GetTempPath(), "obbenix-xml-" + Guid.NewGuid().ToString("N"));

		public XmlBackupImportTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		/// <summary>Eine Sicherung mit zwei Währungen; extraColumn fügt eine Spalte hinzu, die Obbenix nicht kennt.</summary>
		string WriteBackup(string fileName, string extraColumn)
		{
			DataTable currencies = new TzDataRow(TzTable.Currency).CreateTableSchema();
			string iso = TzAttributProvider.GetShortName(TzCurrencyFilter.isoCode);
			string name = TzAttributProvider.GetShortName(TzCurrencyFilter.name);
			if (extraColumn != null)
				currencies.Columns.Add(extraColumn, typeof(string));
			DataRow eur = currencies.NewRow(); eur[iso] = "EUR"; eur[name] = "Euro"; currencies.Rows.Add(eur);
			DataRow usd = currencies.NewRow(); usd[iso] = "USD"; usd[name] = "US-Dollar"; currencies.Rows.Add(usd);
			using (DataSet ds = new DataSet("Obbenix"))
			{
				ds.Tables.Add(currencies);
				string path = Path.Combine(folder, fileName);
				ds.WriteXml(path, XmlWriteMode.WriteSchema);
				return path;
			}
		}

		/// <summary>Führt den Parser wie TzFormImport aus; gibt die Abbruchmeldung zurück (null: fertig).</summary>
		static string Parse(TzParser parser, Action<string> message = null)
		{
			string breakMessage = null;
			using (ManualResetEvent done = new ManualResetEvent(false))
			{
				parser.MessageAppeared += delegate(string caption, string text, string description) { if (message != null) message(description); };
				parser.DataParsed += delegate { done.Set(); };
				parser.BreakParsed += delegate(string text, bool byUser, Exception ex) { breakMessage = text; done.Set(); };
				parser.Start();
				Assert.True(done.WaitOne(30000), "Parser endet nicht");
			}
			return breakMessage;
		}

		static string[] Currencies(TzParser parser)
		{
			DataTable table = parser.ResultDS.Tables[TzTableProvider.Instance[TzTable.Currency].TableName];
			return table.Rows.Cast<DataRow>().Select(r => (string)r[TzAttributProvider.GetShortName(TzCurrencyFilter.isoCode)]).OrderBy(c => c).ToArray();
		}

		[Fact]
		public void XmlBackupTablesArriveAndAnUnknownColumnIsReported()
		{
			string path = WriteBackup("Mandant.xml", "legacyFlag");
			string unknown = null;

			using (TzXMLParser parser = new TzXMLParser(Settings(), path))
			{
				Assert.Null(Parse(parser, d => unknown = d));

				Assert.Equal(new[] { "EUR", "USD" }, Currencies(parser));
				Assert.Equal(2, ((TableParseInfo)parser.Data[TzTable.Currency]).CountRows);
				// die Spalte, die Obbenix nicht kennt, wird gemeldet
				Assert.Equal(TzTableProvider.Instance[TzTable.Currency].TableName + ".legacyFlag", unknown);
			}
		}

		[Fact]
		public void ZipBackupIsUnpackedAndItsDocumentsAreKeptAside()
		{
			string xml = WriteBackup("Mandant.xml", null);
			string zip = Path.Combine(folder, "Mandant.zip");
			using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
			{
				archive.CreateEntryFromFile(xml, "Mandant.xml");
				using (StreamWriter docs = new StreamWriter(archive.CreateEntry("Documents.zip").Open()))
					docs.Write("Belege");
			}

			using (TzZipXMLParser parser = new TzZipXMLParser(Settings(), zip))
			{
				Assert.Null(Parse(parser));

				Assert.Equal(new[] { "EUR", "USD" }, Currencies(parser));
				Assert.True(File.Exists(parser.DocsFilePath));
				Assert.Equal("Belege", File.ReadAllText(parser.DocsFilePath));
				File.Delete(parser.DocsFilePath);
			}
		}
		[Fact]
		public void ATruncatedBackupIsRefusedWithTheMessageOfTheXmlReader()
		{
			string path = WriteBackup("Mandant.xml", null);
			string text = File.ReadAllText(path);
			// die Sicherung bricht mitten in den Zeilen ab
			File.WriteAllText(path, text.Substring(0, text.LastIndexOf("<Currency>")));

			using (TzXMLParser parser = new TzXMLParser(Settings(), path))
			{
				// die Meldung des XML-Lesers, ohne Tabellen im Ergebnis
				Assert.StartsWith("Unexpected end of file has occurred.", Parse(parser));
				Assert.DoesNotContain(parser.ResultDS.Tables.Cast<DataTable>(), t => t.Rows.Count > 0);
			}
		}

		[Fact]
		public void TheSameBackupEncryptedTwiceWithOnePasswordGivesOtherDataAndBothDecrypt()
		{
			string first = WriteBackup("Mandant.xml", null);
			string second = Path.Combine(folder, "Kopie.xml");
			File.Copy(first, second);
			TzXMLEncryptor.Encrypt(first, "Kennwort-7");
			TzXMLEncryptor.Encrypt(second, "Kennwort-7");

			// gleicher Inhalt, gleiches Kennwort: schon der erste Block darf nicht gleich sein
			Func<string, string> cipher = path => System.Xml.Linq.XDocument.Load(path).Descendants().Single(e => e.Name.LocalName == "CipherValue").Value;
			Assert.NotEqual(cipher(first).Substring(0, 44), cipher(second).Substring(0, 44));

			TzXMLEncryptor.Decrypt(first, "Kennwort-7");
			TzXMLEncryptor.Decrypt(second, "Kennwort-7");
			Assert.Equal(File.ReadAllText(first), File.ReadAllText(second));
			Assert.Contains("US-Dollar", File.ReadAllText(first));
		}
	}
}
