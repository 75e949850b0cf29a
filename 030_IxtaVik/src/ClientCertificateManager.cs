/*
 * Lists, finds, imports and accepts client certificates in the current user's personal certificate
 * store (StoreName.My, StoreLocation.CurrentUser), with no server round trip. GetCertificates
 * reads that store and, when asked for compatible ones only, keeps those carrying the
 * client-authentication usage and a private key. ImportCertificate adds a new certificate to the
 * same store through CertificateManager and hands back its thumbprint, which GetCertificate can
 * later resolve. SetCertificate(X509Certificate2) stores nothing and only vets the choice, while
 * the ref overload defers to CertificateManagerHelper, passing this manager and Owner.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace IxtaVik
{
    public class ClientCertificateManager : ICertificateManager
    {
        private IWin32Window owner;

        public IWin32Window Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// True because SetCertificate(X509Certificate2) accepts null, so choosing no certificate
        /// is allowed.
        /// </summary>
        public bool AllowEmptyCertificate { get { return true; } }  
            
        public ClientCertificateManager(IWin32Window owner)
        {
            this.owner = owner;
        }

        #region ICertificateManager Members
        X509CertificateEnum ICertificateManager.X509CertificateType
        {
            get
            {
                return X509CertificateEnum.ServerSSL;
            }
        }

        public bool CanImportCertificate
        {
            get { return true; }
        }

        public X509Certificate2 GetCertificate(string certThumbprint)
        {  
            // Returns the first certificate matching the thumbprint, or null when the lookup finds
            // none.
            X509Certificate2Collection certColl = TzTypesSettings.FindCertificate(certThumbprint, StoreName.My, StoreLocation.CurrentUser);
            return certColl.Count > 0 ? certColl[0] : null;
        }

        public List<X509Certificate2Data> GetCertificates(bool onlyCompatible)
        {
            List<X509Certificate2Data> certificates = new List<X509Certificate2Data>();

            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            // Opened read-only, so listing never alters the store.
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Data cert;
            string oid = CertificateManager.ClientAuthID;
            foreach (X509Certificate2 cer in store.Certificates)
            {
                if (onlyCompatible)
                {
                    // Set when any enhanced-key-usage extension lists the OID in
                    // CertificateManager.ClientAuthID.
                    bool isValid = false;
                    foreach (X509Extension extension in cer.Extensions)
                    {
                        X509EnhancedKeyUsageExtension eku = extension as X509EnhancedKeyUsageExtension;
                        if (eku != null)
                        {
                            foreach (Oid usage in eku.EnhancedKeyUsages)
                            {
                                if (usage.Value == oid) //clientauth
                                {
                                    isValid = true;
                                    break;
                                }
                            }
                        }
                    }
                    // Example: with onlyCompatible, a certificate with client-auth usage but no
                    // private key is skipped; with onlyCompatible false, every certificate in the
                    // store is returned, key or not.
                    if (!isValid || !cer.HasPrivateKey)
                        continue;
                }
                cert = new X509Certificate2Data(cer, cer.HasPrivateKey);
                if ((!onlyCompatible) || cert.HasPrivateKey)
                {
                    certificates.Add(cert);
                }
            }
            store.Close();
            return certificates;
        }

        public bool ImportCertificate(out string certThumbprint)
        {
            certThumbprint = null;
            string outFileName;
            string pass;
            X509Certificate2 newImportedCert = CertificateManager.ImportCertificate(Owner, true, true, out pass, out outFileName, StoreName.My, StoreLocation.CurrentUser);
            // A null result means the import produced nothing, and certThumbprint then stays null.
            if (newImportedCert == null)
                return false;
 
            certThumbprint = newImportedCert.Thumbprint;
            return true;
        }

        public bool SetCertificate(bool set, ref string certThumbprint)
        {
            return CertificateManagerHelper.SetCertificate(this, Owner, set, ref certThumbprint);
        }

        public bool SetCertificate(X509Certificate2 certificate)
        {
            // Persists nothing: a null choice passes, and a certificate passes only if it holds a
            // private key.
            return certificate == null || certificate.HasPrivateKey;
        }

        #endregion
    }
}
