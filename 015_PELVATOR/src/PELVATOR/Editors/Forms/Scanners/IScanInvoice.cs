using TordaVo.DTO;
using IxtaVik;

namespace PelvaTor
{
  using System;

  public interface IScanInvoice : IInvoice
  {
    TzPaymentType PaymentType { get; }
    Decimal? Amount { get; }
    String CurrencyCode { get; }
    String IBAN { get; }
    String PartyName { get; }  
    
    DateTime? InvoiceDate { get; }
    String UnstructuredMessage { get; }
    // gelesener Inhalt (Codierzeile oder QR-Code) und Name des Zahlungsempfängers, die FormPayslipOCR zeigt
    String MetaDataSource { get; }
    String CreditorName { get; }

    void FillInvoiceData(InvoiceDocument invoice);
    void FillInvoiceData(InvoiceData invoiceData);
  }
}
