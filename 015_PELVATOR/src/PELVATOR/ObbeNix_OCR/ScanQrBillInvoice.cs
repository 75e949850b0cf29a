/*
 * Presents a deserialized QR bill as scan invoice data and copies it into an InvoiceData record.
 * The read-only properties map straight onto Metadata.QrBill. FillInvoiceData writes them into the
 * target record and keeps some values the record already has. It takes VATs and payment conditions
 * from the QR bill only when the owning InvoiceDocument's row has none.
 */
using System;
using System.Linq;
using IxtaVik;

namespace PelvaTor
{
    public class ScanQrBillInvoice : TordaVo.DTO.QrBillInvoice, IScanInvoice
    {
        /// <summary>
        /// Parameterless constructor, since CreateScanInvoice&lt;ScanQrBillInvoice&gt; builds this
        /// type by deserialization; the base gets fixed metadata.
        /// </summary>
        public ScanQrBillInvoice() : base(new TordaVo.DTO.QrBillMetadata(null, string.Empty))
        {
        }

        public TzPaymentType PaymentType => TzPaymentType.inSepa;
        public decimal? Amount => Metadata.QrBill.Amount;
        public string CurrencyCode => Metadata.QrBill.Currency;
        public string IBAN => Metadata.QrBill.Account;

        /// <summary>
        /// For any role other than vendor this is the ultimate debtor's name, and for the vendor it
        /// is the creditor's name; a missing party gives null.
        /// </summary>
        public string PartyName => ( PersonRole != TzPersonRole.pRole_Vendor ?
            Metadata.QrBill.UltimateDebtor?.Name :
            Metadata.QrBill.Creditor?.Name);

        /// <summary>
        /// Starts as vendor and changes only in FillInvoiceData, so PartyName follows the role of
        /// the last record filled.
        /// </summary>
        public TzPersonRole PersonRole { get; private set; } = TzPersonRole.pRole_Vendor;
        public string ReferenceNum => Metadata.QrBill.Reference;
        public string FreeInvoiceNum => Metadata.QrBill.BillingInformation?.BillNumber;
        public DateTime? InvoiceDate => Metadata.QrBill.BillingInformation?.VaucherDate;
        public string UnstructuredMessage => Metadata.QrBill.UnstructuredMessage;
        public string MetaDataSource => Metadata.MetaDataSource;
        public string CreditorName => Metadata.QrBill.Creditor?.Name;

        public void FillInvoiceData(InvoiceDocument invoice)
        {
            FillInvoiceData(invoice.InvoiceData, invoice);
        }

        public void FillInvoiceData(InvoiceData invoiceData)
        {
            FillInvoiceData(invoiceData, null);
        }

        /// <summary>
        /// Both public overloads end here. Without an InvoiceDocument, invoice is null and the
        /// null-conditional row lookups yield null, so the VAT and conditions branches always take
        /// the QR bill values.
        /// </summary>
        private void FillInvoiceData(InvoiceData invoiceData, InvoiceDocument invoice)
        {
            // This must run before partyName is set below, because PartyName reads PersonRole.
            PersonRole = invoiceData.personRole;
            invoiceData.partyFID = -1;
            invoiceData.payMethodFID = -1;
            invoiceData.partyNum = -1;
            // The QR bill's amount is copied only when it has one, and the date and bill number
            // only fill empty fields. Currency, payment type, reference, IBAN and party name are
            // always overwritten, with null if the bill lacks them.
            if (Amount.HasValue)
            {
                invoiceData.Amount = Amount.Value;
            }
            invoiceData.Currency = CurrencyCode;
            invoiceData.paymentType = PaymentType;
            invoiceData.PayslipCode = ReferenceNum;
            invoiceData.iban = IBAN;
            invoiceData.partyName = PartyName;
            if (!invoiceData.InvoiceDate.HasValue)
            {
                invoiceData.InvoiceDate = InvoiceDate;
            }

            if (String.IsNullOrWhiteSpace(invoiceData.FreeInvoiceNum))
            {
                invoiceData.FreeInvoiceNum = FreeInvoiceNum;
            }

            // VAT
            if (String.IsNullOrEmpty(invoice?.DataRow[TzInvoiceFrnFilter.invoice_vatList_rn].StringTrimValue))
            {
                // QrBill VATs
                invoiceData.Vats = Metadata.QrBill.BillingInformation?.VatDetails;

                // QrBill VAT Import Tax
                if (Metadata.QrBill.BillingInformation?.VatImportTax != null && Metadata.QrBill.BillingInformation.VatImportTax.Any())
                {
                    // Each import-tax entry becomes a Vat with Rate 100 and the same amount. Union
                    // merges these into the VatDetails list and drops entries that are equal under
                    // Vat's equality.
                    var vats = Metadata.QrBill.BillingInformation?.VatImportTax.Select(x => new TordaVo.Parsers.QrBillData.Vat() { Amount = x.Amount, Rate = 100 });
                    if (invoiceData.Vats == null)
                    {
                        invoiceData.Vats = vats.ToArray();
                    }
                    else
                    {
                        invoiceData.Vats = invoiceData.Vats.Union(vats).ToArray();
                    }
                }
            }

            // Conditions
            if (String.IsNullOrEmpty(invoice?.DataRow[TzInvoiceFrnFilter.invoice_paymentconditions_rn].StringTrimValue))
            {
                // The conditions are replaced only when the row has none, and they can become null
                // if the bill has no billing information.
                invoiceData.Conditions = Metadata.QrBill.BillingInformation?.Conditions;
            }
        }
    }
}
