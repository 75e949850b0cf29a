/*
 * Bank record whose text fields are set once by the constructor and stored as given, without
 * checks. Country is the only settable property; it is null until something assigns it.
 */
namespace Obbenix.Core.Migration.Model
{
    public class Bank
    {
        public Bank(string code, string name, string address, string postAddress, string city, string bankPC, string swift, string zipCode)
        {
            Code = code;
            Name = name;
            Address = address;
            PostAddress = postAddress;
            City = city;
            BankPC = bankPC;
            Swift = swift;
            ZipCode = zipCode;
        }

        public string Code { get; }
        public string Name { get; }
        public string Address { get; }
        public string PostAddress { get; }
        public string City { get; }
        public string BankPC { get; }
        public string Swift { get; }
        public string ZipCode { get; }

        public Country Country { get; set; }
    }
}
