namespace IxtaVik {
  public enum TzLSVJokers {
    [TzFieldJoker(530500, "$1", "Invoice Date", TzInvoiceFilter.invoiceDate)]
    invoiceDate = 1,

    [TzFieldJoker(530501, "$3", "Invoice Text", TzInvoiceFilter.text)]
    invoiceText,

    [TzFieldJoker(530502, "$4", "Supplier Invoice#", TzInvoiceFilter.freeInvoiceNum)]
    supplierInvoiceNum,

    [TzFieldJoker(530503, "$5", "Invoice#", TzInvoiceFilter.invoiceNum)]
    invoiceNum,

    [TzFieldJoker(530504, "$6", "Payslip Code", TzInvoiceFilter.payslipCode)]
    payslipCode,

    [TzFieldJoker(530505, "$7", "Party Name", TzInvoiceFrnFilter.partyName)]
    partyName,

    [TzFieldJoker(530307, "$8", "Remarks", TzInvoiceFilter.remarks)]
    remarks
  }

  public enum TzLSVPPaymentType { ESR, IPI,
 // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
 ptESR9 = ESR,
 // 027 ReceivablesOrderSettings_LSV: Vorgabe ohne ESR-Referenz (Lieferung direkt an die Bank)
 DirectDelivery = IPI,
 // Namen der Einstellungen des LSV-Auftrags (015 PaymentOrderSettingsControl_Receivables_LSV): Referenz ESR bzw. IPI-Angaben
 ESRReference = ESR,
 IPIDetails = IPI,
}
}
