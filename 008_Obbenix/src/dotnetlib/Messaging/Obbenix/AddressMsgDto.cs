using System.ComponentModel;

namespace IxteRio.Messaging.Obbenix
{
    [Description("Value DTO (immutable) representing a postal address.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class AddressMsgDto
    {
        public string Street { get; set; }
        public string AdrInfo1 { get; set; }
        public string AdrInfo2 { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string IsoCountryCode { get; set; }
    }
}
