using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("DTO containing a bank account of the tenant")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class BankAccountMsgDto : IxteRioMsgDtoBase
    {
        [Description("The name of the bank account in Obbenix.")]
        public string InternalBankAccountName { get; set; }

        [Description("The account number.")]
        public string AccountNumber { get; set; }

        [Description("The IBAN.")]
        public string Iban { get; set; }

        [Description("The ISO code of the account currency.")]
        public string AccountCurrency { get; set; }

        [Description("The name of the bank.")]
        public string BankName { get; set; }

        [Description("The clearing number of the bank.")]
        public string ClearingNumber { get; set; }

        [Description("The BIC/SWIFT code of the bank.")]
        public string SwiftCode { get; set; }

        [Description("The ESR member number.")]
        public string EsrMemberNumber { get; set; }

        [Description("The address of the bank.")]
        public AddressMsgDto BankAddress { get; set; }
    }
}
