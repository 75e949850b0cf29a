/*
 * Holds one client's default settings: default IDs for country, currency, language, bank account,
 * payment types, payment terms and many accounts, running number counters, report layout flags and
 * a raw ClientConfig byte array, plus navigation objects to the default Currency and the Client.
 */
using System;
using System.Security.Cryptography;

namespace Obbenix.Core.Data.Model
{
    public class IsDefault
    {
        #region Properties

        public int DefaultID { get; set; }
        public int ClientFID { get; set; }
        public int DefCountryFID { get; set; }
        public int DefCurrencyFID { get; set; }
        public int DefLanguageFID { get; set; }
        public int DefBankAccountFID { get; set; }
        public int DefDebitPaymentTypeFID { get; set; }
        public int DefCreditPaymentTypeFID { get; set; }
        public int DefDebtorPaymentTermFID { get; set; }
        public int DefCreditorPaymentTermFID { get; set; }
        public int DefDebtorDiscountAccountFID { get; set; }
        public int DefCreditorDiscountAccountFID { get; set; }
        public int DefDebtorWriteOffAccountFID { get; set; }
        public int DefCreditorWriteOffAccountFID { get; set; }
        public int DefFeeAccountFID { get; set; }
        public int DefDebtorAccountFID { get; set; }
        public int DefCreditorAccountFID { get; set; }
        public int DefBudgetPeriodFID { get; set; }
        public decimal DefAutoDiscountAmount { get; set; }
        public decimal DefNoReminderAmount { get; set; }
        /// <summary>
        /// CurrPartyNum and the three counters after it are plain ints with no increment logic
        /// here; an unchecked increment past int.MaxValue wraps to a negative value.
        /// </summary>
        public int CurrPartyNum { get; set; }
        public int CurrPurchaseInvoiceNum { get; set; }
        public int CurrSalesInvoiceNum { get; set; }
        public int CurrReminderNum { get; set; }
        /// <summary>
        /// Raw bytes starting as null; this class does not read or parse them.
        /// </summary>
        public byte[] ClientConfig { get; set; }
        public int DefAccrualAccountFID { get; set; }
        public int DefDeferralAccountFID { get; set; }
        /// <summary>
        /// DefRecurrentDateFrom and DefRecurrentDateUntil default to DateTime.MinValue, and nothing
        /// checks their order.
        /// </summary>
        public DateTime DefRecurrentDateFrom { get; set; }
        public DateTime DefRecurrentDateUntil { get; set; }
        public bool InclAddressInReport { get; set; }
        public int DefRepLanguageFID { get; set; }
        public bool IsLeftPosition { get; set; }
        public bool UseDebtorFreePartyNum { get; set; }
        public bool UseDebtorFreeInvoiceNum { get; set; }
        public bool UseCreditorFreePartyNum { get; set; }
        public bool UseCreditorFreeInvoiceNum { get; set; }
        public int DefPartyCountryFID { get; set; }
        public int DefPartyLanguageFID { get; set; }


        public bool InclSenderAddressIR { get; set; }


        public bool IsLeftPositionIR { get; set; }
        public bool IsVATIncludedIR { get; set; }
        public bool UseVATIR { get; set; }
        public bool UseTotalRow1IR { get; set; }
        /// <summary>
        /// String counters starting as null, kept apart from the integer CurrSalesInvoiceNum and
        /// CurrPurchaseInvoiceNum.
        /// </summary>
        public string CurrSalesInvoiceFreeNum { get; set; }
        public string CurrPurchaseInvoiceFreeNum { get; set; }
        public bool UpdateRate { get; set; }
        public bool ControlMDISO { get; set; }
        public bool AutoDiscountCreditNote { get; set; }

        #endregion Properties

        public int DefRoundDifferenceAccountFID { get; set; }
        public int DefShippingAccountFID { get; set; }
        public int DefChargeAccountFID { get; set; }
        public int DefDiscountAccountFID { get; set; }
        public int DefDebtorPartyFID { get; set; }
        /// <summary>
        /// Unlike the other default account fields, these three are nullable, so an unset value
        /// reads as null rather than 0.
        /// </summary>
        public int? DefCashAccountFID { get; set; }
        public int? DefCostAccountFID { get; set; }
        public int? DefRevenueAccountFID { get; set; }

        /// <summary>
        /// DefaultCurrency and Client start null, and this class does not keep them in step with
        /// DefCurrencyFID or ClientFID.
        /// </summary>
        public Currency DefaultCurrency { get; set; }
        public Client Client { get; set; }
    }
}
