/*
 * Holds one product entry: a sequential number, an edited flag, company and product numbers, a
 * description, tax, ledger and cost fields, and nine free Field strings.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ProductContract{
        public int SequentialId;
        public bool IsEdited;
        public string CompanyNumber;
        public string ProductNumber;
        public string Description;
        public string VatTaxCode;
        public string GlAccountNumber;
        public string CostCenterNumber;
        public string CostUnitNumber;
        public string VendorProductNumber;
        /// <summary>
        /// IsGeneric is a string, not a bool, so its values are not limited here.
        /// </summary>
        public string IsGeneric;
        public string ExternalSystemId;
        public string CreationPoint;
        public string Field1;
        public string Field2;
        public string Field3;
        public string Field4;
        public string Field5;
        public string Field6;
        public string Field7;
        public string Field8;
        public string Field9;
    }
}
