using System;

namespace IxtaVik
{
    /// <summary>
    /// Class to add all neccessary for LSV address of customer
    /// </summary>
    public class TzLSVAddress
    {
        #region Attributes

        /// <summary>
        /// Name in first address line (BAXNAME1)
        /// </summary>
        private string m_name;
        /// <summary>
        /// Country in second line if foreign country (BAXNAME2)
        /// </summary>
        private string m_country;
        /// <summary>
        /// Street and number in third line (BAXSTREE)
        /// </summary>
        private string m_street;
        /// <summary>
        /// Postal Code (BAXPOSTA)
        /// </summary>
        private string m_postalCode;

        /// <summary>
        /// City (BAXCITY)
        /// </summary>
        private string m_city;

        #endregion

        #region Constructor

        public TzLSVAddress()
        {
            m_name = string.Empty;
            m_country = string.Empty;
            m_street = string.Empty;
            m_postalCode = string.Empty;
            m_city = string.Empty;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Name in first address line
        /// </summary>
        public string Name
        {
            get { return TzLSVPlusRecord.GetStrFixLen(m_name.Trim(), 35, TzLSVConstants.SPACE, false); }
            set { m_name = value; }
        }

        /// <summary>
        /// Country in second line if foreign country
        /// </summary>
        public string Country
        {
            get { return TzLSVPlusRecord.GetStrFixLen(m_country.Trim(), 35, TzLSVConstants.SPACE, false); }
            set { m_country = value; }
        }

        /// <summary>
        /// Street and number in third line
        /// </summary>
        public string Street
        {
            get { return TzLSVPlusRecord.GetStrFixLen(m_street.Trim(), 35, TzLSVConstants.SPACE, false); }
            set { m_street = value; }
        }

        /// <summary>
        /// Postal Code
        /// </summary>
        public string PostalCode
        {
            get { return TzLSVPlusRecord.GetStrFixLen(m_postalCode.Trim(), 10, TzLSVConstants.SPACE, false); }
            set { m_postalCode = value; }
        }

        /// <summary>
        /// City
        /// </summary>
        public string City
        {
            get { return TzLSVPlusRecord.GetStrFixLen(m_city.Trim(), 25, TzLSVConstants.SPACE, false); }
            set { m_city = value; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Full LSV+ address representation
        /// </summary>
        /// <returns>LSV+ string</returns>
        public override string ToString()
        {
            return this.Name + this.Street + TzLSVPlusRecord.GetStrFixLen(this.PostalCode.Trim() + " " + this.City.Trim(), 35, TzLSVConstants.SPACE, false) + this.Country;
        }

        #endregion
    }
}
