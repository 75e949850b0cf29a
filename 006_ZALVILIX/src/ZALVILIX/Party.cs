/*
 * A party's name together with its postal address.
 */
namespace ZALVILIX
{
    public class Party : IParty
    {
        /// <summary>
        /// Each Party gets its own empty address, so addresses are not shared between parties.
        /// </summary>
        private IPostalAddress _address = new PostalAddress();

        public string Nm { get; set; }
        public IPostalAddress PstlAdr
        {
            get { return _address; }
            set { _address = value; }
        }
    }
}
