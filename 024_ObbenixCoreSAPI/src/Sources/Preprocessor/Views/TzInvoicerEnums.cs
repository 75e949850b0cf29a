/*
 * Defines two enums for invoice views: a byte status whose single-bit codes mark which invoice,
 * party or reference number failed, and the invoice fields exposed as string aliases. Each alias
 * member carries attributes that pair it with a localized name and display text, and tie it to a
 * field of either TzInvoiceFilter or TzInvoiceFrnFilter. Code that reads those attributes can then
 * map a member to its filter field and its alias strings.
 */
namespace IxtaVik
{
    /// <summary>
    /// Stored in a byte. OK is 0 and each specific code is a distinct power of two, so several can
    /// be OR-ed into one value: a bad party number plus a bad free invoice number gives 1 | 8 = 9.
    /// INVALID is 255 with every bit set, so a bitwise test for any single code also succeeds on
    /// it; compare with == to tell it apart.
    /// </summary>
    public enum TzInvoiceStatus : byte
    {
        OK = 0,
        INVALID = 255,
        INVALID_PARTY_NUM = 1,
        INVALID_INVOICE_NUM = 2,
        INVALID_FREE_PARTY_NUM = 4,
        INVALID_FREE_INVOICE_NUM = 8,
        /// <summary>
        /// Highest single code; all five codes OR-ed together give 31, still below INVALID.
        /// </summary>
        INVALID_REFERENCE_NUM = 16
    }

    /// <summary>
    /// Members have no explicit values, so each takes its position from 0 (invoiceDate) to 24
    /// (isAuthorized). Inserting or reordering members changes the number of every member after
    /// that point.
    /// </summary>
    public enum TzInvoiceStringAliases
    {
        /// <summary>
        /// Each member follows the same pattern: a numeric key with a name, a numeric key with
        /// display text, then an alias that names the member itself, a filter field and an array of
        /// alias strings.
        /// </summary>
        [TzAliasLocName(537300, "InvoiceDate"), TzLocalizationAttribute(537301, "Invocie Date")]
        [TzDSStringAlias(TzInvoiceStringAliases.invoiceDate, TzInvoiceFilter.invoiceDate, new string[] { "InvoiceDate" })]
        invoiceDate,

        [TzAliasLocName(537302, "InvoiceNum"), TzLocalizationAttribute(537303, "Invoice#")]
            [TzDSStringAlias(TzInvoiceStringAliases.invoiceNum, TzInvoiceFilter.invoiceNum, new string[] { "InvoiceNum" })]
        invoiceNum,

        [TzAliasLocName(537342, "InvoiceFreeNum"), TzLocalizationAttribute(537343, "Free Invoice#")]
            [TzDSStringAlias(TzInvoiceStringAliases.freeInvoiceNum, TzInvoiceFilter.freeInvoiceNum, new string[] { "InvoiceFreeNum" })]
        freeInvoiceNum,

        [TzAliasLocName(537304, "InvoiceDueDate"), TzLocalizationAttribute(537305, "Invoice Due Date")]
            [TzDSStringAlias(TzInvoiceStringAliases.invoiceDueDate, TzInvoiceFilter.dueDate, new string[] { "InvoiceDueDate" })]
        invoiceDueDate,

        /// <summary>
        /// The member name, its filter field and its alias string differ here: payslipCode maps to
        /// TzInvoiceFilter.payslipCode but is exposed as "ReferenceNum".
        /// </summary>
        [TzAliasLocName(537344, "ReferenceNum"), TzLocalizationAttribute(537345, "Reference Number")]
            [TzDSStringAlias(TzInvoiceStringAliases.payslipCode, TzInvoiceFilter.payslipCode, new string[] { "ReferenceNum" })]
        payslipCode,

        /// <summary>
        /// From here the filter field comes from TzInvoiceFrnFilter. The exceptions are totalAmount
        /// through exchangeRate, and isAuthorized, which map to TzInvoiceFilter.
        /// </summary>
        [TzAliasLocName(537306, "PartyNum"), TzLocalizationAttribute(537307, "Party#")]
            [TzDSStringAlias(TzInvoiceStringAliases.partyNum, TzInvoiceFrnFilter.partyNum, new string[] { "PartyNum" })]
        partyNum,

        [TzAliasLocName(537308, "PartyFreeNum"), TzLocalizationAttribute(537309, "Party Free#")]
            [TzDSStringAlias(TzInvoiceStringAliases.freePartyNum, TzInvoiceFrnFilter.freePartyNum, new string[] { "PartyFreeNum" })]
        freePartyNum,

        [TzAliasLocName(537310, "PartyShortName"), TzLocalizationAttribute(537311, "Party Short Name")]
            [TzDSStringAlias(TzInvoiceStringAliases.partyShortName, TzInvoiceFrnFilter.partyShortName, new string[] { "PartyShortName" })]
        partyShortName,

        [TzAliasLocName(537312, "PartyName"), TzLocalizationAttribute(537313, "Party Name")]
            [TzDSStringAlias(TzInvoiceStringAliases.partyName, TzInvoiceFrnFilter.partyName, new string[] { "PartyName" })]
        partyName,

