namespace Com.Priterel.InfoShareService.Json {
    public class LicenceInfoContract{
        /// <summary>
        /// Holds the licensee's identity and address strings, creation and expiry dates as strings,
        /// and three licence counts, each with its own max session count field, plus an array of
        /// feature entries.
        /// </summary>
        public int LicenceId;
        public string CompanyName;
        public string Department;
        public string City;
        public string ZIP;
        public string Country;
        public string ComputerName;
        public string ExpirationDate;
        public string CreationDate;
        public int ConcurrentLicences;
        public int NamedLicences;
        public int ApplicationLicences;
        public LicenceFeatureContract[] LicencedFeatures;
        /// <summary>
        /// The licence type is held as a string, not an enum type.
        /// </summary>
        public string LicenseTypeEnum;
        public int ApplicationLicencesMaxSessionCount;
        public int NamedLicensesMaxSessionCount;
        public int ConcurrentLicencesMaxSessionCount;
    }
}
