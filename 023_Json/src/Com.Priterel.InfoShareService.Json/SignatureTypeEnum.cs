/*
 * Signature kinds; Unknown (0) is the default value of an unset field.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum SignatureTypeEnum
	{
		Unknown = 0,
		Windows = 1,
		SecuNet = 2,
		PDFInline = 3,
		DigiSealOffice = 4,
		DigiSealOfficeInline = 5,
	}
}
