using System.Text;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.IxtaVik
{
    public class TzUtilsTests
    {
        // Freie Belegnummern (TzCharacterNumberArray): Präfix und laufende Nummer getrennt
        [Theory]
        [InlineData("RE-0042", "RE-", 42)]
        [InlineData("2024", "", 2024)]
        [InlineData("ABC", "ABC", -1)]
        [InlineData("", "", -1)]
        public void ExtractNumberSplitsPrefixAndNumber(string text, string prefix, int number)
        {
            int n;
            Assert.Equal(prefix, TzUtils.ExtractNumber(text, out n));
            Assert.Equal(number, n);
        }

        // Benutzer- und Mandantenkonfiguration liegt gezippt in der DB; ältere Zeilen sind ungezippt (tolerant)
        [Fact]
        public void ZippedTextRoundTripsAndPlainTextPassesTolerantUnzip()
        {
            string xml = "<config lang=\"de\">Zürich</config>";
            Assert.Equal(xml, TzUtils.UnZip(TzUtils.Zip(xml)));
            Assert.Equal(xml, TzUtils.UnZip(Encoding.UTF8.GetBytes(xml), true));
            Assert.Equal(string.Empty, TzUtils.UnZip(null, true));
        }

        // Client und Server passen zusammen, wenn Haupt- und Nebenversion gleich sind
        [Theory]
        [InlineData("8.1.0.5", "8.1.2.0", 0)]
        [InlineData("8.0.9.9", "8.1.0.0", -1)]
        [InlineData("9.0.0.0", "8.1.0.0", 1)]
        [InlineData("x", "8.1.0.0", -1)]
        public void VersionCompatible(string client, string server, int expected)
        {
            Assert.Equal(expected, TzUtils.VersionCompatible(client, server));
        }
    }
}
