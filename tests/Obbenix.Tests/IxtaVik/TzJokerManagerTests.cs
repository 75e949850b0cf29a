using System.Data;
using global::IxtaVik;
using Xunit;

namespace Obbenix.Tests.IxtaVik
{
    public class TzJokerManagerTests
    {
        // Buchungstext einer Vorauszahlung: $1 = Kurzname der Partei, $3 = Beleg-Nr. (TzPrePaymentJokers)
        [Fact]
        public void JokersTakeTheValuesOfTheRow()
        {
            var table = new DataTable("Invoice");
            table.Columns.Add("partyShortName");
            table.Columns.Add("docNum");
            DataRow row = table.Rows.Add("Muster", "R-17");

            Assert.Equal("Vorauszahlung Muster / R-17", TzJokerManager.GetString("Vorauszahlung $1 / $3", typeof(TzPrePaymentJokers), row));
        }
    }
}
