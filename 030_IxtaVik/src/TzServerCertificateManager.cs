/*
 * Manages the certificate a server instance uses by sending TzQuery requests through IQueryManager
 * instead of touching a local store. GetCertificates asks the server for its certificate list (raw
 * bytes plus a private-key flag) and can filter it by enhanced key usage through IsValid.
 * GetCertificate and SetCertificate read and write the selected thumbprint for the configured
 * instance. ImportCertificate lets the user pick a certificate through CertificateManager, then
 * uploads the file and its password. The Rest subclass swaps the settings commands and sends no
 * instance on set; the client-auth subclass turns import off, accepts any selection without a
 * query and accepts only client-auth usage.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace IxtaVik
{
    public class ServerCertificateManager: ICertificateManager
    {
        protected IWin32Window owner;
        protected IQueryManager manager;
        /// <summary>
        /// Server instance whose certificate settings are read and written; it is null for the
        /// client-auth subclass.
        /// </summary>
        protected string instance;
        /// <summary>
        /// When false, ImportCertificate uploads a public-only export of a key-bearing certificate
        /// instead of the chosen file.
        /// </summary>
        protected bool withKey = true;

        public ServerCertificateManager(IWin32Window owner, IQueryManager manager, string instance)
        {
            this.owner = owner;
            this.manager = manager;
            this.instance = instance;
        }

        public bool CanImportCertificate 
        { 
            get 
            { 
                // Routed through a virtual hook so subclasses can disable import.
                return OnGetCanImportCertificate(); 
            } 
        }

        public IWin32Window Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public virtual X509CertificateEnum X509CertificateType
        {
            get { return X509CertificateEnum.ServerSSL; }
        }

        /// <summary>
        /// False: unlike the client manager, an empty selection isn't allowed here.
        /// </summary>
        public bool AllowEmptyCertificate { get { return false; } }  
          
        protected virtual bool OnGetCanImportCertificate()
        {
            return true;
        }

        public virtual X509Certificate2 GetCertificate(string certThumbprint)
        {
            // Sends a one-row Certificate table naming the instance; a non-OK result gives null,
            // otherwise the certificate is built from the rawData bytes of the reply's first row.
            using (TzQuery qRes = new TzQuery(TzCommand.GetWSCertificateSettings))
            {
                DataTable dt = qRes.DS.Tables.Add("Certificate");
                dt.Columns.Add("instance", typeof(string));
                dt.Rows.Add(new object[] { instance });

                using (TzQuery q = manager.ProcessQuery(qRes, true))
                {
                    if (q.Result != TzCommandError.OK) return null;
                    return new X509Certificate2((byte[])q.DS.Tables["Certificate"].Rows[0]["rawData"]);
                }
            }
        }

        public List<X509Certificate2Data> GetCertificates(bool onlyCompatible)
        {
            List<X509Certificate2Data> certificates = new List<X509Certificate2Data>();

            // If the list query fails, the method returns an empty list, not null; each reply row
            // supplies rawData and hasPrivateKey.
            using (TzQuery qRes = new TzQuery(TzCommand.GetWSCertificates))
            {
                using (TzQuery q = manager.ProcessQuery(qRes, true))
                {
                    if (q.Result != TzCommandError.OK) return certificates;
                    foreach (DataRow dr in q.DS.Tables["Certificate"].Rows)
                    {
                        X509Certificate2Data cert = new X509Certificate2Data(new X509Certificate2((byte[])dr["rawData"]), (bool)dr["hasPrivateKey"]);
                        // With onlyCompatible, a certificate reported to hold a private key is
                        // kept only if one of its EKU usages passes IsValid.
                        if (onlyCompatible && cert.HasPrivateKey)
                        {
                            bool isValid = false;
                            foreach (X509Extension extension in cert.Certificate.Extensions)
                            {
                                X509EnhancedKeyUsageExtension eku = extension as X509EnhancedKeyUsageExtension;
                                if ( eku != null )
                                {
                                    foreach (Oid usage in eku.EnhancedKeyUsages)
                                    {
                                        isValid = IsValid(usage.Value);
                                        if (isValid) break;
                                    }
                                }
                            }
                            if (!isValid)
                                continue;
						}
                        certificates.Add(cert);
                    }
                    return certificates;
                }
            }
        }

        public bool ImportCertificate(out string certThumbprint)
        {
            certThumbprint = null;
            string outFileName;
            string pass;
            // The user's password and the picked file name come back through pass and outFileName
            // and are reused for the upload below.
            X509Certificate2 newImportedCert = CertificateManager.ImportCertificate(Owner, true, false, out pass, out outFileName, StoreName.My, StoreLocation.CurrentUser);
            if (newImportedCert == null)
                return false;
 
            // Assigned before the upload, so certThumbprint is set even when the method later
            // returns false.
            certThumbprint = newImportedCert.Thumbprint;

            using (TzQuery qSet = new TzQuery(TzCommand.SetWSCertificate))
            {
                if (newImportedCert.HasPrivateKey && !withKey)
                {
                    // Example: a PFX with a private key becomes a Cert-only export in a temp file,
                    // so only the public part is uploaded.
                    outFileName = TzTypesSettings.GetTempFileName(false);
                    File.WriteAllBytes(outFileName, newImportedCert.Export(X509ContentType.Cert, pass));
                }
                TzQueryAttachment att = new TzQueryAttachment("certificate", outFileName);
                att.removable = false;
                qSet.Attachments.Add(att);
                // The password travels in its own Certificate table beside the attached file.
                DataTable dt = new DataTable("Certificate");
                dt.Columns.Add("password", typeof(string));
                dt.Rows.Add(new object[] { pass });
                qSet.DS.Tables.Add(dt);

                return manager.Query(qSet) == TzCommandError.OK;
            }
        }

        public bool SetCertificate(bool set, ref string certThumbprint)
        {
            return CertificateManagerHelper.SetCertificate(this, Owner, set, ref certThumbprint);
        }

        public virtual bool SetCertificate(X509Certificate2 certificate)
        {
            using (TzQuery qSet = new TzQuery(TzCommand.SetWSCertificateSettings))
            {
                DataTable dt = qSet.DS.Tables.Add("Certificate");
                dt.Columns.Add("thumbPrint", typeof(string));
                dt.Columns.Add("instance", typeof(string));
                // Null clears the setting by sending an empty thumbprint together with the
                // instance.
                dt.Rows.Add(new object[] { certificate == null ? string.Empty : certificate.Thumbprint, instance });
                return manager.Query(qSet) == TzCommandError.OK;
            }
        }

        /// <summary>
        /// Matches a usage OID to X509CertificateType: server-auth passes only for ServerSSL and
        /// client-auth only for ClientSSL. Since the base type is ServerSSL, the base manager keeps
        /// server-auth certificates.
        /// </summary>
        protected virtual bool IsValid(string oid)
        {
            if ( oid == CertificateManager.ServerAuthID && X509CertificateType == X509CertificateEnum.ServerSSL)
                return true;
            if ( oid == CertificateManager.ClientAuthID && X509CertificateType == X509CertificateEnum.ClientSSL)
                return true;
            return false;
        }
    }

    /// <summary>
    /// Reads and writes the selection with the Rest settings commands; listing and import still use
    /// the inherited WS commands.
    /// </summary>
    public class RestServerSertificateManager: ServerCertificateManager
    {
        public RestServerSertificateManager(IWin32Window owner, IQueryManager manager, string instance) : base (owner, manager, instance){}

        public override X509Certificate2 GetCertificate(string certThumbprint)
        {
            using (TzQuery qRes = new TzQuery(TzCommand.GetRestCertificateSettings))
            {
                DataTable dt = qRes.DS.Tables.Add("Certificate");
                dt.Columns.Add("instance", typeof(string));
                dt.Rows.Add(new object[] { instance });

                using (TzQuery q = manager.ProcessQuery(qRes, true))
                {
                    if (q.Result != TzCommandError.OK) return null;
                    return new X509Certificate2((byte[])q.DS.Tables["Certificate"].Rows[0]["rawData"]);
                }
            }
        }

        public override bool SetCertificate(X509Certificate2 certificate)
        {
            using (TzQuery qSet = new TzQuery(TzCommand.SetRestCertificateSettings))
            {
                DataTable dt = qSet.DS.Tables.Add("Certificate");
                dt.Columns.Add("thumbPrint", typeof(string));
                // Only the thumbprint is sent; no instance column is added for this command.
                dt.Rows.Add(new object[] { certificate == null ? string.Empty : certificate.Thumbprint });
                return manager.Query(qSet) == TzCommandError.OK;
            }
        }
    }

    /// <summary>
    /// Has no instance, offers no import and keeps any certificate whose usages include client
    /// authentication.
    /// </summary>
    public class ServerClientAuthCertificateManager : ServerCertificateManager
    {
        protected override bool OnGetCanImportCertificate()
        {
            return false;
        }

        public ServerClientAuthCertificateManager(IWin32Window owner, IQueryManager manager) : base(owner, manager, null) { }

        public override bool SetCertificate(X509Certificate2 certificate)
        {
            // Returns success without a query, so nothing is persisted for the selection.
            return true;
        }

		protected override bool IsValid(string oid)
		{
			// Ignores X509CertificateType; only the OID in CertificateManager.ClientAuthID counts.
			return oid == CertificateManager.ClientAuthID;
		}
    }
}
