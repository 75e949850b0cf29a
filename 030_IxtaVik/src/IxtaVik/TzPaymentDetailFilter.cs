/*
 * Describes each column of the payment detail table as an enum member whose TzField attribute
 * gives the column name and field type, so that code can address columns by enum value. The
 * members after currencyCode are aliases that share a column's value, so callers' older names
 * resolve to the same column. RECON_NPWP adds one field that is not a column.
 */
using System;

namespace IxtaVik
{
    #region Paymen Details
    /// <summary>
    /// Binds the whole enum to the PaymentDetail table. The column members take the values 0
    /// through 16 in declaration order.
    /// </summary>
    [TzSetupTable(TzTable.PaymentDetail)]
    public enum TzPaymentDetailFilter
    {
        #region Primaries
        [TzField("paymentDetilID", TzFieldType.Guid)]
        paymentDetilID,
        #endregion

        #region References
        [TzField("paymentFID", TzFieldType.Guid)]
        paymentFID,
        [TzField("invoiceFID", TzFieldType.Guid)]
        invoiceFID,
        [TzField("text", TzFieldType.String)]
        text,
        #endregion

        #region Amounts
        [TzField("toPay", TzFieldType.Decimal0)]
        toPay,
        [TzField("toPayKC", TzFieldType.Decimal0)]
        toPayKC,
        [TzField("writeOff", TzFieldType.Decimal0)]
        writeOff,
        [TzField("discount", TzFieldType.Decimal0)]
        discount,
        [TzField("fee", TzFieldType.Decimal0)]
        fee,
        [TzField("feeKC", TzFieldType.Decimal0)]
        feeKC,
        #endregion

        [TzField("paymentRate", TzFieldType.Decimal0)]
        paymentRate,
        [TzField("invoiceNum", TzFieldType.Integer1m)]
        invoiceNum,
        [TzField("partyName", TzFieldType.String)]
        partyName,
        [TzField("payslip", TzFieldType.String)]
        payslip,
        [TzField("freeInvoiceNum", TzFieldType.String)]
        freeInvoiceNum,
        [TzField("partyFID", TzFieldType.Integer1m)]
        partyFID,
        [TzField("currencyCode", TzFieldType.String)]
        currencyCode,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        Discount = discount,
        FcDiscount = discount,
        InvoiceGuid = invoiceFID,
        InvoiceID = invoiceFID,
        PartyID = partyFID,
        PartyName = partyName,
        Payslip = payslip,
        FcPayAmount = toPay,
        ToPay = toPay,
        PayAmount = toPayKC,
        FcWriteOff = writeOff,
        WriteOff = writeOff,
        CurrencyCode = currencyCode,
        fcDiscount = discount,
        feeKeyCurr = feeKC,
        sFreeInvoiceNum = freeInvoiceNum,
        GuidInvoiceFID = invoiceFID,
        InvoiceFID = invoiceFID,
        iInvoiceNum = invoiceNum,
        PersonName = partyName,
        PaymentFID = paymentFID,
        exchangeRate = paymentRate,
        fcPaymentRate = paymentRate,
        PaymentRate = paymentRate,
        PaymentReference = payslip,
        reference = payslip,
        ReferenceNumber = payslip,
        sPayslipCode = payslip,
        sText = text,
        Text = text,
        amount = toPay,
        FcAmount = toPay,
        fcToPay = toPay,
        PayAmountFC = toPay,
        amountKeyCurr = toPayKC,
        fcPayAmount = toPay,
        fcToPayKC = toPayKC,
        fcWriteOff = writeOff,
        Amount = toPay,
        // Namen der Rechnungsauswahl des Abgleichs (015 TzFormReconciliationInvoiceSelect): Partei, Zahlungsreferenz und Betrag der Zahlung aus dem Auszug
        RECON_DebtorFID = partyFID,
        RECON_ExtID = payslip,
        BANK_Amount = toPay,
        // Steuernummer (NPWP) des Zahlers aus dem Auszug, mit der die Rechnungsauswahl des Abgleichs (015) die Partei sucht; keine Spalte der Tabelle
        [TzField("npwp", TzFieldType.String, false)]
        RECON_NPWP = currencyCode + 1,
    }
    #endregion
}
