using System;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.PaymentFormats
{
    public class LsvRecordTests
    {
        [Fact]
        public void TotalRecord890WritesSenderInPaymentCharacterSet()
        {
            var record = new TzLSVPlus890Record("Mü", "LSV01", new DateTime(2026, 12, 10), 12) { Amount = 1234.5m };

            Assert.Equal("890" + "0" + "20261210" + "Mue  " + "0000012" + "CHF" + "000000001234,50".PadLeft(16, '0'),
                record.ToString());
        }
    }
}
