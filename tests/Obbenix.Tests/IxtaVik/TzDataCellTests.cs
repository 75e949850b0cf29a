using IxtaVik;
using Xunit;

namespace Obbenix.Tests.IxtaVik
{
    public class TzDataCellTests
    {
        // Ganzzahl eines Betragsfelds und Betrag eines Zahlfelds (der Wert der Zelle ist als decimal bzw. int verpackt)
        [Fact]
        public void IntValueOfDecimalAndDecimalValueOfIntCell()
        {
            var creditor = new TzDataRow(TzTable.Creditor);
            creditor[TzCreditorFilter.creditLine].Value = 1500m;
            creditor[TzCreditorFilter.payTermFID].Value = 3;

            Assert.Equal(1500, creditor[TzCreditorFilter.creditLine].IntValue);
            Assert.Equal(3m, creditor[TzCreditorFilter.payTermFID].DecimalValue);
        }
    }
}
