using System;
using IxtaVik;
using IxtaVik.ESR;
using Xunit;

namespace Obbenix.Tests.PaymentFormats
{
    public class DirectDebitTests
    {
        static TzDirectDebitPostalRecord Debit(decimal amount, string name)
        {
            var record = new TzDirectDebitPostalRecord { Amount = amount, Currency = "CHF", DebtorPostalAccount = "010001628" };
            record.DebtorAddress.LastFirstName = name;
            record.Message.Message1 = "Rechnung 1";
            return record;
        }

        [Fact]
        public void OrderWithTwoDebitsIsHeaderTwoDebitsAndTotal()
        {
            var order = new TzDirectDebitPaymentOrder(new DateTime(2026, 12, 10), 3, "12345");
            order.AddRecord(Debit(1234.5m, "Müller Anna"));
            order.AddRecord(Debit(65.45m, "Meier Hans"));

            string file = order.ToString();

            Assert.Equal(4 * 700, file.Length);
            string[] records = { file.Substring(0, 700), file.Substring(700, 700), file.Substring(1400, 700), file.Substring(2100, 700) };
            // Kopfteil: Datei-ID, Faelligkeit, Reserve, Steuerzeichen, Kundennummer mit Pruefziffer, Reserve, Auftrag, TA, Laufnummer
            Assert.Equal("036" + "261210" + "00000" + "1" + "123457" + new string('0', 12) + "03" + "00" + "000000" + "0000000",
                records[0].Substring(0, 50));
            Assert.Equal(new[] { "00000000", "47000001", "47000002", "97000003" },
                Array.ConvertAll(records, r => r.Substring(35, 8)));
            Assert.Equal("CHF" + "0000000123450" + "010001628" + new string('0', 27) + "Mueller Anna".PadRight(35),
                records[1].Substring(50, 87));
            Assert.Equal("Rechnung 1".PadRight(35), records[1].Substring(382, 35));
            Assert.Equal("CHF" + "000002" + "0000000129995", records[3].Substring(50, 22));
        }

        [Theory]
        [InlineData("123450")]  // falsche Pruefziffer
        [InlineData("12x45")]   // keine Ziffern
        public void InvalidCustomerNumberIsReportedAsSenderIdError(string customerNum)
        {
            var order = new TzDirectDebitPaymentOrder(new DateTime(2026, 12, 10), 1, customerNum);

            var error = Assert.Throws<ESRException>(() => order.ToString());

            Assert.Equal(TzCommandError.CHECK_DIGIT_INVALID_SENDER_ID, error.CommandError);
        }
    }
}
