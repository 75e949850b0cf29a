/*
 * Carries an update for a company entry; each Specified flag sits beside the string field of the
 * same name, so a new field needs its own flag.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class MasterDataCompanyUpdateContract{
        public string Update;
        public bool CompanyNumberSpecified;
        public bool EntitySpecified;
        public bool MasterDataCompanyNumberSpecified;
        public string CompanyNumber;
        public string Entity;
        public string MasterDataCompanyNumber;
    }
}
