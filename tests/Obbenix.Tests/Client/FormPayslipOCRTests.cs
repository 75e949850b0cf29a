using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using Xunit;
using ZXing;
using ZXing.QrCode;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Erkennung der Rechnungen (015 FormPayslipOCR) gegen einen im Test gestarteten TzServer: das Fenster listet die
	/// Bilder im Posteingang der Kreditorenrechnungen (ScanInboxPath des Mandanten), «Start» liest sie mit dem
	/// Scan-Dienst (ScanServiceClient, unter Linux im eigenen Prozess) und füllt die Zeilen: Betrag, Währung, Datum,
	/// gelesener QR-Inhalt und die Partei, die es über die QR-IBAN ihres Zahlungswegs findet. Ein Bild ohne Code
	/// bleibt ohne Rechnung und zeigt die Meldung des Abbruchs.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class FormPayslipOCRTests : IDisposable
	{
		const string QrIban = "CH4431999123000889012";

		static string QrBill(string account) => string.Join("\n",
			"SPC", "0200", "1", account, "S", "Robert Schneider AG", "Rue du Lac", "1268", "2501", "Biel", "CH",
			"", "", "", "", "", "", "", "1949.75", "CHF", "S", "QR-Kreditor AG", "Grosse Marktgasse", "28", "9400", "Rorschach", "CH",
			"QRR", "210000000003139471430009017", "Auftrag vom 01.12.2026", "EPD", "//S1/10/10201409/11/261201/40/0:30");

		readonly TzServerFixture fixture;
		readonly string dir = Path.Combine(Path.GetTempPath(), "FormPayslipOCRTests_" + Guid.NewGuid().ToString("N"));

		public FormPayslipOCRTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		/// <summary>Neuer Mandant mit Geschäftsjahr 2026 und dem Lieferanten Robert Schneider AG (Zahlungsweg QR auf seine QR-IBAN).</summary>
		Guid NewClientWithSupplier(string name, string code)
		{
			Guid clientGuid;
			int clientID;
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1)), out clientID);
			}
			using (SqlConnection db = fixture.OpenDatabase())
			{
				Func<string, int> insert = sql =>
				{
					using (var cmd = new SqlCommand(sql + "; SELECT CAST(SCOPE_IDENTITY() AS int)", db))
						return (int)cmd.ExecuteScalar();
				};
				int chf = insert($"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({clientID}, 'CHF', 'Franken', 1, 1)");
				int account = insert($"INSERT INTO [Account] ([currencyFID]) VALUES ({chf})");
				int supplier = insert($"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({clientID}, 100, 'Schneider', 'Robert Schneider AG')");
				insert("INSERT INTO [PayMethod] ([partyFID], [payTypeFID], [accountFID], [personRole], [accountNum], [name]) " +
					$"VALUES ({supplier}, {(int)TzPaymentType.QR}, {account}, 3, 'CH44 3199 9123 0008 8901 2', 'Robert Schneider AG')");
			}
			return clientGuid;
		}

		void Login(TzClient client, Guid clientGuid)
		{
			client.UseSSL = false;
			string message = null;
			for (int i = 0; ; i++)
			{
				Assert.True(client.Connect("127.0.0.1:" + fixture.Server.Port, out message), message);
				client.LoginName = "TopUser";
				client.Password = string.Empty;
				if (client.Login(out message))
					break;
				TzCommandError error = client.CmdError;
				client.Disconnect();
				Assert.True(error == TzCommandError.AccountLockedTryLater && i < 20, message);
				Thread.Sleep(1000);
			}
			Assert.Equal(TzCommandError.OK, client.LoadClients());
			Assert.Equal(TzCommandError.OK, client.SetGlobalClient(client.Clients.Single(c => c.GUID == clientGuid)));
		}

		/// <summary>Öffnet das Fenster, startet die Erkennung und wartet, bis jede Zeile ihr Ergebnis zeigt.</summary>
		static TzGrid ScanInbox(FormPayslipOCR form)
		{
			form.Show();
			Application.DoEvents();
			TzGrid grid = (TzGrid)form.Controls.Find("filesGrid_v6", true).Single();
			ToolStrip strip = form.Controls.OfType<ToolStripContainer>().Single().TopToolStripPanel.Controls.OfType<ToolStrip>().Single();
			strip.Items[0].PerformClick(); // Start
			Stopwatch watch = Stopwatch.StartNew();
			while (grid.Rows.Cast<TzRow>().Any(r => !r["party"].Visible) && watch.Elapsed.TotalSeconds < 120)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			Application.DoEvents();
			return grid;
		}

		static TzRow Row(TzGrid grid, string fileName) => grid.Rows.Cast<TzRow>().Single(r => (string)r["fileName"].Value == fileName);

		[Fact]
		public void QrBillImageInTheInboxFillsItsRowAndFindsTheSupplierByQrIban()
		{
			using var ui = new ThreadUiContext();
			Guid clientGuid = NewClientWithSupplier("OCR-Kreditor AG", "OC1");
			var writer = new BarcodeWriter { Format = BarcodeFormat.QR_CODE, Options = new QrCodeEncodingOptions { Width = 600, Height = 600, Margin = 4 } };
			using (var bitmap = writer.Write(QrBill(QrIban)))
				bitmap.Save(Path.Combine(dir, "qrbill.png"), ImageFormat.Png);

			using (TzClient client = new TzClient())
			{
				Login(client, clientGuid);
				client.ClientCfg.ScanInboxPath = dir;
				using (FormPayslipOCR form = new FormPayslipOCR())
				{
					TzGrid grid = ScanInbox(form);

					TzRow row = Row(grid, "qrbill.png");
					var arg = (OCREventArg)row.Tag;
					Assert.Equal(OCRState.Recognized, arg.State);
					Assert.Equal(1949.75m, row["amount"].Value);
					Assert.Equal("CHF", row["currency"].Value);
					Assert.Equal(new DateTime(2026, 12, 1), row["invoiceDate"].Value);
					Assert.Equal(QrBill(QrIban), row["metadata"].Value);
					Assert.Equal("Robert Schneider AG", row["party"].Value);
					Assert.NotEqual(-1, arg.InvoiceData.payMethodFID);
					Assert.Null(row["message"].Value);
					form.Close();
				}
			}
		}

		[Fact]
		public void ImageWithoutCodeStaysWithoutInvoiceAndShowsTheCancelMessage()
		{
			using var ui = new ThreadUiContext();
			Guid clientGuid = NewClientWithSupplier("OCR-Leer AG", "OC2");
			using (var bitmap = new System.Drawing.Bitmap(600, 600))
			{
				using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
					graphics.Clear(System.Drawing.Color.White);
				bitmap.Save(Path.Combine(dir, "empty.png"), ImageFormat.Png);
			}

			using (TzClient client = new TzClient())
			{
				Login(client, clientGuid);
				client.ClientCfg.ScanInboxPath = dir;
				using (FormPayslipOCR form = new FormPayslipOCR())
				{
					TzGrid grid = ScanInbox(form);

					TzRow row = Row(grid, "empty.png");
					var arg = (OCREventArg)row.Tag;
					Assert.Equal(OCRState.Cancelled, arg.State);
					Assert.Null(arg.Invoice);
					Assert.False(row["amount"].Visible);
					Assert.Null(row["party"].Value);
					Assert.Equal(TzLocalization.Localize("ID_SCAN_FILE_CANCELLED"), row["message"].Value);
					Assert.NotNull(row["status"].Value);
					form.Close();
				}
			}
		}
	}
}
