using System;

namespace Obbenix.Core.Common.DTO.Invoices
{
    /// <summary>
    /// Offene Rechnung für den Zahlungsabgleich: so bauen sie die Aufrufer aus einer Zeile der Rechnungstabelle (009 Paymtran
    /// beim Einlesen der Zahlungen, 015 TzFormReconcilationPaymentRun) mit 15 Werten, so lesen sie InvoiceFinder,
    /// PreferredInvoiceFinder und CreatePaymentRule. Der Skontosatz ist der am Zahlungsdatum gültige (die Rechnungsabfrage
    /// rechnet ihn mit dem Datum als Parameter), den Skontobetrag rechnet InvoiceHelper.GetInvoiceDiscount.
    /// </summary>
    public class Invoice
    {
        public Invoice(Guid invoiceId, int fiscalYearId, int partyId, DateTime invoiceDate, int invoiceNumber, decimal totalAmount,
            decimal notConfirmedBalance, string partyName, string referenceNumber, bool isDiscountDue, decimal discountPercent,
            decimal notConfirmedBalanceFc, DateTime? discountDate, decimal exchangeRate, string currencyCode)
        {
            InvoiceId = invoiceId;
            FiscalYearId = fiscalYearId;
            PartyId = partyId;
            InvoiceDate = invoiceDate;
            InvoiceNumber = invoiceNumber;
            TotalAmount = totalAmount;
            NotConfirmedBalance = notConfirmedBalance;
            PartyName = partyName;
            ReferenceNumber = referenceNumber;
            IsDiscountDue = isDiscountDue;
            DiscountPercent = discountPercent;
            NotConfirmedBalanceFc = notConfirmedBalanceFc;
            DiscountDate = discountDate;
            ExchangeRate = exchangeRate;
            CurrencyCode = currencyCode;
        }

        public Guid InvoiceId { get; }

        public int FiscalYearId { get; }

        public int PartyId { get; }

        public DateTime InvoiceDate { get; }

        public int InvoiceNumber { get; }

        /// <summary>Rechnungsbetrag (Buchungswährung)</summary>
        public decimal TotalAmount { get; }

        /// <summary>noch nicht bestätigt bezahlter Rest</summary>
        public decimal NotConfirmedBalance { get; }

        public string PartyName { get; }

        /// <summary>Zahlungsreferenz (QR-/ESR-Referenz, RF-Referenz)</summary>
        public string ReferenceNumber { get; }

        /// <summary>die Zahlung liegt in der Skontofrist der Zahlungsbedingung</summary>
        public bool IsDiscountDue { get; }

        public decimal DiscountPercent { get; }

        public decimal NotConfirmedBalanceFc { get; }

        /// <summary>letzter Tag der Skontofrist (null: ohne Skonto)</summary>
        public DateTime? DiscountDate { get; }

        public decimal ExchangeRate { get; }

        public string CurrencyCode { get; }
    }
}
