/*
 * Settable bank fields implementing IBank, with PstlAdr read and written through the _address
 * field.
 */
namespace ZALVILIX
{
    public class Bank : IBank
    {
        public string BICFI { get; set; }
        public IPostalAddress PstlAdr { get { return _address; } set { _address = value; } }
        public string BC { get; set; }
        public string ClrSysId { get; set; }
        public string Nm { get; set; }
        public string Id { get; set; }

        /// <summary>
        /// Created up front, so PstlAdr reads non-null unless a caller assigns null.
        /// </summary>
        private IPostalAddress _address = new PostalAddress();
    }
}
