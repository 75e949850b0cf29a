/*
 * Wraps a certificate for display and classifies it by enhanced key usage. Assigning Certificate
 * scans every key-usage extension and sets Type to ServerSSL or ClientSSL when it finds the TLS
 * server- or client-authentication identifier; otherwise Type keeps its previous value, which is
 * Other for a new object.
 */
using System.Security.Cryptography.X509Certificates;

namespace IxtaVik
{
    public class X509Certificate2Data
    {
        public const string serverOID = "1.3.6.1.5.5.7.3.1";
        public const string clientOID = "1.3.6.1.5.5.7.3.2";

        private X509Certificate2 _certificate;
        public bool HasPrivateKey;

        public X509Certificate2Data()
        {
            Type = X509CertificateEnum.Other;
        }

        public X509Certificate2 Certificate
        {
            get
            { return _certificate; }
            set
            {
                _certificate = value;
                // Setting null leaves Type unchanged, as does a certificate without either usage.
                if (_certificate == null) return;

                X509ExtensionEnumerator ee = Certificate.Extensions.GetEnumerator();
                while (ee.MoveNext())
                {
                    X509EnhancedKeyUsageExtension ku = ee.Current as X509EnhancedKeyUsageExtension;
                    if (ku != null)
                    {
                        var kukey = ku.EnhancedKeyUsages.GetEnumerator();
                        while (kukey.MoveNext())
                        {
                            // When a certificate lists both usages, the one enumerated last
                            // decides Type.
                            if (kukey.Current.Value == serverOID)
                                Type = X509CertificateEnum.ServerSSL;
                            if (kukey.Current.Value == clientOID)
                                Type = X509CertificateEnum.ClientSSL;
                        }
                    }
                }
            }
        }

        public override string ToString()
        {
            // Fallback order: placeholder text when no certificate is set, then friendly name,
            // then subject, then the certificate's own ToString.
            if (Certificate == null) return "<Server certificate>";
            if (!string.IsNullOrEmpty(Certificate.FriendlyName))
                return Certificate.FriendlyName;
            if (!string.IsNullOrEmpty(Certificate.Subject))
                return Certificate.Subject;
            return Certificate.ToString();
        }

        public string Thumbprint
        {
            get
            {
                if (Certificate == null) return null;
                return Certificate.Thumbprint;
            }
        }

        public X509CertificateEnum Type { get; private set; }
    }
}
