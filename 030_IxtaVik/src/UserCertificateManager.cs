using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace IxtaVik
{
    /// <summary>
    /// Zertifikat eines Benutzers (oder des Systembenutzers der Instanz, Spalte sysCert) auf dem Server:
    /// lesen (CMD_USER_GET_CERTIFICATE), setzen oder entfernen (CMD_USER_SET_CERTIFICATE). Zur Auswahl stehen die
    /// Client-Zertifikate des lokalen Speichers wie beim ClientCertificateManager.
    /// </summary>
    public class UserCertificateManager : ICertificateManager
    {
        #region Fields

        private IWin32Window owner;
        private readonly IQueryManager manager;
        private readonly TzDataRow user;

        #endregion
        #region C'tors

        public UserCertificateManager(IWin32Window owner, IQueryManager manager, TzDataRow user)
        {
            this.owner = owner;
            this.manager = manager;
            this.user = user;
        }

        #endregion
        #region ICertificateManager

        public bool CanImportCertificate { get { return true; } }

        public bool AllowEmptyCertificate { get { return true; } }

        public IWin32Window Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public X509CertificateEnum X509CertificateType { get { return X509CertificateEnum.ClientSSL; } }

        public X509Certificate2 GetCertificate(string certThumbprint)
        {
            using (TzQuery query = CreateQuery(TzCommand.CMD_USER_GET_CERTIFICATE, null))
            using (TzQuery result = manager.ProcessQuery(query, true))
            {
                if (result.Result != TzCommandError.OK || result.DS == null) return null;
                DataTable table = result.DS.Tables[TableName];
                if (table == null || table.Rows.Count == 0 || !table.Columns.Contains(CertColumn) || table.Rows[0].IsNull(CertColumn)) return null;
                byte[] data = (byte[])table.Rows[0][CertColumn];
                return data.Length == 0 ? null : new X509Certificate2(data);
            }
        }

        public List<X509Certificate2Data> GetCertificates(bool onlyCompatible)
        {
            return new ClientCertificateManager(owner).GetCertificates(onlyCompatible);
        }

        public bool ImportCertificate(out string certThumbprint)
        {
            certThumbprint = null;
            string pass, path;
            X509Certificate2 cert = CertificateManager.ImportCertificate(owner, false, true, out pass, out path);
            if (cert == null || !SetCertificate(cert)) return false;
            certThumbprint = cert.Thumbprint;
            return true;
        }

        /// <summary>
        /// set: das Zertifikat mit dem Fingerabdruck (oder ein neu eingelesenes, wenn keiner angegeben ist) dem
        /// Benutzer zuweisen; sonst das Zertifikat des Benutzers entfernen.
        /// </summary>
        public bool SetCertificate(bool set, ref string certThumbprint)
        {
            if (!set)
            {
                if (!Send(null)) return false;
                certThumbprint = string.Empty;
                return true;
            }
            if (string.IsNullOrEmpty(certThumbprint))
                return ImportCertificate(out certThumbprint);
            X509Certificate2 cert = new ClientCertificateManager(owner).GetCertificate(certThumbprint);
            return cert != null && SetCertificate(cert);
        }

        public bool SetCertificate(X509Certificate2 certificate)
        {
            return Send(certificate == null ? null : certificate.RawData);
        }

        #endregion
        #region Helpers

        private const string CertColumn = "cert";

        private static string TableName { get { return TzTableProvider.Instance[TzTable.UserAccount].TableName; } }

        private bool Send(byte[] certData)
        {
            using (TzQuery query = CreateQuery(TzCommand.CMD_USER_SET_CERTIFICATE, certData))
            using (TzQuery result = manager.ProcessQuery(query, true))
            {
                if (result.Result == TzCommandError.OK) return true;
                result.ShowMessage(owner);
                return false;
            }
        }

        /// <summary>Anfrage mit der Benutzerzeile: Login, Systembenutzer-Kennzeichen und Zertifikatsdaten.</summary>
        private TzQuery CreateQuery(TzCommand cmd, byte[] certData)
        {
            TzQuery query = new TzQuery(cmd);
            DataTable table = query.DS.Tables.Add(TableName);
            table.Columns.Add("login", typeof(string));
            table.Columns.Add("sysCert", typeof(bool));
            table.Columns.Add(CertColumn, typeof(byte[]));
            table.Rows.Add(user[TzUserAccountFilter.login].StringTrimValue, user[TzUserAccountFrnFilter.sysCert].BooleanValue,
                (object)certData ?? System.DBNull.Value);
            return query;
        }

        #endregion
    }
}
