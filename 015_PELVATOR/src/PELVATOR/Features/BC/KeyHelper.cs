/*
 * Creates, loads and saves the authentication, encryption and signature keys used for EBICS, and
 * the key format depends on the protocol version. Versions before H005 use bare RSA keys, which
 * are written as ASCII text through KeyWriter. H005 and later use self-signed X.509 certificates,
 * which are exported as password-protected bytes. GenerateKeys picks the generators per version,
 * and every certificate generator funnels into GenerateCertificate. SaveKeysToFile writes a
 * settings object's three keys through SaveKeyToFile, and CreateKeyFromBytes loads a key along the
 * same version split.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Obbenix.Core.Bcl.EBICS.Keys;
using LanviRa.EBICS;
using LanviRa.EBICS.Keys;
using SelviRel;

namespace PelvaTor.Features.BC
{
    public static class KeyHelper
    {
        /// <summary>
        /// Provider type handed to CspParameters together with the named enhanced RSA/AES provider
        /// in GenerateCertificate.
        /// </summary>
        private const int ProvRsaAes = 24;

        /// <summary>
        /// Returns the earliest NotAfter among the certificate keys and ignores bare RSA keys. With
        /// no certificates, or no keys at all, it returns DateTime.MaxValue, so pre-H005 key sets
        /// never appear to expire. For example, certificates valid for 30 and 90 more days give the
        /// 30-day date.
        /// </summary>
        public static DateTime GetExpirationDate(params IKey[] keys)
        {
            var dates = keys
                .Where(k => k is CertificateKey)
                .Select(c => (c as CertificateKey).NotAfter);

            if (dates.Any())
            {
                return dates.Min();
            }

            return DateTime.MaxValue;
        }

        public static IKey GenerateKey(int keySize)
        {
            // PersistKeyInCsp false keeps the generated key from being stored in a CSP key
            // container.
            return new RsaKey(new RSACryptoServiceProvider(keySize)
                                  {
                                      PersistKeyInCsp = false
                                  });
        }

        public static (IKey AuthenticationKey, IKey EncryptionKey, IKey SignKey) GenerateKeys(
            EbicsVersion version,
            bool UseAuthenticationSerfForEncryption,
            int certExpirationDays,
            int keySize)
        {
            IKey authKey, encKey, signKey;

            // Below H005 all keys are bare RSA keys. With the flag set, the encryption and sign
            // slots share one key instance, so two keys are generated instead of three.
            if (version < EbicsVersion.H005)
            {
                authKey = GenerateKey(keySize);

                if (UseAuthenticationSerfForEncryption)
                {
                    encKey = signKey = GenerateKey(keySize);
                }
                else
                {
                    encKey = GenerateKey(keySize);
                    signKey = GenerateKey(keySize);
                }
            }
            else
            {
                // From H005 on, every slot holds a self-signed certificate, and encryption and
                // sign again share one instance when the flag is set.
                if (UseAuthenticationSerfForEncryption)
                {
                    encKey = signKey = GenerateAuthenticationEncryptionCertificate(certExpirationDays, keySize);
                }
                else
                {
                    encKey = GenerateAuthenticationCertificate(certExpirationDays, keySize);
                    signKey = GenerateEncryptionCertificate(certExpirationDays, keySize);
                }

                authKey = GenerateSignCertificate(certExpirationDays, keySize);
            }

            return (authKey, encKey, signKey);
        }


        public static IKey CreateKeyFromBytes(EbicsVersion version, byte[] bytes, string password)
        {
            if (version < EbicsVersion.H005)
            {
                return KeyProvider.GetKeyFromBytes(bytes, password);
            }
            else
            {
                var certs = new X509Certificate2Collection();
                // Exportable lets the key be written back out later via CertificateKey.Export.
                // Only the first certificate of the imported bundle is used, and an empty bundle
                // makes the index throw.
                certs.Import(bytes, password, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
                return new CertificateKey(certs[0]);
            }
        }

        public static IKey GenerateEncryptionCertificate(int certExpirationDays, int keySize)
        {
            var usageFlags = X509KeyUsageFlags.KeyEncipherment;
            return GenerateCertificate("EncryptionKey", usageFlags, certExpirationDays, keySize);
        }

        public static IKey GenerateAuthenticationCertificate(int certExpirationDays, int keySize)
        {
            var usageFlags = X509KeyUsageFlags.NonRepudiation
                             | X509KeyUsageFlags.DigitalSignature;
            return GenerateCertificate("AuthenticationKey", usageFlags, certExpirationDays, keySize);
        }

        public static IKey GenerateAuthenticationEncryptionCertificate(int certExpirationDays, int keySize)
        {
            var usageFlags = X509KeyUsageFlags.KeyEncipherment
                             | X509KeyUsageFlags.NonRepudiation
                             | X509KeyUsageFlags.DigitalSignature;
            return GenerateCertificate("AuthEncryptionKey", usageFlags, certExpirationDays, keySize);
        }

        public static IKey GenerateSignCertificate(int certExpirationDays, int keySize)
        {
            var usageFlags = X509KeyUsageFlags.KeyEncipherment
                             | X509KeyUsageFlags.NonRepudiation
                             | X509KeyUsageFlags.DigitalSignature;

            return GenerateCertificate("SignKey", usageFlags, certExpirationDays, keySize);
        }

        public static IKey GenerateCertificate(string certSuffix, X509KeyUsageFlags usageFlags, int certExpirationDays, int keySize)
        {
            // A fresh GUID as container name gives each generated key its own CSP key container,
            // so repeated calls never reuse a key.
            using (var rsa = new RSACryptoServiceProvider(keySize,
                                                          new CspParameters(ProvRsaAes, "Microsoft Enhanced RSA and AES Cryptographic Provider",
                                                                            Guid.NewGuid().ToString())))
            {
                // Self-signed with SHA-256 and PKCS#1 padding, valid from now (UTC) for
                // certExpirationDays days, carrying the given key usage as a non-critical
                // extension.
                var certificate = new CertificateRequest("CN=Example Vendor", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                                  {
                                      CertificateExtensions = { new X509KeyUsageExtension(usageFlags, false) }
                                  }
                                  .CreateSelfSigned(DateTimeOffset.UtcNow, DateTimeOffset.UtcNow.AddDays(certExpirationDays));

                certificate.FriendlyName = "Obbenix Cert " + certSuffix;

                return new CertificateKey(certificate);
            }
        }

        public static void SaveKeysToFile(EBICSServerSettings ebicsSettings, string keyPath, string password)
        {
            // Each key goes to its own file name taken from the settings, under the same folder
            // and with the same password.
            SaveKeyToFile(ebicsSettings.Version, Path.Combine(keyPath, ebicsSettings.AuthorizationFileName), password, ebicsSettings.AuthenticationKey);

            SaveKeyToFile(ebicsSettings.Version, Path.Combine(keyPath, ebicsSettings.EncryptionFileName), password, ebicsSettings.EncryptionKey);

            SaveKeyToFile(ebicsSettings.Version, Path.Combine(keyPath, ebicsSettings.SignatureFileName), password, ebicsSettings.SignKey);
        }

        public static void SaveKeyToFile(EbicsVersion ebicsVersion, string keyFilePath, string password, IKey key)
        {
            // The version must match how the key was created. The text branch goes through
            // KeyWriter, and the byte branch needs a CertificateKey; any other key makes certKey
            // null and Export throws.
            if (ebicsVersion < EbicsVersion.H005)
            {
                File.WriteAllText(keyFilePath, GetStringFromPrivateKey(key, password), System.Text.Encoding.ASCII);
            }
            else
            {
                File.WriteAllBytes(keyFilePath, GetBytesFromPrivateKey(key, password));
            }
        }

        private static byte[] GetBytesFromPrivateKey(IKey key, string password)
        {
            var certKey = key as CertificateKey;
            return certKey.Export(password);
        }

        private static string GetStringFromPrivateKey(IKey key, string password)
        {
            return new KeyWriter().ExportPrivateKey(key, password, null);
        }
    }
}
