/*
 * Plain data holder for one bank or institution entry: identifiers, validity start, participation
 * flags, names, address and contact fields, country code and BIC. It has no behaviour; every
 * member is an auto-property with a public setter.
 */
using System;

namespace MelroVik.ClientLibrary.Services.Masterdata.DTO
{
    public class BankRecord
    {
        public string Group { get; set; }
        public int Iid { get; set; }
        public string BranchId { get; set; }
        /// <summary>
        /// Nullable, unlike Iid, so an entry may carry no value here.
        /// </summary>
        public int? NewIid { get; set; }
        public string SicIid { get; set; }
        public int HeadOffice { get; set; }
        public string IidType { get; set; }
        /// <summary>
        /// Non-nullable, so an entry without this value keeps default(DateTime).
        /// </summary>
        public DateTime ValidSince { get; set; }
        public bool SicParticipation { get; set; }
        public bool EuroSicParticipation { get; set; }
        public string Language { get; set; }
        public string ShortName { get; set; }
        public string BankOrInstitutionName { get; set; }
        public string DomicileAddress { get; set; }
        public string PostalAddress { get; set; }
        /// <summary>
        /// ZipCode, Phone and Fax are strings, so leading zeros and formatting characters are kept
        /// exactly as given.
        /// </summary>
        public string ZipCode { get; set; }
        public string Place { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string DiallingCode { get; set; }
        public string CountryCode { get; set; }
        public string PostalAccount { get; set; }
        public string Bic { get; set; }
        public string StreetName { get; set; }
        public string BuildingNumber { get; set; }
        public bool RtgsCustomerPaymentsChf { get; set; }
        public bool IpCustomerPaymentsChf { get; set; }
        public bool LsvBddChfParticipation { get; set; }
        public bool LsvBddEurParticipation { get; set; }
    }
}
