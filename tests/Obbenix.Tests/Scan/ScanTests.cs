using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using BelviTor;
using TordaVo;
using TordaVo.Converters;
using TordaVo.Core;
using TordaVo.Core.Adapters;
using TordaVo.DTO;
using TordaVo.Extractors;
using TordaVo.Parsers;
using TordaVo.Readers;
using Xunit;
using ZXing;
using ZXing.QrCode;

namespace Obbenix.Tests.Scan
{
    public class ScanTests : IDisposable
    {
        // QR-Rechnung wie im Beispiel der Implementation Guidelines: QR-IBAN, QR-Referenz, Swico-S1-Rechnungsinformationen
        private const string QrPayload = "SPC\n0200\n1\nCH4431999123000889012\nS\nRobert Schneider AG\nRue du Lac\n1268\n2501\nBiel\nCH\n\n\n\n\n\n\n\n1949.75\nCHF\nS\nPia-Maria Rutschmann-Schnyder\nGrosse Marktgasse\n28\n9400\nRorschach\nCH\nQRR\n210000000003139471430009017\nAuftrag vom 15.06.2020\nEPD\n//S1/10/10201409/11/200701/20/140.000-53/30/102673831/31/200615/32/7.7/40/2:10;0:30";

        // ESR: Betrag CHF 3949.75, 27-stellige Referenz, Teilnehmer 01-162-8, alle Prüfziffern nach Modulo 10 rekursiv
        private const string CodeLine = "0100003949753>210000000003139471430009017+ 010001628>";

        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ScanTests_" + Guid.NewGuid().ToString("N"));

        public ScanTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        // wie TordaVo.exe (034 Program.Main) die Klassen zusammensetzt
        private static TordaVo.Core.ScanService CreateScanService()
        {
            return new TordaVo.Core.ScanService(
                new PdfToImageFileConverter(),
                new IExtractor[] { new QrBillExtractor(new QrBillParser()), new PayslipExtractor(new PayslipParser()) },
                new BitmapReader());
        }

        private string SaveQrImage(string payload)
        {
            var writer = new BarcodeWriter { Format = BarcodeFormat.QR_CODE, Options = new QrCodeEncodingOptions { Width = 600, Height = 600, Margin = 4 } };
            string path = Path.Combine(_dir, "qrbill.png");
            using (var bitmap = writer.Write(payload))
                bitmap.Save(path, ImageFormat.Png);
            return path;
        }

        [Fact]
        public void QrBillImage_IsRecognizedIntoItsFields()
        {
            var result = CreateScanService().Recognize(SaveQrImage(QrPayload), null, CancellationToken.None).Result;

            var qrBill = Assert.IsType<QrBillInvoice>(result.Invoice).Metadata.QrBill;
            Assert.Equal("CH4431999123000889012", qrBill.Account);
            Assert.Equal("Robert Schneider AG", qrBill.Creditor.Name);
            Assert.Equal(new[] { "Rue du Lac", "1268", "2501", "Biel", "CH" }, new[] { qrBill.Creditor.Address.Street, qrBill.Creditor.Address.HouseNumber, qrBill.Creditor.Address.PostalCode, qrBill.Creditor.Address.City, qrBill.Creditor.Address.Country });
            Assert.Equal("Pia-Maria Rutschmann-Schnyder", qrBill.UltimateDebtor.Name);
            Assert.Equal(1949.75m, qrBill.Amount);
            Assert.Equal("CHF", qrBill.Currency);
            Assert.Equal("210000000003139471430009017", qrBill.Reference);
            Assert.Equal("Auftrag vom 15.06.2020", qrBill.UnstructuredMessage);
            Assert.Equal("10201409", qrBill.BillingInformation.BillNumber);
            Assert.Equal(new DateTime(2020, 7, 1), qrBill.BillingInformation.VaucherDate);
            Assert.Equal(7.7m, qrBill.BillingInformation.VatDetails.Single().Rate);
            Assert.Equal(new[] { 10, 30 }, qrBill.BillingInformation.Conditions.Select(c => c.Days));
        }

