namespace MelroVik.Client.Services.CompanyAddress.DTO
{
    public enum StatusType
    {
        Active,
        Inactive,
    }

    public class CompanyDescription
    {
        public string CompanyName { get; set; }
        public string Uid { get; set; }
        public StatusType Status { get; set; }
        public string LegalSeat { get; set; }
    }

    public class CompanySettings
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string WebLink { get; set; }
        public CompanyAddress Address { get; set; }
        public string Chid { get; set; }
        public string Purpose { get; set; }
        public StatusType StatusType { get; set; }
    }

    public class CompanyAddress
    {
        public AddressInformation AddressInformation { get; set; }
        public AddressMailInfo AddressMailInfo { get; set; }
    }

    public class AddressInformation
    {
        public string AddressLine1 { get; set; }
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string ZipCode { get; set; }
        public string Town { get; set; }
        public string Country { get; set; }
    }

    public class AddressMailInfo
    {
        public Person Person { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string OrganisationName { get; set; }
    }

    public class Person
    {
        public string Type { get; set; }
    }
}
