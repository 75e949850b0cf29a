/*
 * Holds one company entry with a sequential number, an edited flag and three string fields.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class MasterDataCompanyContract{
        public int SequentialId;
        public bool IsEdited;
        public string CompanyNumber;
        public string Entity;
        public string MasterDataCompanyNumber;
    }
}