        [Fact]
        public void PayslipImage_CodeLineIsReadByOcrAndSplit()
        {
            string path = Path.Combine(_dir, "payslip.png");
            // unterer Teil eines Einzahlungsscheins bei 300 dpi, Codierzeile in OCR-B
            using (var bitmap = new Bitmap(2480, 1240))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font("OCR B", 10, GraphicsUnit.Point))
            {
                bitmap.SetResolution(300, 300);
                graphics.Clear(Color.White);
                graphics.DrawString(CodeLine, font, Brushes.Black, 700, 1150);
                bitmap.Save(path, ImageFormat.Png);
            }

            var result = CreateScanService().Recognize(path, new[] { new ScanOptions { ScanTarget = ScanTarget.PAYSLIP } }, CancellationToken.None).Result;

            var invoice = Assert.IsType<PayslipInvoice>(result.Invoice);
            Assert.Equal(CodeLine.Replace(" ", ""), invoice.Metadata.MetaDataSource);
            Assert.Equal(3949.75m, invoice.Metadata.Payslip.Amount);
            Assert.Equal("CHF", invoice.Metadata.Payslip.Currency);
            Assert.Equal("210000000003139471430009017", invoice.Metadata.Payslip.Reference);
            Assert.Equal("010001628", invoice.Metadata.Payslip.Account);
        }

        [Theory]
        [InlineData(CodeLine, ESRCheckResult.OK)]
        [InlineData("0100003949753>210000000003139471430009018+ 010001628>", ESRCheckResult.CHECK_DIGIT_INVALID_REFERENCE_NUM)]
        [InlineData("0100003949754>210000000003139471430009017+ 010001628>", ESRCheckResult.CHECK_DIGIT_INVALID_AMOUNT)]
        [InlineData("0100003949753>210000000003139471430009017+ 010001629>", ESRCheckResult.CHECK_DIGIT_INVALID_PARTY_NUM)]
        public void PayslipCodeLine_CheckDigitsAreChecked(string codeLine, ESRCheckResult expected)
        {
            Assert.Equal(expected, new PayslipNumber(codeLine).CheckResult);
        }

        [Fact]
        public void PayslipParser_RejectsWrongCheckDigit()
        {
            Assert.Throws<System.FormatException>(() => new PayslipParser().Parse("0100003949754>210000000003139471430009017+ 010001628>"));
        }

        [Fact]
        public void PdfPages_AreTurnedIntoOneImageThatTheExtractorsRead()
        {
            string pdf = Path.Combine(_dir, "invoice.pdf");
            File.WriteAllText(pdf, BuildPdf("0 0 1 rg 10 10 50 50 re f", QrContent(QrPayload)), Encoding.ASCII);
            var context = new ScanContext(72, false, ScanTarget.QR);
            var logger = TordaVo.Core.Services.LoggerFactory.CreateLogger(pdf);

            string image = new PdfToImageFileConverter().Convert(logger, pdf, context, CancellationToken.None).Result;

            var sizes = new BitmapReader().GetBitmaps(logger, image).Select(b => b.Size).ToList();
            Assert.Equal(new[] { new Size(300, 300), new Size(300, 300) }, sizes);
            Assert.Contains(image, context.TempFiles);
            context.TempFiles.ForEach(File.Delete);

            var before = Directory.GetFiles(Path.GetTempPath(), "TordaVo_*");
            var result = CreateScanService().Recognize(pdf, null, CancellationToken.None).Result;
            Assert.Equal("210000000003139471430009017", Assert.IsType<QrBillInvoice>(result.Invoice).Metadata.QrBill.Reference);
            Assert.Empty(Directory.GetFiles(Path.GetTempPath(), "TordaVo_*").Except(before));
        }

        private class ScanCallback : IScanServiceCallback
        {
            public readonly bool AllowCopy;
            public readonly List<string[]> Scans = new List<string[]>();
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim();

            public ScanCallback(bool allowCopy)
            {
                AllowCopy = allowCopy;
            }

            public bool OnFileCopyRequest(string filePath, string copyPath)
            {
                if (AllowCopy) File.Copy(filePath, copyPath);
                return AllowCopy;
            }

            public void OnScan(string filePath, string invoiceData, string invoiceType, string logMessage)
            {
                Scans.Add(new[] { filePath, invoiceData, invoiceType, logMessage });
            }

