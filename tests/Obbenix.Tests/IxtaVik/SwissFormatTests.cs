using IxtaVik;
using IxtaVik.ESR;
using IxtaVik.IBAN;
using Xunit;

namespace Obbenix.Tests.IxtaVik
{
    public class SwissFormatTests
    {
        [Theory]
        [InlineData("01000162", 8)]                      // ESR-Teilnehmernummer 01-162-8
        [InlineData("2100000000031394714300090", 3)]
        public void EsrCheckDigitIsModulo10Recursive(string number, int digit)
        {
            Assert.Equal(digit, ESRCheckDigit.GetCheckDigit(number, TzCommandError.OK));
        }

        [Theory]
        [InlineData("010001628", true)]
        [InlineData("010001627", false)]                 // falsche Prüfziffer
        [InlineData("01000A628", false)]                 // keine Ziffer
        [InlineData("", false)]
        public void EsrReferenceCheck(string reference, bool valid)
        {
            Assert.Equal(valid, ESRCheckDigit.CheckESR(reference));
        }

        [Theory]
        [InlineData("CH93 0076 2011 6238 5295 7", TzCommandError.OK)]
        [InlineData("ch9300762011623852957", TzCommandError.OK)]
        [InlineData("CH94 0076 2011 6238 5295 7", TzCommandError.IBAN_INVALID_IBAN_NUMBER)]   // Prüfsumme falsch
        [InlineData("CH9", TzCommandError.IBAN_INVALID_IBAN_NUMBER)]                          // zu kurz
        public void IbanCheck(string iban, TzCommandError expected)
        {
            Assert.Equal(expected, IBANNumber.CheckIBAN(iban));
        }
    }
}
