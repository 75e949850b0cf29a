using System;
using System.Data;
using System.IO;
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
	/// Import einer Abacus-Buchungsdatei (015 TzAbacusCSVParser): der Parser liest die Buchungssätze und legt
	/// Buchungen und Belege in das DataSet, das TzFormImport mit TzCommand.UpdateData an den Server schickt.
	/// </summary>
	public class AbacusCsvImportTests : IDisposable
	{
		readonly string folder = Path.Combine(Path.GetTempPath(), "obbenix-abacus-" + Guid.NewGuid().ToString("N"));

		public AbacusCsvImportTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		/// <summary>Ein Abacus-Satz: 56 Felder, belegt sind die, die der Parser liest.</summary>
		static string Record(string nr, string date, string account, string contraAccount, string text, string amount,
			string debitCredit, string kind, string lines, string currency)
		{
			string[] f = Enumerable.Repeat(string.Empty, 56).ToArray();
			f[0] = nr; f[2] = date; f[3] = account; f[4] = contraAccount; f[5] = "\"" + text + "\"";
			f[6] = amount; f[8] = debitCredit; f[15] = kind; f[20] = lines; f[23] = currency; f[24] = currency;
			f[36] = "0"; f[43] = "0"; f[55] = "0";
			return string.Join(",", f);
		}

		static TzImportSettings Settings()
		{
			TzImportSettings settings = new TzImportSettings();
			settings.CodePage = 65001;
			return settings;
		}

		[Fact]
		public void AbacusJournalBecomesTransactionsWithTheirPostings()
		{
			string path = Path.Combine(folder, "journal.csv");
			File.WriteAllLines(path, new[]
			{
				// einfache Buchung 1020 an 3200
				Record("1", "15.03.2026", "1020", "3200", "Barverkauf", "250.00", "S", "B", "0", "CHF"),
				// Sammelbuchung: Kopf auf 1020, zwei Gegenzeilen
				Record("2", "16.03.2026", "1020", "", "Sammelzahlung", "300.00", "S", "C", "2", "CHF"),
				Record("2", "16.03.2026", "", "4000", "Material", "100.00", "S", "S", "2", "CHF"),
				Record("2", "16.03.2026", "", "4200", "Handelsware", "200.00", "S", "S", "2", "CHF"),
			});

			using (TzAbacusCSVParser parser = new TzAbacusCSVParser(Settings(), path))
			{
				Assert.Null(Parse(parser));

				DataSet ds = parser.ResultDS;
				DataTable transactions = ds.Tables[TzTableProvider.Instance[TzTable.Transaction].TableName];
				DataTable postings = ds.Tables[TzTableProvider.Instance[TzTable.Posting].TableName];
				Assert.Equal(2, transactions.Rows.Count);
				Assert.Equal(5, postings.Rows.Count);

				string amount = TzAttributProvider.GetShortName(TzPostingFilter.amount);
				string isDebit = TzAttributProvider.GetShortName(TzPostingFilter.isDebit);
				string text = TzAttributProvider.GetShortName(TzPostingFilter.text);
				string transaction = TzAttributProvider.GetShortName(TzPostingFilter.transactionFID);
				string account = TzAttributProvider.GetShortName(TzPostingFrnFilter.accountCode);
				string type = TzAttributProvider.GetShortName(TzTransactionFilter.transactionTypeFID);
				string docDate = TzAttributProvider.GetShortName(TzTransactionFilter.docDate);

				// einfache Buchung: 1020 im Soll, 3200 im Haben, ein Beleg vom 15.3.
				DataRow[] cash = postings.Select(text + " = 'Barverkauf'");
				Assert.Equal(2, cash.Length);
				Assert.Equal(cash[0][transaction], cash[1][transaction]);
				Assert.All(cash, r => Assert.Equal(250m, Convert.ToDecimal(r[amount])));
				Assert.Equal("1020", cash.Single(r => Convert.ToBoolean(r[isDebit]))[account]);
				Assert.Equal("3200", cash.Single(r => !Convert.ToBoolean(r[isDebit]))[account]);
				DataRow simple = transactions.Select(transactions.Columns[0].ColumnName + " = '" + cash[0][transaction] + "'").Single();
				Assert.Equal((int)TzTransactionType.Simple, Convert.ToInt32(simple[type]));
				Assert.Equal(new DateTime(2026, 3, 15), simple[docDate]);

				// Sammelbuchung: Kopf im Soll, die Gegenzeilen im Haben am selben Beleg, zusammen ausgeglichen
				DataRow head = postings.Select(text + " = 'Sammelzahlung'").Single();
				Assert.Equal("1020", head[account]);
				DataRow[] lines = postings.Select(transaction + " = '" + head[transaction] + "'").Where(r => r != head).ToArray();
				Assert.Equal(new[] { "4000", "4200" }, lines.Select(r => (string)r[account]).OrderBy(c => c).ToArray());
				Assert.All(lines, r => Assert.False(Convert.ToBoolean(r[isDebit])));
				Assert.Equal(Convert.ToDecimal(head[amount]), lines.Sum(r => Convert.ToDecimal(r[amount])));
				DataRow compound = transactions.Select(transactions.Columns[0].ColumnName + " = '" + head[transaction] + "'").Single();
				Assert.Equal((int)TzTransactionType.Compound, Convert.ToInt32(compound[type]));
			}
		}

		/// <summary>
		/// Ein Steuersatz der Datei, den der Mandant nicht hat, bekommt eine ID, die keiner seiner Steuersätze trägt, auch wenn
		/// diese nicht nach ID geordnet kommen: der neue Satz kommt ins DataSet, die Buchung zeigt auf ihn.
		/// </summary>
		[Fact]
		public void ANewTaxRateGetsAnIdNoneOfTheClientsTaxRatesHas()
		{
			string path = Path.Combine(folder, "mwst.csv");
			string[] f = Record("3", "17.03.2026", "1020", "3200", "Verkauf", "108.10", "S", "B", "0", "CHF").Split(',');
			f[35] = "NEU"; f[40] = "8.1"; f[41] = "N81"; f[43] = "1";
			File.WriteAllText(path, string.Join(",", f) + "\n");
			TzImportSettings settings = Settings();
			// ohne Umschlüsselung (sonst fragte TzFormVATConversion nach dem unbekannten Code)
			settings.ImportVatConversionKind = TzImportVatConversionKind.None;

			using (TzAbacusCSVParser parser = new TzAbacusCSVParser(settings, path))
			using (ManualResetEvent done = new ManualResetEvent(false))
			{
				parser.NeedData += e =>
				{
					e.DataTable = new TzDataRow(e.TableEnum).CreateTableSchema();
					// die Steuersätze des Mandanten, nicht nach ID geordnet
					for (int id = 2; e.TableEnum.Equals(TzTable.VAT) && id > 0; id--)
					{
						TzDataRow vat = new TzDataRow(TzTable.VAT) { ID = id };
						vat[TzVATFilter.TaxID].Value = "ALT" + id;
						vat.ExportToDataRow(e.DataTable);
					}
				};
				string breakMessage = null;
				parser.DataParsed += delegate { done.Set(); };
				parser.BreakParsed += (message, byUser, ex) => { breakMessage = message; done.Set(); };
				parser.Start();
				Assert.True(done.WaitOne(30000), "Parser endet nicht");
				Assert.Null(breakMessage);

				DataTable vats = parser.ResultDS.Tables[TzTableProvider.Instance[TzTable.VAT].TableName];
				int newId = new TzDataRow(vats.Rows.Cast<DataRow>().Single()).ID;
				Assert.DoesNotContain(newId, new[] { 1, 2 });
				DataTable postings = parser.ResultDS.Tables[TzTableProvider.Instance[TzTable.Posting].TableName];
				Assert.Contains(postings.Rows.Cast<DataRow>(), r => Convert.ToInt32(r[TzAttributProvider.GetShortName(TzPostingFilter.VATID)]) == newId);
			}
		}

		[Fact]
		public void ACollectiveRecordWithMissingContraLinesIsRefusedWithTheParsersMessage()
		{
			string path = Path.Combine(folder, "kaputt.csv");
			File.WriteAllLines(path, new[]
			{
				Record("7", "16.03.2026", "1020", "", "Sammelzahlung", "300.00", "S", "C", "2", "CHF"),
				Record("7", "16.03.2026", "", "4000", "Material", "100.00", "S", "S", "2", "CHF"),
			});

			using (TzAbacusCSVParser parser = new TzAbacusCSVParser(Settings(), path))
			{
				Assert.Equal("Abacus CSV read error", Parse(parser));
				Assert.False(parser.Success);
			}
		}
	}
}
