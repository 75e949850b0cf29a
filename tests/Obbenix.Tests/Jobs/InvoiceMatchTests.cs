using System;
using Obbenix.Core.Application.Services.Invoices;
using Obbenix.Core.Common.DTO.Invoices;
using Xunit;

namespace Obbenix.Tests.Jobs
{
	/// <summary>
	/// Zahlung aus dem Kontoauszug gegen die offenen Rechnungen (PreferredInvoiceFinder, wie CreatePaymentRule und 009
	/// Paymtran sie nutzen): Partei über den Namen ohne Umlaute, Skonto in der Frist, Rest über die Abschreibetoleranz.
	/// </summary>
	public class InvoiceMatchTests
	{
		static Invoice Open(int number, string party, decimal balance, decimal discountPercent, bool discountDue, string reference = "") =>
			new Invoice(Guid.NewGuid(), 1, number, new DateTime(2025, 3, 1), number, balance, balance, party, reference,
				discountDue, discountPercent, balance, discountDue ? new DateTime(2025, 3, 11) : (DateTime?)null, 1, "CHF");

		[Fact]
		public void PaymentLessTheDueDiscountClosesTheInvoiceOfTheNamedParty()
		{
			Invoice mueller = Open(7, "Müller AG", 1000, 2, true);
			Invoice meier = Open(8, "Meier GmbH", 1000, 2, true);
			// Toleranzen: Skonto 0.50, Abschreibung 1.00, 5 Tage; Skonto mit Schweizer Rundung
			var finder = new PreferredInvoiceFinder(0.5m, 1m, 5, true, "CHF", true);

			// die Bank schreibt den Namen ohne Umlaut
			var detail = finder.GetPreferredPaymentDetail(new[] { meier, mueller }, null, "MUELLER AG", 980, 980, false);

			Assert.Equal(mueller.InvoiceId, detail.InvoiceId);
			Assert.Equal(980, detail.ToPay);
			Assert.Equal(20, detail.Discount);
			Assert.Equal(0, detail.WriteOff);
		}

		[Fact]
		public void WithoutDueDiscountOnlyTheWriteOffToleranceIsTaken()
		{
			// Skontofrist vorbei: 980 auf 1000 ist zu wenig, 999.20 wird mit 0.80 abgeschrieben
			var finder = new PreferredInvoiceFinder(0.5m, 1m, 5, true, "CHF", true);
			Assert.Null(finder.GetPreferredPaymentDetail(new[] { Open(7, "Müller AG", 1000, 2, false) }, null, "Müller AG", 980, 980, false));

			var detail = finder.GetPreferredPaymentDetail(new[] { Open(9, "Müller AG", 1000, 2, false) }, null, "Müller AG", 999.20m, 999.20m, false);
			Assert.Equal(0.80m, detail.WriteOff);
			Assert.Equal(0, detail.Discount);
		}
	}
}
