using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Messages.Accounting.Synchronization;
using Xunit;

namespace Obbenix.Tests.Core
{
    // Kontoauszug aus CSV/Excel mit einer Spaltenvorlage in Buchungen lesen, über MediatR wie im Server
    public class PostingParsingTests
    {
        private static readonly Template DateTextAmount = new Template
        {
            TemplateColumns = new[]
            {
                new TemplateColumn { Index = 0, Type = ColumnType.Date },
                new TemplateColumn { Index = 1, Type = ColumnType.Text },
                new TemplateColumn { Index = 2, Type = ColumnType.Amount },
            }
        };

        private static ParsingResult Parse(string fileName, byte[] data, Template template)
        {
            var mediator = CoreServices.Create(new TestData().Register);
            return mediator.Send(new ParseQuery { AccountCode = "1020", Template = template, FileName = fileName, FileData = data }, CancellationToken.None)
                .GetAwaiter().GetResult();
        }

        [Fact]
        public void Csv_file_with_template_gives_postings()
        {
            var csv = "Datum;Buchungstext;Betrag\r\n05.03.2024;Miete März;-1'200.50\r\n06.03.2024;Zahlung Kunde 4711;350.00\r\n";

            var result = Parse("auszug.csv", Encoding.UTF8.GetBytes(csv), DateTextAmount);

            Assert.Equal(2, result.Postings.Count);
            var rent = result.Postings[0];
            Assert.Equal(new DateTime(2024, 3, 5), rent.Date);
            Assert.Equal("Miete März", rent.Text);
            Assert.Equal(1200.50m, rent.Amount);
            Assert.False(rent.IsDebit);
            Assert.True(result.Postings[1].IsDebit);
            Assert.Equal(350m, result.Postings[1].Amount);
            Assert.Contains("Buchungstext", result.Dataset);
        }

        [Fact]
        public void Csv_file_with_upper_case_extension_reads_amounts_in_millions_and_rates_with_three_decimals()
        {
            var template = new Template
            {
                TemplateColumns = new[]
                {
                    new TemplateColumn { Index = 0, Type = ColumnType.Date },
                    new TemplateColumn { Index = 1, Type = ColumnType.Amount },
                    new TemplateColumn { Index = 2, Type = ColumnType.ExchangeRate },
                }
            };
            var csv = "Datum;Betrag;Kurs\r\n05.03.2024;1'234'567.80;1.234\r\n";

            var posting = Assert.Single(Parse("AUSZUG.CSV", Encoding.UTF8.GetBytes(csv), template).Postings);

            Assert.Equal(1234567.80m, posting.Amount);
            Assert.Equal(1.234m, posting.ExchangeRate);
        }

        [Fact]
        public void Excel_file_with_template_gives_postings()
        {
            var xlsx = Xlsx(new[] { "Datum", "Text", "Betrag" }, new object[] { "2024-03-05", "Miete", -1200.5 }, new object[] { "2024-03-06", "Zahlung", 350 });

            var result = Parse("auszug.xlsx", xlsx, DateTextAmount);

            Assert.Equal(new[] { new DateTime(2024, 3, 5), new DateTime(2024, 3, 6) }, result.Postings.Select(p => p.Date).ToArray());
            Assert.Equal(new[] { 1200.50m, 350m }, result.Postings.Select(p => p.Amount).ToArray());
            Assert.Equal(new[] { false, true }, result.Postings.Select(p => p.IsDebit).ToArray());
        }

        [Fact]
        public void Debit_and_credit_columns_set_the_side_and_rows_between_postings_are_kept_invalid()
        {
            var template = new Template
            {
                TemplateColumns = new[]
                {
                    new TemplateColumn { Index = 0, Type = ColumnType.Date },
                    new TemplateColumn { Index = 1, Type = ColumnType.Debit },
                    new TemplateColumn { Index = 2, Type = ColumnType.Credit },
                }
            };
            var csv = "Datum;Belastung;Gutschrift\r\n01.03.2024;80.00;\r\nZwischentotal;;\r\n02.03.2024;;25.00\r\n";

            var result = Parse("auszug.csv", Encoding.UTF8.GetBytes(csv), template);

            Assert.Equal(new[] { true, false, true }, result.Postings.Select(p => p.IsValid).ToArray());
            Assert.True(result.Postings[0].IsDebit);
            Assert.False(result.Postings[2].IsDebit);
            Assert.Equal(25m, result.Postings[2].Amount);
        }

        [Fact]
        public void Without_template_the_column_heads_give_the_mapping()
        {
            var csv = "Datum;Buchungstext;Betrag\r\n05.03.2024;Miete;-100.00\r\n";

            var result = Parse("auszug.csv", Encoding.UTF8.GetBytes(csv), null);

            Assert.Equal(new[] { ColumnType.Date, ColumnType.Text, ColumnType.Amount }, result.Template.TemplateColumns.Select(c => c.Type).ToArray());
            Assert.Equal(100m, Assert.Single(result.Postings).Amount);
        }

        [Fact]
        public void Unknown_file_type_is_refused()
        {
            var error = Assert.Throws<ArgumentException>(() => Parse("auszug.txt", new byte[0], DateTextAmount));
            Assert.Equal("Unknown file format", error.Message);
        }

        // kleinste xlsx-Datei: ein Blatt, Texte inline, Zahlen als Werte
        private static byte[] Xlsx(params object[][] rows)
        {
            var sheet = new StringBuilder("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            for (int r = 0; r < rows.Length; r++)
            {
                sheet.Append($"<row r=\"{r + 1}\">");
                for (int c = 0; c < rows[r].Length; c++)
                {
                    var cell = (char)('A' + c) + (r + 1).ToString();
                    sheet.Append(rows[r][c] is string s
                        ? $"<c r=\"{cell}\" t=\"inlineStr\"><is><t>{s}</t></is></c>"
                        : $"<c r=\"{cell}\"><v>{Convert.ToString(rows[r][c], System.Globalization.CultureInfo.InvariantCulture)}</v></c>");
                }
                sheet.Append("</row>");
            }
            sheet.Append("</sheetData></worksheet>");

            var files = new[]
            {
                ("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>"),
                ("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>"),
                ("xl/workbook.xml", "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Auszug\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>"),
                ("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>"),
                ("xl/worksheets/sheet1.xml", sheet.ToString()),
            };
            using (var stream = new MemoryStream())
            {
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                    foreach (var (name, content) in files)
                        using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                            writer.Write(content);
                return stream.ToArray();
            }
        }
    }
}
