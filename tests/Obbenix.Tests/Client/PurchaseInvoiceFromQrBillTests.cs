using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using IxtaVik;
using Obbenix.Tests.Server;
using PelvaTor;
using Xunit;
using ZXing;
using ZXing.QrCode;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Kreditorenrechnung aus dem Bild einer QR-Rechnung, wie der PelvaTor sie erfasst, gegen einen im Test gestarteten
	/// TzServer: der Client liest das Bild mit seinem Scan-Dienst (TzClient.ScanDocument, ScanServiceClient; unter Linux
	/// im eigenen Prozess), schickt den gelesenen QR-Beleg an den Server (TzClient.SaveQrBillInvoice,
	/// CMD_INVOICE_CREATE_FROM_QRBILL) und liest die offenen Posten der Kreditoren (CMD_INVOICES_GET, Ansicht der Seite
	/// "Rechnungen"). Unter der Demo-Lizenz weist der Server das Speichern ab (LICENSE_NO_LICENSE), nachdem er den
	/// Lieferanten über seine QR-IBAN gefunden hat; die offenen Posten bleiben leer.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class PurchaseInvoiceFromQrBillTests : IDisposable
	{
		const string QrIban = "CH4431999123000889012";
		const string QrReference = "210000000003139471430009017";

		static string QrBill(string account) => string.Join("\n",
			"SPC", "0200", "1", account, "S", "Robert Schneider AG", "Rue du Lac", "1268", "2501", "Biel", "CH",
			"", "", "", "", "", "", "", "1949.75", "CHF", "S", "QR-Kreditor AG", "Grosse Marktgasse", "28", "9400", "Rorschach", "CH",
			"QRR", QrReference, "Auftrag vom 01.12.2026", "EPD", "//S1/10/10201409/11/261201/40/0:30");

		readonly TzServerFixture fixture;
		readonly string dir = Path.Combine(Path.GetTempPath(), "PurchaseInvoiceFromQrBillTests_" + Guid.NewGuid().ToString("N"));

		public PurchaseInvoiceFromQrBillTests(TzServerFixture fixture)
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

		/// <summary>Bild (PNG) mit dem QR-Code des Belegs.</summary>
		string SaveQrImage(string payload)
		{
			var writer = new BarcodeWriter { Format = BarcodeFormat.QR_CODE, Options = new QrCodeEncodingOptions { Width = 600, Height = 600, Margin = 4 } };
			string path = Path.Combine(dir, "qrbill.png");
			using (var bitmap = writer.Write(payload))
				bitmap.Save(path, ImageFormat.Png);
			return path;
		}

		/// <summary>Die offenen Posten der Kreditoren, wie die Seite "Rechnungen" sie holt (Ansicht PayablesInvoice).</summary>
		static DataTable OpenPayablesInvoices(TzClient client)
		{
			using (TzQuery query = new TzQuery(client, TzCommand.GetInvoices))
			{
				DataTable view = query.DS.Tables.Add("DataView");
				view.Columns.Add("dataViewEnumFID", typeof(int));
				view.Rows.Add((int)TzDataViewEnum.PayablesInvoice);
				using (TzQuery answer = client.ProcessQuery(query))
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					return answer.DS.Tables["Invoice"].Copy();
				}
			}
		}

		[Fact]
		public void QrBillImageIsReadIntoInvoiceFieldsAndTheDemoLicenceRefusesTheOpenItem()
		{
			Guid clientGuid = NewClientWithSupplier("QR-Kreditor AG", "QK1");
			using (TzClient client = new TzClient())
			{
				Login(client, clientGuid);

				OCREventArg scanned = client.ScanDocument(SaveQrImage(QrBill(QrIban)), CancellationToken.None).Result;

				Assert.Equal(OCRState.Recognized, scanned.State);
				var invoice = Assert.IsType<ScanQrBillInvoice>(scanned.Invoice);
				Assert.Equal(QrIban, invoice.IBAN);
				Assert.Equal(QrReference, invoice.ReferenceNum);
				Assert.Equal("10201409", invoice.FreeInvoiceNum);
				Assert.Equal(1949.75m, scanned.InvoiceData.Amount);
				Assert.Equal(new DateTime(2026, 12, 1), scanned.InvoiceData.InvoiceDate);

				DradaVel.Invoice saved;
				Assert.Equal(TzCommandError.LICENSE_NO_LICENSE, client.SaveQrBillInvoice(invoice.Metadata.MetaDataSource, out saved));
				Assert.Null(saved);
				Assert.Empty(OpenPayablesInvoices(client).Rows);
			}
		}

		[Fact]
		public void ImageWithoutQrCodeComesBackCancelledWithoutInvoice()
		{
			string path = Path.Combine(dir, "empty.png");
			using (var bitmap = new System.Drawing.Bitmap(600, 600))
			{
				using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
					graphics.Clear(System.Drawing.Color.White);
				bitmap.Save(path, ImageFormat.Png);
			}
			// das Lesen des Bildes braucht keinen Server
			using (TzClient client = new TzClient())
			{
				OCREventArg scanned = client.ScanDocument(path, CancellationToken.None).Result;

				Assert.Equal(OCRState.Cancelled, scanned.State);
				Assert.Null(scanned.Invoice);
				Assert.Equal(0m, scanned.InvoiceData.Amount);
			}
		}
	}
}
