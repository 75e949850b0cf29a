/*
 * Client record whose name, code, address and remarks text are fixed at construction. Country,
 * Currency and Language are settable and stay null until assigned.
 */
namespace Obbenix.Core.Migration.Model
{
    public class Client
    {
        public Client(string name, string code, string zip, string city, string street, string remarks)
        {
            Name = name;
            Code = code;
            Zip = zip;
            City = city;
            Street = street;
            Remarks = remarks;
        }

        public string Name { get; }
        public string Code { get; }
        public string Zip { get; }
        public string City { get; }
        public string Street { get; }
        public string Remarks { get; }

        public Country Country { get; set; }
        public Currency Currency { get; set; }
        public Language Language { get; set; }
    }
}
