/*
 * Tenant payload combining name, VAT data, a postal address, contact data and a contact person.
 * The nested AddressMsgDto, ContactDataMsgDto and PersonMsgDto are each marked required.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IxteRio.Messaging.Obbenix
{
    [Description("DTO representing a tenant object.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class TenantMsgDto : IxteRioMsgDtoBase
    {
        [Required]
        [Description("The name of the tenant.")]
        public string Name { get; set; }

        public string TenantAdditionalField1 { get; set; }

        public string TenantAdditionalField2 { get; set; }

        public string Description { get; set; }

        [Required]
        [Description("Must contain the VAT number if 'IsTabRequired' is set to true")]
        public string VatNumber { get; set; }

        /// <summary>
        /// [Required] only checks that the reference is non-null; validating the tenant does not
        /// recurse into the address's own attributes.
        /// </summary>
        [Required]
        [Description("Postal address of the tenant.")]
        public AddressMsgDto Address { get; set; }

        /// <summary>
        /// As a non-nullable bool, an omitted flag arrives as false.
        /// </summary>
        [Required]
        [Description("Set to true if this is a company requiring a VAT number.")]
        public bool IsVatRequired { get; set; }

        [Required]
        [Description("Contact data of the tenant such as phone, company email, homepage etc.")]
        public ContactDataMsgDto ContactData { get; set; }

        [Required]
        [Description("Details of a contact person of a tenant.")]
        public PersonMsgDto ContactPerson { get; set; }
    }
}
