using System.ComponentModel;

namespace IxteRio.Messaging.Obbenix
{
    [Description("Value DTO (immutable) representing the contact data of a company.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class ContactDataMsgDto
    {
        public string CompanyPhone { get; set; }
        public string Fax { get; set; }
        public string CompanyEMail { get; set; }
        public string CompanyHomepage { get; set; }
    }
}
