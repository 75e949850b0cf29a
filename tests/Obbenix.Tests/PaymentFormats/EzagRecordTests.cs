using System;
using EZAG;
using Xunit;

namespace Obbenix.Tests.PaymentFormats
{
    public class EzagRecordTests
    {
        [Fact]
        public void EsrPaymentRecord28IsOneFixedLengthRecord()
        {
            var record = new PaymentRecord28
            {
                DueDate = new DateTime(2026, 12, 10),
                DebitAccountNum = "80-2-2",
                ChargeAccountNum = "80-2-2",
                OrderNum = "1",
                Currency = "CHF",
                Amount = 1234.5m,
                ESRCustomerNumber = "01-162-8",
                ESRReferenceNumber = "210000000003139471430009017"
            };

            string s = record.ToString();

            Assert.Equal(700, s.Length);
            Assert.Equal("036" + "261210" + "00000" + "1" + "800000022" + "800000022" + "01" + "28" + "000000" + "00" + "0" + "0000",
                s.Substring(0, 50));
            Assert.Equal("CHF" + "0000000123450" + " " + "CHF" + "CH" + "  " + "010001628" + "210000000003139471430009017",
                s.Substring(50, 60));
            Assert.Equal(new string(' ', 590), s.Substring(110));
        }

        [Theory]
        [InlineData("01-162-8", "010001628")]      // Postkonto: 2 + 6 (mit Nullen) + 1
        [InlineData("123-45-67", "001234567")]        // kein Postkonto-Format: Teile zusammen, links Nullen
        [InlineData("12345", "000012345")]
        [InlineData("30-38112-0", "300381120")]
        public void AccountNumbersAreNineDigits(string input, string expected)
        {
            Assert.Equal(expected, new PaymentRecord28 { ESRCustomerNumber = input }.ESRCustomerNumber);
        }
    }
}
