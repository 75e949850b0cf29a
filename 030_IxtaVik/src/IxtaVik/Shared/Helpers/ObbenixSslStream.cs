using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace IxtaVik.Shared.Helpers
{
    /// <summary>
    /// Prüfung des Gegenzertifikats (Zertifikat, Kette, Fehler der Richtlinie)
    /// </summary>
    public delegate bool ObbenixCertificateValidation(X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors);

    /// <summary>
    /// TLS-Kanal zwischen Client und Server; merkt sich den Fingerabdruck des Gegenzertifikats
    /// </summary>
    public class ObbenixSslStream : SslStream
    {
        public ObbenixSslStream(Stream innerStream, bool leaveInnerStreamOpen, ObbenixCertificateValidation validation)
            : base(innerStream, leaveInnerStreamOpen, (sender, certificate, chain, errors) => validation(certificate, chain, errors))
        {
        }

        /// <summary>
        /// Fingerabdruck des Zertifikats der Gegenseite (leer ohne Zertifikat)
        /// </summary>
        public string CertThumbprint
        {
            get
            {
                var cert = RemoteCertificate;
                return cert == null ? null : new X509Certificate2(cert).Thumbprint;
            }
        }

        /// <summary>
        /// Sucht das Serverzertifikat (Speicher "My" des Computers, dann des Benutzers); es braucht den privaten Schlüssel
        /// </summary>
        public static TzCommandError CheckCertificate(string thumbprint, out X509Certificate2 certificate)
        {
            certificate = null;
            if (string.IsNullOrEmpty(thumbprint))
                return TzCommandError.SSL_SERVER_CERT_NOT_FOUND;
            foreach (StoreLocation location in new[] { StoreLocation.LocalMachine, StoreLocation.CurrentUser })
            {
                var found = TzTypesSettings.FindCertificate(thumbprint, StoreName.My, location);
                if (found.Count > 0)
                {
                    certificate = found[0];
                    return certificate.HasPrivateKey ? TzCommandError.OK : TzCommandError.SSL_SERVER_CERT_NO_PRIVATE_KEY;
                }
            }
            return TzCommandError.SSL_SERVER_CERT_NOT_FOUND;
        }
    }
}
