/*
 * Certificate and signature details held as data: date, issuer, subject, validity range, algorithm
 * and serial as strings, and the version as an integer.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class SigningInfoContract
	{
		public string SignDate;
		public string IssuerName;
		public string SubjectName;
		public string ValidFromDate;
		public string ValidToDate;
		public string SignatureAlgorithm;
		public int CertificateVersion;
		public string SerialNumber;
	}
}
