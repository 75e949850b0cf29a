/*
 * Organisation UID in the eCH-0097 namespace. The category defaults to CHE, and the builder sets
 * the id from the VAT number's digits.
 */
using System.Xml.Serialization;
using IxtaVik.E_VAT.XML;

namespace IxtaVik.E_VAT.Classes
{
    [VatXml(Namespace = "http://www.ech.ch/xmlns/eCH-0097/3", Prefix = "eCH-0097")]
    public class UidStructure
    {
        public UidStructure()
        {
            UidOrganisationIdCategorie = UidOrganisationIdCategorie.CHE;
        }

        public UidOrganisationIdCategorie UidOrganisationIdCategorie { get; set; }

        public string UidOrganisationId { get; set; }
    }
}
