using System;
using System.Data;
using System.Xml;
using IxtaVik.E_VAT.Transformation;
using IxtaVik.E_VAT.XML;
using Xunit;

namespace Obbenix.Tests.IxtaVik
{
    // Vereinfachte Abrechnung (Saldosteuersatz): GenericVATDeclarationBuilder übergibt an NetTaxRateVATDeclarationBuilder.
    public class NetTaxRateDeclarationTests
    {
        // MWST-Bericht wie vom Server: Umsatz 10'001 zum Saldosteuersatz 6.2 % auf net_g_322 (Betrag 10'001 -> 620.06),
        // Bezugsteuer 8.1 % (net_g_382 = Steuer 81).
        static DataSet CreateVatReport(bool swissRounded) =>
            EVatDeclarationTests.CreateVatReport(true, swissRounded, new DateTime(2024, 7, 2), "CHE-987.654.321 MWST", "Beck GmbH",
                new[] { 200, 322, 382 }, 0m, 10001m, 0m, 0m, 10001m, 6.2m, 81m, 81m, 8.1m);

        [Fact]
        public void SimplifiedReportGivesValidNetTaxRateDeclaration()
        {
            var declaration = new GenericVATDeclarationBuilder().CreateDeclaration(new DataSetVatSource(CreateVatReport(false)));
            Assert.True(declaration.Validate().IsValid);

            var doc = new XmlDocument();
            doc.LoadXml(new VatDeclarationSerializer(new PropertiesProvider()).Serialize(declaration));
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("e", "http://www.ech.ch/xmlns/eCH-0217/1");
            Assert.Equal("10001.00", doc.SelectSingleNode("//e:netTaxRateMethod/e:suppliesPerTaxRate/e:turnover", ns)?.InnerText);
            Assert.Equal("6.20", doc.SelectSingleNode("//e:netTaxRateMethod/e:suppliesPerTaxRate/e:taxRate", ns)?.InnerText);
            // Bezugsteuer: Umsatz aus Steuer und Satz zurückgerechnet
            Assert.Equal("1000.00", doc.SelectSingleNode("//e:netTaxRateMethod/e:acquisitionTax/e:turnover", ns)?.InnerText);
            Assert.Equal("2", doc.SelectSingleNode("//e:generalInformation/e:formOfReporting", ns)?.InnerText);
            Assert.Null(doc.SelectSingleNode("//e:effectiveReportingMethod", ns));
        }

        // Steuer 620.06 + Bezugsteuer 81; mit Schweizer Rundung auf 5 Rappen
        [Theory]
        [InlineData(false, "701.06")]
        [InlineData(true, "701.05")]
        public void PayableTaxSumsNetTaxAndAcquisitionTax(bool swissRounded, string expected)
        {
            var declaration = new GenericVATDeclarationBuilder().CreateDeclaration(new DataSetVatSource(CreateVatReport(swissRounded)));

            Assert.Equal(decimal.Parse(expected, System.Globalization.CultureInfo.InvariantCulture), declaration.PayableTax);
        }
    }
}
