/*
 * Adapts a payslip invoice DTO to the scan-invoice shape. Amount and currency read and write
 * through the base metadata's payslip, while payment type, IBAN and message are fixed.
 * FillInvoiceData copies the scanned values into an invoice record.
 */
using System;
using IxtaVik;

namespace PelvaTor
{
    public class ScanPayslipInvoice : TordaVo.DTO.PayslipInvoice, IScanInvoice
    {
        public ScanPayslipInvoice() : base(new TordaVo.DTO.PayslipMetadata(null, string.Empty))
        {
        }

        public TzPaymentType PaymentType => TzPaymentType.inPayslip;
        public decimal? Amount { get => base.Metadata.Payslip.Amount; set => base.Metadata.Payslip.Amount = value; }        
        public string CurrencyCode { get => base.Metadata.Payslip.Currency; set => base.Metadata.Payslip.Currency = value; }
        /// <summary>
        /// Reads give an empty string, and any write throws InvalidOperationException.
        /// </summary>
        public string IBAN { get => String.Empty; set => throw new InvalidOperationException(); }
        public string PartyName { get;  set; }

        private string _payslip;
        public string Payslip
        {
            // Falls back to the metadata source until a payslip code is set explicitly.
            get => _payslip ?? Metadata.MetaDataSource;
            set => _payslip = value;
        }

        private DateTime? _invoiceDate;
        public DateTime? InvoiceDate
        {
            get => _invoiceDate;
            set => _invoiceDate = value;
        }

        public string UnstructuredMessage => null;
        public string MetaDataSource => Metadata.MetaDataSource;
        public string CreditorName => PartyName;
        

        public void FillInvoiceData(InvoiceDocument invoice)
        {
            FillInvoiceData(invoice.InvoiceData);
        }

        public void FillInvoiceData(InvoiceData invoiceData)
        {
            // A missing amount or blank currency keeps what the target already holds, but the
            // payslip code is always overwritten, even with null.
            if (Amount.HasValue)
            {
                invoiceData.Amount = Amount.Value;
            }
            if (!String.IsNullOrWhiteSpace(CurrencyCode))
            {
                invoiceData.Currency = CurrencyCode;
            }
            invoiceData.PayslipCode = Payslip;
        }
    }
}
