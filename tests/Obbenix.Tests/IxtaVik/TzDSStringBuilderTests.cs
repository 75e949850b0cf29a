using System.Data;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.IxtaVik
{
    public class TzDSStringBuilderTests
    {
        // Berichtstext mit [Tabelle].[Spalte]: die leere _Report_-Tabelle lässt den Wert aus der Tabelle mit Zeile kommen
        [Fact]
        public void EmptyReportTableTakesTheValueOfTheFilledTable()
        {
            var ds = new DataSet();
            ds.Tables.Add("_Report_Client").Columns.Add("name");
            DataTable client = ds.Tables.Add("Client");
            client.Columns.Add("name");
            client.Rows.Add("Muster AG");

            Assert.Equal("Mandant Muster AG", new TzDSStringBuilder(ds).ParseText("Mandant [Client].[name]"));
        }
    }
}
