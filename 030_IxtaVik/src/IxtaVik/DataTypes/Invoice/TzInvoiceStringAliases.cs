/*
 * Declares named string aliases for invoice data. Each member carries three attributes: a
 * localized alias name, a localized display text, and a TzDSStringAlias that binds the member to
 * one field of TzInvoiceFilter or TzInvoiceFrnFilter and lists one or more alias strings. All of
 * the logic is in attribute arguments, and nothing here executes. Members get implicit values from
 * 0 in declaration order, so inserting or reordering members shifts every later value.
 */
namespace IxtaVik
{
  /// <summary>
  /// The first argument of each TzDSStringAlias repeats its own member, so a copied entry has to be
  /// updated to name the new member.
  /// </summary>
  public enum TzInvoiceStringAliases {
    /// <summary>
    /// Most members use a pair of numeric ids: TzAliasLocName takes one and TzLocalizationAttribute
    /// takes the next, for example 537300 and 537301 here.
    /// </summary>
    [TzAliasLocName(537300, "InvoiceDate")]
    [TzLocalizationAttribute(537301, "Invoice Date", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.invoiceDate, TzInvoiceFilter.invoiceDate, "InvoiceDate", "Rg. Datum")]
    invoiceDate,
    /// <summary>
    /// This is the only member that lists three strings: the alias name plus two further labels.
    /// </summary>
    [TzAliasLocName(537302, "InvoiceNum")]
    [TzLocalizationAttribute(537303, "Invoice#", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.invoiceNum, TzInvoiceFilter.invoiceNum, "InvoiceNum", "Rechnungs - Nr.", "Rg. Nr.")]
    invoiceNum,
    /// <summary>
    /// The ids 537342/537343 sit between the pairs of the surrounding members. The ids do not
    /// follow declaration order, so the next free id cannot be read off the last member.
    /// </summary>
    [TzAliasLocName(537342, "InvoiceFreeNum")]
    [TzLocalizationAttribute(537343, "Free Invoice#", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.freeInvoiceNum, TzInvoiceFilter.freeInvoiceNum, "InvoiceFreeNum", "Freie Rg. - Nr.")]
    freeInvoiceNum,
    /// <summary>
    /// The member name and the filter field differ here (invoiceDueDate and dueDate). The alias
    /// string follows the member name, not the field.
    /// </summary>
    [TzAliasLocName(537304, "InvoiceDueDate")]
    [TzLocalizationAttribute(537305, "Invoice Due Date", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.invoiceDueDate, TzInvoiceFilter.dueDate, "InvoiceDueDate", "Rg. Fälligkeitsdatum")]
    invoiceDueDate,
    [TzAliasLocName(537344, "ReferenceNum")]
    [TzLocalizationAttribute(537345, "Reference Number", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.payslipCode, TzInvoiceFilter.payslipCode, "ReferenceNum", "Referenz - Nr.")]
    payslipCode,
    /// <summary>
    /// From here on, the second argument comes from TzInvoiceFrnFilter instead of TzInvoiceFilter,
    /// so each binding must be checked against the right filter.
    /// </summary>
    [TzAliasLocName(537306, "PartyNum")]
    [TzLocalizationAttribute(537307, "Party#", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.partyNum, TzInvoiceFrnFilter.partyNum, "PartyNum", "Lieferanten - Nr.")]
    partyNum,
    [TzAliasLocName(537308, "PartyFreeNum")]
    [TzLocalizationAttribute(537309, "Party Free#", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.freePartyNum, TzInvoiceFrnFilter.freePartyNum, "PartyFreeNum", "Lieferant - Freie Nr.")]
    freePartyNum,
    /// <summary>
    /// From this member to the end, each TzDSStringAlias lists only the alias name and no further
    /// label.
    /// </summary>
    [TzAliasLocName(537310, "PartyShortName")]
    [TzLocalizationAttribute(537311, "Party Short Name", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.partyShortName, TzInvoiceFrnFilter.partyShortName, "PartyShortName")]
    partyShortName,
    [TzAliasLocName(537312, "PartyName")]
    [TzLocalizationAttribute(537313, "Party Name", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.partyName, TzInvoiceFrnFilter.partyName, "PartyName")]
    partyName,
    /// <summary>
    /// The bindings switch back to TzInvoiceFilter for the amount, text, barcode, remarks and
    /// exchange-rate members.
    /// </summary>
    [TzAliasLocName(537314, "TotalAmount")]
    [TzLocalizationAttribute(537315, "Total Amount", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.totalAmount, TzInvoiceFilter.totalAmount, "TotalAmount")]
    totalAmount,
    [TzAliasLocName(537316, "TotalAmountFC")]
    [TzLocalizationAttribute(537317, "Total Amount FC", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.totalAmountFC, TzInvoiceFilter.totalAmountFC, "TotalAmountFC")]
    totalAmountFC,
    [TzAliasLocName(537318, "Text")]
    [TzLocalizationAttribute(537319, "Text", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.text, TzInvoiceFilter.text, "Text")]
    text,
    [TzAliasLocName(537320, "Barcode")]
    [TzLocalizationAttribute(537321, "Barcode", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.barCode, TzInvoiceFilter.barCode, "Barcode")]
    barCode,
    /// <summary>
    /// Both attributes here use the same id, 107459, instead of a consecutive pair.
    /// </summary>
    [TzAliasLocName(107459, "Remarks")]
    [TzLocalizationAttribute(107459, "Remarks", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.remarks, TzInvoiceFilter.remarks, "Remarks")]
    remarks,
    [TzAliasLocName(537322, "ExchangeRate")]
    [TzLocalizationAttribute(537323, "Exchange Rate", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.exchangeRate, TzInvoiceFilter.exchangeRate, "ExchangeRate")]
    exchangeRate,
    [TzAliasLocName(537324, "CurrencyCode")]
    [TzLocalizationAttribute(537325, "Currency Code", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.currencyCode, TzInvoiceFrnFilter.currencyCode, "currencyCode")]
    currencyCode,
    [TzAliasLocName(537326, "Balance")]
    [TzLocalizationAttribute(537327, "Balance", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.balance, TzInvoiceFrnFilter.balance, "balance")]
    balance,
    [TzAliasLocName(537328, "BalanceFC")]
    [TzLocalizationAttribute(537329, "FC Balance", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.balanceFC, TzInvoiceFrnFilter.balanceFC, "balanceFC")]
    balanceFC,
    /// <summary>
    /// Several members bind to fields with other names: discount and writeOff go to
    /// totalDiscountAmount and totalWriteOffAmount, paymentDate goes to inPaymentDate, and
    /// contraAccountCode goes to contraPostingAccount.
    /// </summary>
    [TzAliasLocName(537330, "Discount")]
    [TzLocalizationAttribute(537331, "Discount", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.discount, TzInvoiceFrnFilter.totalDiscountAmount, "discount")]
    discount,
    [TzAliasLocName(537332, "WriteOff")]
    [TzLocalizationAttribute(537333, "Write Off", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.writeOff, TzInvoiceFrnFilter.totalWriteOffAmount, "writeOff")]
    writeOff,
    [TzAliasLocName(537334, "ToPay")]
    [TzLocalizationAttribute(537335, "Paid Amount", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.toPay, TzInvoiceFrnFilter.toPay, "toPay")]
    toPay,
    [TzAliasLocName(537336, "PaymentDate")]
    [TzLocalizationAttribute(537337, "Payment Date", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.paymentDate, TzInvoiceFrnFilter.inPaymentDate, "paymentDate")]
    paymentDate,
    [TzAliasLocName(537338, "PayTermCode")]
    [TzLocalizationAttribute(537339, "Payment Term Code", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.payTermCode, TzInvoiceFrnFilter.payTermCode, "payTermCode")]
    payTermCode,
    [TzAliasLocName(537340, "State")]
    [TzLocalizationAttribute(537341, "State", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.state, TzInvoiceFrnFilter.state, "state")]
    state,
    [TzAliasLocName(537102, "FiscalYearName")]
    [TzLocalizationAttribute(537103, "Current fiscal year name", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.fiscalYearName, TzInvoiceFrnFilter.fiscalYearName, "FiscalYearName")]
    fiscalYearName,
    /// <summary>
    /// From isAuthorized to the end, the localization attributes take string keys instead of
    /// numeric ids. isAuthorized is the only member in this block bound to TzInvoiceFilter.
    /// </summary>
    [TzAliasLocName("Authorized", "ALN")]
    [TzLocalizationAttribute("Authorized", null, "ALD", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.isAuthorized, TzInvoiceFilter.isAuthorized, "Authorized")]
    isAuthorized,
    /// <summary>
    /// This is the only member that passes an extra true before its alias string, so it uses a
    /// different TzDSStringAlias constructor.
    /// </summary>
    [TzAliasLocName("QRBill", "ALN")]
    [TzLocalizationAttribute("QRBill", null, "ALD", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.qrBill, TzInvoiceFrnFilter.qrBill, true, "QRBill")]
    qrBill,
    [TzAliasLocName("Authorizer", "ALN")]
    [TzLocalizationAttribute("Authorizer", null, "ALD", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.authorizerName, TzInvoiceFrnFilter.authorizerName, "Authorizer")]
    authorizerName,
    [TzAliasLocName("VatCode", "ALN")]
    [TzLocalizationAttribute("Vat Code", null, "ALD", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.vatCode, TzInvoiceFrnFilter.vatCode, "VatCode")]
    vatCode,
    [TzAliasLocName("CostCenterCode", "ALN")]
    [TzLocalizationAttribute("Cost Center Code", null, "ALD", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.costCenterCode, TzInvoiceFrnFilter.costCenterCode, "CostCenterCode")]
    costCenterCode,
    [TzAliasLocName("ContraAccountCode", "ALN")]
    [TzLocalizationAttribute("Contra Account Code", null, "ALD", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.contraAccountCode, TzInvoiceFrnFilter.contraPostingAccount, "ContraAccountCode")]
    contraAccountCode,
    [TzAliasLocName("CurrentReminder", "ALN")]
    [TzLocalizationAttribute("CurrentReminder", null, "ALD", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.currentReminder, TzInvoiceFrnFilter.currentReminder, "CurrentReminder")]
    currentReminder,
    /// <summary>
    /// As the last member, reminder has the highest implicit value, 32. Appending new members after
    /// it leaves all existing values unchanged.
    /// </summary>
    [TzAliasLocName("Reminder", "ALN")]
    [TzLocalizationAttribute("Reminder", null, "ALD", null)]
    [TzDSStringAlias(TzInvoiceStringAliases.reminder, TzInvoiceFrnFilter.reminder, "Reminder")]
    reminder
  };
}