        [TzAliasLocName(537314, "TotalAmount"), TzLocalizationAttribute(537315, "Total Amount")]
            [TzDSStringAlias(TzInvoiceStringAliases.totalAmount, TzInvoiceFilter.totalAmount, new string[] { "TotalAmount" })]
        totalAmount,

        [TzAliasLocName(537316, "TotalAmountFC"), TzLocalizationAttribute(537317, "Total Amount FC")]
            [TzDSStringAlias(TzInvoiceStringAliases.totalAmountFC, TzInvoiceFilter.totalAmountFC, new string[] { "TotalAmountFC" })]
        totalAmountFC,

        [TzAliasLocName(537318, "Text"), TzLocalizationAttribute(537319, "Text")]
            [TzDSStringAlias(TzInvoiceStringAliases.text, TzInvoiceFilter.text, new string[] { "Text" })]
        text,

        [TzAliasLocName(537320, "Barcode"), TzLocalizationAttribute(537321, "Barcode")]
            [TzDSStringAlias(TzInvoiceStringAliases.barCode, TzInvoiceFilter.barCode, new string[] { "Barcode" })]
        barCode,

        [TzAliasLocName(537322, "ExchangeRate"), TzLocalizationAttribute(537323, "Exchange Rate")]
            [TzDSStringAlias(TzInvoiceStringAliases.exchangeRate, TzInvoiceFilter.exchangeRate, new string[] { "ExchangeRate" })]
        exchangeRate,

        /// <summary>
        /// The alias strings from here through state start in lower case, unlike the names given in
        /// TzAliasLocName.
        /// </summary>
        [TzAliasLocName(537324, "CurrencyCode"), TzLocalizationAttribute(537325, "Currency Code")]
            [TzDSStringAlias(TzInvoiceStringAliases.currencyCode, TzInvoiceFrnFilter.currencyCode, new string[] { "currencyCode" })]
        currencyCode,

        [TzAliasLocName(537326, "Balance"), TzLocalizationAttribute(537327, "Balance")]
            [TzDSStringAlias(TzInvoiceStringAliases.balance, TzInvoiceFrnFilter.balance, new string[] { "balance" })]
        balance,

        [TzAliasLocName(537328, "BalanceFC"), TzLocalizationAttribute(537329, "FC Balance")]
            [TzDSStringAlias(TzInvoiceStringAliases.balanceFC, TzInvoiceFrnFilter.balanceFC, new string[] { "balanceFC" })]
        balanceFC,

        /// <summary>
        /// The filter field is named differently from the member: discount maps to
        /// totalDiscountAmount, and writeOff below maps to totalWriteOffAmount.
        /// </summary>
        [TzAliasLocName(537330, "Discount"), TzLocalizationAttribute(537331, "Discount")]
            [TzDSStringAlias(TzInvoiceStringAliases.discount, TzInvoiceFrnFilter.totalDiscountAmount, new string[] { "discount" })]
        discount,

        [TzAliasLocName(537332, "WriteOff"), TzLocalizationAttribute(537333, "Write Off")]
            [TzDSStringAlias(TzInvoiceStringAliases.writeOff, TzInvoiceFrnFilter.totalWriteOffAmount, new string[] { "writeOff" })]
        writeOff,

        [TzAliasLocName(537334, "ToPay"), TzLocalizationAttribute(537335, "Paid Amount")]
            [TzDSStringAlias(TzInvoiceStringAliases.toPay, TzInvoiceFrnFilter.toPay, new string[] { "toPay" })]
        toPay,

        /// <summary>
        /// Maps to the filter field inPaymentDate.
        /// </summary>
        [TzAliasLocName(537336, "PaymentDate"), TzLocalizationAttribute(537337, "Payment Date")]
            [TzDSStringAlias(TzInvoiceStringAliases.paymentDate, TzInvoiceFrnFilter.inPaymentDate, new string[] { "paymentDate" })]
        paymentDate,

        [TzAliasLocName(537338, "PayTermCode"), TzLocalizationAttribute(537339, "Payment Term Code")]
            [TzDSStringAlias(TzInvoiceStringAliases.payTermCode, TzInvoiceFrnFilter.payTermCode, new string[] { "payTermCode" })]
        payTermCode,

        [TzAliasLocName(537340, "State"), TzLocalizationAttribute(537341, "State")]
            [TzDSStringAlias(TzInvoiceStringAliases.state, TzInvoiceFrnFilter.state, new string[] { "state" })]
        state,

        [TzAliasLocName(537102, "FiscalYearName"), TzLocalizationAttribute(537103, "Current fiscal year name")]
            [TzDSStringAlias(TzInvoiceStringAliases.fiscalYearName, TzInvoiceFrnFilter.fiscalYearName, new string[] { "FiscalYearName" })]
        fiscalYearName,

        /// <summary>
        /// This is the only member whose localization attributes take strings instead of numeric
        /// keys, so it uses other constructor overloads of both.
        /// </summary>
        [TzAliasLocName("Authorized", "ALN"), TzLocalizationAttribute("Authorized", null, "ALD")]
            [TzDSStringAlias(TzInvoiceStringAliases.isAuthorized, TzInvoiceFilter.isAuthorized, new string[] { "Authorized" })]
        isAuthorized
    }
}
