/*
 * Other has the value 0, so a default-initialized X509CertificateEnum is Other.
 */
namespace IxtaVik {
	public enum X509CertificateEnum {
		Other = 0,
		ClientSSL = 1,
		ServerSSL = 2,
	}
}
