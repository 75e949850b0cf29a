using IxtaVik;
using JalraRex;
using Xunit;

namespace Obbenix.Tests.Jobs
{
	/// <summary>
	/// Referenz einer QR-Zahlung gegen das Empfängerkonto (QrHelper, wie OnPayment sie vor dem pain.001 prüft):
	/// QR-IBAN nur mit QR-Referenz, gewöhnliche IBAN ohne oder mit Gläubigerreferenz (ISO 11649).
	/// </summary>
	public class QrReferenceTests
	{
		const string QrIban = "CH44 3199 9123 0008 8901 2";
		const string Iban = "CH9300762011623852957";

		[Theory]
		[InlineData(QrIban, "210000000003139471430009017", 1949.75, TzCommandError.OK)]
		// falsche Prüfziffer
		[InlineData(QrIban, "210000000003139471430009018", 1949.75, TzCommandError.CHECK_DIGIT_INVALID_REFERENCE_NUM)]
		// QR-IBAN ohne QR-Referenz
		[InlineData(QrIban, "RF18539007547034", 100, TzCommandError.PAYMENT_ORDER_INVOICE_REFERENCE_NUM)]
		[InlineData(QrIban, "", 100, TzCommandError.PAYMENT_ORDER_INVOICE_REFERENCE_NUM)]
		[InlineData(Iban, "RF18 5390 0754 7034", 100, TzCommandError.OK)]
		[InlineData(Iban, "", 100, TzCommandError.OK)]
		// Gläubigerreferenz mit falschen Prüfziffern
		[InlineData(Iban, "RF19539007547034", 100, TzCommandError.CHECK_DIGIT_INVALID_REFERENCE_NUM)]
		// QR-Referenz auf einer gewöhnlichen IBAN
		[InlineData(Iban, "210000000003139471430009017", 100, TzCommandError.ESR_INVALID_REFERENCE_NUM)]
		// Betrag ausserhalb 0.01 bis 999'999'999.99
		[InlineData(Iban, "", 0, TzCommandError.CHECK_DIGIT_INVALID_AMOUNT)]
		[InlineData(QrIban, "210000000003139471430009017", 1000000000, TzCommandError.CHECK_DIGIT_INVALID_AMOUNT)]
		public void ReferenceMustFitTheKindOfAccount(string account, string reference, double amount, TzCommandError expected)
		{
			Assert.Equal(expected, QrHelper.ValidateQrReference(account, reference, (decimal)amount));
		}
	}
}
