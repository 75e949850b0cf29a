/*
 * Defines the Obbenix payment method types, the person roles, and the DTO that carries one payment
 * method: its name, summary account, bank details and type. The DTO does not derive from
 * IxteRioMsgDtoBase, so it has no TenantGuid of its own and relies on the message that contains it
 * for tenant scope.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IxteRio.Messaging.Obbenix
{
    /// <summary>
    /// Members are pinned to the numbers 1 to 10, so their values stay fixed even if members are
    /// reordered. The default value 0 matches none of them.
    /// </summary>
    [Description("OBBENIX Paymethod Type (usually for debtors this will be 5 or 6, for creditors it is typically 1 or 9).")]
    public enum ObbenixPaymethodType
    {
        Esr=1,
        RoterEsBank=2, 
        RoterEsPost=3, 
        RoterEsTreuhand=4, 
        Lsv=5, 
        Manual=6, 
        Postmandant=7, 
        Fremdwaehrung=8, 
        Iban=9, 
        Sepa=10    
    }
    
    /// <summary>
    /// Numbering starts at 2, so the default value 0 is neither role.
    /// </summary>
    [Description("OBBENIX Paymethod Person Role (usually debtor or creditor).")]
    public enum ObbenixPaymethodPersonRole
    {
        Debtor = 2,
        Creditor = 3 
    }
    
    [Description("Value DTO (immutable) which represents a specific payment method in Obbenix.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class PaymethodMsgDto
    {
        [Required]
        [Description("Paymethod name, e.g. IBAN-CHF, MANUELL-CHF, etc")]
        public string Name {get;set;}

        [Required]
        [Description("The account code of the payment method used in the accounting application. (For debtors it is usually the Debitorensammelkonto [1100], for creditors usually the Kreditorensammelkonto [2000]. If you have multiple currencies, you may ONE of these accounts per currency.)")]
        public string SummaryAccountCode { get; set; }

        [Required]
        [Description("The IBAN of the creditor. (Empty for debtors.)")]
        public string CreditorIban { get; set; }

        /// <summary>
        /// Because this is an enum, [Required] cannot detect an unset value; an omitted type
        /// arrives as 0, which names no member.
        /// </summary>
        [Required]
        [Description("Obbenix paymenthod type. (usually for debtors this will be ObbenixPaymethodType.LSV or ObbenixPaymethodType.Manual, for creditors it is typically ObbenixPaymethodType.Esr or ObbenixPaymethodType.Iban)")]
        public ObbenixPaymethodType ObbenixPaymethodType { get; set; }

        [Required]
        [Description("A country specific bank identification number, in CH it is the Clearing Number, in Germany BLZ etc. Required for some payment methods in Obbenix (Creditors only). NULL or empty if it is not used.")]
        public string ClearingNumber {get;set;}

        [Required]
        [Description("The NAME of the INTERNAL bank account used for this paymethod, e.g. 'My CHF KK UBS'")]
        public string InternalBankAccountName { get; set; }
    }
}