            public void OnScanFiles()
            {
                Done.Set();
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ScanHost_RecognizesFilesAndReportsThroughTheCallback(bool allowCopy)
        {
            string path = SaveQrImage(QrPayload);
            var callback = new ScanCallback(allowCopy);
            var host = BelviTor.ScanService.Create(Path.Combine(_dir, "host"), callback);

            host.ScanFiles(new[] { path });

            Assert.True(callback.Done.Wait(TimeSpan.FromMinutes(2)));
            var scan = Assert.Single(callback.Scans);
            Assert.Equal(path, scan[0]);
            if (allowCopy)
            {
                Assert.Equal(InvoiceType.QrBill, (InvoiceType)Enum.Parse(typeof(InvoiceType), scan[2]));
                var invoice = new ObbenixObjectSerializer().Deserialize<QrBillInvoice>(scan[1]);
                Assert.Equal(1949.75m, invoice.Metadata.QrBill.Amount);
            }
            else
            {
                Assert.Null(scan[1]);
                Assert.Equal("FILE_NOT_FOUND", scan[3]);
            }
            Assert.Empty(Directory.GetFiles(Path.Combine(_dir, "host")));
        }

        [Theory]
        [InlineData(null, "SPC\n0200\n1", typeof(InvalidLengthException))]
        [InlineData("SPC\n", "BCD\n", typeof(InvalidQrTypeException))]
        [InlineData("\n0200\n", "\n0100\n", typeof(InvalidVersionException))]
        [InlineData("\n0200\n1\n", "\n0200\n2\n", typeof(InvalidCodingTypeException))]
        [InlineData("\nEPD\n", "\n\n", typeof(MissingTrailerException))]
        [InlineData("\nS\nRobert", "\nX\nRobert", typeof(InvalidAddressTypeException))]
        [InlineData("2:10;0:30", "2:10;0:30\nalt1\nalt2\nalt3", typeof(InvalidAlternativeSchemesCount))]
        public void QrBillParser_RejectsPayloadsOutsideTheStandard(string oldValue, string newValue, Type expected)
        {
            string payload = oldValue == null ? newValue : QrPayload.Replace(oldValue, newValue);

            Assert.IsType(expected, Record.Exception(() => new QrBillParser().Parse(payload)));
        }

        [Theory]
        [InlineData("//S1/10/X.66711\\/8824/11/200712/20/MW-2020-04/30/107978798/31/180508180531/32/2.5:117.22;7.7:2700/33/7.7:22.5/40/3:5;1.5:20;1:40;0:60", "X.66711/8824")]
        [InlineData("//S2/10/4711", null)]
        [InlineData("Rechnung 4711", null)]
        public void BillingInfoParser_ReadsSwicoS1(string input, string billNumber)
        {
            var info = new BillingInfoParser().Parse(input);

            Assert.Equal(billNumber, info?.BillNumber);
            if (billNumber == null) return;
            Assert.Equal(new[] { new DateTime(2018, 5, 8), new DateTime(2018, 5, 31) }, info.VatDates);
            Assert.Equal(new decimal?[] { 117.22m, 2700m }, info.VatDetails.Select(v => v.Amount));
            Assert.Equal(22.5m, info.VatImportTax.Single().Amount);
            Assert.Equal(new[] { 3m, 1.5m, 1m, 0m }, info.Conditions.Select(c => c.Discount));
        }

        // QR-Code als Rechtecke, 300 x 300 pt auf der zweiten Seite (der Zahlteil steht meist zuletzt)
        private static string QrContent(string payload)
        {
            var matrix = new QRCodeWriter().encode(payload, BarcodeFormat.QR_CODE, 0, 0);
            var content = new StringBuilder("0 g\n");
            double module = 260.0 / matrix.Width;
            for (int y = 0; y < matrix.Height; y++)
                for (int x = 0; x < matrix.Width; x++)
                    if (matrix[x, y])
                        content.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0:0.###} {1:0.###} {2:0.###} {2:0.###} re\n", 20 + x * module, 280 - (y + 1) * module, module);
            return content.Append("f").ToString();
        }

        private static string BuildPdf(params string[] pageContents)
        {
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>" };
            objects.Add($"<< /Type /Pages /Kids [{string.Join(" ", pageContents.Select((c, i) => $"{3 + 2 * i} 0 R"))}] /Count {pageContents.Length} >>");
            foreach (var content in pageContents)
            {
                objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 300 300] /Contents {objects.Count + 2} 0 R >>");
                objects.Add($"<< /Length {content.Length} >>\nstream\n{content}\nendstream");
            }
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.Append($"{o:D10} 00000 n \n"));
            return pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n").ToString();
        }
    }
}
