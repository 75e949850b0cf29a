using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("DTO containing all data about a customer")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class CustomerMsgDto : IxteRioMsgDtoBase
    {
        [Required]
        [Description("A foreign system UNIQUE identifier for this customer. This value is usually imported from a foreign system and used to itentify this object there.")]
        public long ForeignSystemId { get; set; }

        [Required]
        [Description("A UNIQUE number explicitly identifying a customer within a specific tenant in IxteRio.")]
        public string CustomerNumber { get; set; }

        [Required]
        [Description("The name of the customer")]
        public string Name { get; set; }

        [Description("A user defined short code provided by the end-user helping to search for specific customers.")]
        public string CustomerCode { get; set; }

        [Description("Details of a contact person of a customer.")]
        public PersonMsgDto ContactPerson { get; set; }

        [Required]
        [Description("Postal address of the customer.")]
        public AddressMsgDto Address { get; set; }

        [Description("Contact data of the customer such as phone, company email, homepage etc.")]
        public ContactDataMsgDto CompanyContactData { get; set; }

        [Description("The default payment term valid for this customer.")]
        public PaymentTermMsgDto PaymentTerm { get; set; }

        [Description("Remarks about the customer.")]
        public string Remarks { get; set; }

        [Description("An array of valid payment methods for a customer. This may include a bank account, credit card, etc.")]
        public PaymethodMsgDto[] PayMethods { get; set; }
    }
}
