/*
 * Wraps an X509Certificate2 together with a private-key flag and a Type taken from its enhanced
 * key usages. Assigning Certificate rescans the extensions and sets Type to ServerSSL or ClientSSL
 * when the matching usage is found.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace IxtaVik
{
	public class X509Certificate2Data
	{
		public const string serverOID = "1.3.6.1.5.5.7.3.1";
		public const string clientOID = "1.3.6.1.5.5.7.3.2";
		public bool HasPrivateKey { get; private set; }
		public string Thumbprint => Certificate?.Thumbprint;
		private X509Certificate2 _certificate;
		public X509CertificateEnum Type { get; private set; }
		
		public X509Certificate2Data(X509Certificate2 certificate, bool hasPrivateKey) {
			this.Type = X509CertificateEnum.Other;
			this.Certificate = certificate;
			this.HasPrivateKey = hasPrivateKey;
		}

		public X509Certificate2 Certificate {
			get { return _certificate; }
			// Type is never reset here, so assigning null, or a certificate without either usage,
			// keeps the earlier Type. If both usages are listed, the later one wins, so server
			// followed by client gives ClientSSL.
			set {
				_certificate = value;
				if (_certificate == null) {
					return;
				}
				X509ExtensionEnumerator eList = Certificate.Extensions.GetEnumerator();
				while (eList.MoveNext()) {
					X509EnhancedKeyUsageExtension extension = eList.Current as X509EnhancedKeyUsageExtension;
					if (extension != null) {
						OidEnumerator enumerator = extension.EnhancedKeyUsages.GetEnumerator();
						while (enumerator.MoveNext()) {
							Oid oid = enumerator.Current;
							if (oid.Value == serverOID) {
								this.Type = X509CertificateEnum.ServerSSL;
							}
							if (oid.Value == clientOID) {
								this.Type = X509CertificateEnum.ClientSSL;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// A shared instance with no certificate, whose ToString returns the localized
		/// ID_CHOOSE_CERTIFICATE text.
		/// </summary>
		public static X509Certificate2Data ChooseCertificate { get; private set; } = new X509Certificate2Data(null,false);

		/// <summary>
		/// Tries the simple name first, then Subject, then FriendlyName, and finally the
		/// certificate's own ToString.
		/// </summary>
		public override string ToString()
		{
			if (Certificate == null)
			{
				return TzLocalization.Localize("ID_CHOOSE_CERTIFICATE");
			}

			string simpleName = Certificate.GetNameInfo(X509NameType.SimpleName, false);

			if (!TzIxtaVikHelper.IsEmpty(simpleName))
			{
				return simpleName;
			}
			else if(!string.IsNullOrEmpty(Certificate.Subject))
			{
				return Certificate.Subject;
			}
			else if (!string.IsNullOrEmpty(Certificate.FriendlyName))
			{
				return Certificate.FriendlyName;
			}
			return Certificate.ToString();
		}

		public X509Certificate2Data()
		{
			Type = X509CertificateEnum.Other;
		}
	}
}
