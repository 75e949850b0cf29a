/*
 * Postal address held both as structured parts and as free address lines.
 */
using System.Collections.Generic;

namespace ZALVILIX
{
    public class PostalAddress : IPostalAddress
    {
        private List<string> _addressLines = new List<string>();

        public string StrtNm { get; set; }
        public string BldgNb { get; set; }
        public string PstCd { get; set; }
        public string TwnNm { get; set; }
        public string Ctry { get; set; }
        /// <summary>
        /// Structured fields and AdrLine are independent; setting one does not fill or clear the
        /// other.
        /// </summary>
        public List<string> AdrLine
        {
            get { return _addressLines; }
            set { _addressLines = value; }
        }
    }
}
