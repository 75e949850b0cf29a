/*
 * Agorum general settings carry no login data. The provider type is fixed, IsCorrect is always
 * true and InfoString is always empty, so only Name and ID vary.
 */
using System;
using RenvaVex;
using IxtaVik;


namespace TelbeNix
{
    /// <summary>
    /// DMS general settings for Agorum DMS
    /// </summary>
    class AgorumDMSGeneralSettings : Settings, IDMSGeneralSettings
    {
        #region Properties
        public DMSType DMSSProviderType { get { return DMSType.Agorum; } }
        public bool IsCorrect { get { return true; } }
        public string InfoString { get { return string.Empty; } }
        public string Name { get; set; }
        public Guid ID { get; set; }
        #endregion
        #region Methods
        public AgorumDMSGeneralSettings()
        {
            ID = Guid.NewGuid();
        }
        /// <summary>
        /// Compares properties through TzIxtaVikHelper with a null third argument, so no property
        /// names are excluded here.
        /// </summary>
        public bool AreSame(IDMSGeneralSettings comapreSettings)
        {
            return TzIxtaVikHelper.CompareProperties(this, comapreSettings, null);
        }
        #endregion   
    }
}
