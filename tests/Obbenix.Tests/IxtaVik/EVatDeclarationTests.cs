using System;
using System.Data;
using System.Xml;
using IxtaVik.E_VAT.Classes;
using IxtaVik.E_VAT.Transformation;
using IxtaVik.E_VAT.XML;
using Xunit;

namespace Obbenix.Tests.IxtaVik
{
    public class EVatDeclarationTests
    {
        // Die Tabellen, die der Server für den MWST-Bericht liefert (TzReportsManager): Ziffern g_NNN mit Steuerbetrag,
        // net_g_NNN mit Umsatz und rate_g_NNN mit Satz; je Ziffer drei Werte in dieser Reihenfolge.
        internal static DataSet CreateVatReport(bool simplified, bool swissRounded, DateTime date, string vatNumber, string name,
            int[] groups, params decimal[] values)
        {
            var ds = new DataSet();
            var vat = ds.Tables.Add(DataSetVatSource.VatGroupTableName);
            vat.Columns.Add("vatSimplefied", typeof(bool));
            vat.Columns.Add("date", typeof(DateTime));
            vat.Columns.Add("dateFrom", typeof(DateTime));
            vat.Columns.Add("dateUntil", typeof(DateTime));
            foreach (var g in groups)
            {
                vat.Columns.Add("g_" + g, typeof(decimal));
                vat.Columns.Add("net_g_" + g, typeof(decimal));
                vat.Columns.Add("rate_g_" + g, typeof(decimal));
            }
            var row = new object[4 + values.Length];
            row[0] = simplified; row[1] = date; row[2] = new DateTime(date.Year, 1, 1); row[3] = date.AddDays(-date.Day);
            values.CopyTo(row, 4);
            vat.Rows.Add(row);

            var client = ds.Tables.Add(DataSetVatSource.CurrentClientTableName);
            client.Columns.Add("vatPaymentBased", typeof(bool));
            client.Columns.Add("isVATSwissrounded", typeof(bool));
            client.Columns.Add("vatNumber", typeof(string));
            client.Columns.Add("name", typeof(string));
            client.Rows.Add(simplified, swissRounded, vatNumber, name);

            var filter = ds.Tables.Add(DataSetVatSource.ReportFilterTableName);
            filter.Columns.Add("isReconciliation", typeof(bool));
            filter.Rows.Add(false);
            return ds;
        }

        static DataSet CreateVatReport(bool simplified) =>
            CreateVatReport(simplified, false, new DateTime(2024, 4, 2, 10, 0, 0), "CHE-123.456.789 MWST", "Muster AG",
                new[] { 200, 302, 400 }, 0m, 10000m, 0m, 810m, 10000m, 8.1m, -162m, 2000m, 8.1m);

        [Fact]
        public void DeclarationFromReportIsSerializedAsECH0217()
        {
            var source = new DataSetVatSource(CreateVatReport(false));
            var declaration = new GenericVATDeclarationBuilder().CreateDeclaration(source);
            Assert.True(declaration.Validate().IsValid);

            string xml = new VatDeclarationSerializer(new PropertiesProvider()).Serialize(declaration);

            var doc = new XmlDocument();
            doc.LoadXml(xml);
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("e", "http://www.ech.ch/xmlns/eCH-0217/1");
            ns.AddNamespace("u", "http://www.ech.ch/xmlns/eCH-0097/3");
            Assert.Equal("Muster AG", doc.SelectSingleNode("//e:organisationName", ns)?.InnerText);
            Assert.Equal("123456789", doc.SelectSingleNode("//e:uid/u:uidOrganisationId", ns)?.InnerText);
            Assert.Equal("10000.00", doc.SelectSingleNode("//e:totalConsideration", ns)?.InnerText);
            // Steuer 8.1 % auf 10'000 minus Vorsteuer 162
            Assert.Equal("648.00", doc.SelectSingleNode("//e:payableTax", ns)?.InnerText);
        }

        // Bezugsteuer 8.1 % auf Bezüge von 1'000 (Steuer 81, Umsatz 1'000): der Umsatz der Abrechnung ist 1'000
        [Fact]
        public void AcquisitionTaxTurnoverIsDerivedFromTheTax()
        {
            var source = new DataSetVatSource(CreateVatReport(false, false, new DateTime(2024, 4, 2), "CHE-123.456.789 MWST", "Muster AG",
                new[] { 200, 302, 382 }, 0m, 10000m, 0m, 810m, 10000m, 8.1m, 81m, 1000m, 8.1m));
            var declaration = (EffectiveReportingVATDeclaration)new GenericVATDeclarationBuilder().CreateDeclaration(source);

            Assert.Equal(1000m, Assert.Single(declaration.EffectiveReportingMethod.AcquisitionTax).Turnover);
        }
    }
}
