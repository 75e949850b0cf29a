using System;

namespace ZALVILIX
{
    public class Specification2020 : ISpecification
    {
        /// <summary>
        /// Same rule as Specification2019: only an "RF" prefix gives SCOR, so "rf" gets QRR.
        /// </summary>
        public void SetCreditorReferenceInformationType(CreditorReferenceInformation info, string referenceNumber)
        {
            // let the company decide what to use: SCOR or QRR
            if (referenceNumber.StartsWith("RF"))
            {
                info.Type = "SCOR";
            }
            else
            {
                info.Type = "QRR";
            }
        }
    }
}
