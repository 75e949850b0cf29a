/*
 * Fourteen company master-data entity kinds numbered 0 to 13; Vendor (0) is what an unset field
 * holds.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum MasterDataCompanyEntityEnum
	{
		Vendor = 0,
		VendorBankDetails = 1,
		GlAccount = 2,
		Invest = 3,
		CostCenter = 4,
		CostUnit = 5,
		Vehicle = 6,
		AccountingPeriod = 7,
		DocumentType = 8,
		TaxCode = 9,
		TermsOfPayment = 10,
		Currency = 11,
		ExchangeRate = 12,
		Country = 13,
	}
}
