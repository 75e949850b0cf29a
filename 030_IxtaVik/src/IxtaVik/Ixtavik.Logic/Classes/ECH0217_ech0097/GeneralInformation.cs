/*
 * Header data of a declaration: UID, organisation, reporting period, submission details and
 * sending application. The constructor creates the UID and sending-application objects, so they
 * are non-null on a new instance.
 */
using System;

using IxtaVik.E_VAT.XML;

namespace IxtaVik.E_VAT.Classes
{
    public class GeneralInformation
    {
        public GeneralInformation()
        {
            Uid = new UidStructure();
            SendingApplication = new SendingApplication();
        }

        public UidStructure Uid { get; set; }

        public string OrganisationName { get; set; }

        public DateTime GenerationTime { get; set; }

        /// <summary>
        /// Both period bounds carry a yyyy-MM-dd format attribute, while GenerationTime has none.
        /// </summary>
        [VatXmlFormat(Format = "yyyy-MM-dd")]
        public DateTime ReportingPeriodFrom { get; set; }

        [VatXmlFormat(Format = "yyyy-MM-dd")]
        public DateTime ReportingPeriodTill { get; set; }

        public int TypeOfSubmission { get; set; }

        public int FormOfReporting { get; set; }

        public string BusinessReferenceId { get; set; }

        public SendingApplication SendingApplication { get; set; }
    }
}
