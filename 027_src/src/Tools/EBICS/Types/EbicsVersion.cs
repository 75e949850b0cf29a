/*
 * Lists the EBICS schema versions as byte values 0 to 5, each tagged with its XML namespace; H001
 * and later also carry a signature namespace.
 */
namespace LanviRa.EBICS
{
    public enum EbicsVersion : byte
    {
        /// <summary>
        /// H000 alone has no EbicsSignatureInfoAttribute, so reflecting on it for that attribute
        /// finds none.
        /// </summary>
        [EbicsVersionAttribute("http://www.ebics.org/H000")]
        H000,

        [EbicsVersionAttribute("http://www.ebics.org/H001")]
        [EbicsSignatureInfoAttribute("http://www.ebics.org/H001")]
        H001,

        [EbicsVersionAttribute("http://www.ebics.org/H002")]
        [EbicsSignatureInfoAttribute("http://www.ebics.org/H002")]
        H002,

        [EbicsVersionAttribute("http://www.ebics.org/H003")]
        [EbicsSignatureInfoAttribute("http://www.ebics.org/S001")]
        H003,

        /// <summary>
        /// From H004 on, the namespace takes the urn:org:ebics form instead of an http address.
        /// </summary>
        [EbicsVersionAttribute("urn:org:ebics:H004")]
        [EbicsSignatureInfoAttribute("http://www.ebics.org/S001")]
        H004,

        [EbicsVersionAttribute("urn:org:ebics:H005")]
        [EbicsSignatureInfoAttribute("http://www.ebics.org/S002")]
        H005
    }
}
