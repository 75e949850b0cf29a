/*
 * Remittance text for a transfer, as unstructured lines in Ustrd and structured entries in Strd.
 */
using System.Collections.Generic;

namespace ZALVILIX
{
    public class RemittanceInformation : IRemittanceInformation
    {
        /// <summary>
        /// Both lists start empty rather than null, so callers can add to either without creating
        /// it.
        /// </summary>
        private List<string> _ustrd = new List<string>();
        private List<IStandartRemittanceInformation> _strd = new List<IStandartRemittanceInformation>();

        public List<string> Ustrd
        {
            get { return _ustrd; }
            set { _ustrd = value; }
        }

        public List<IStandartRemittanceInformation> Strd
        {
            get { return _strd; }
            set { _strd = value; }
        }
    }
}
