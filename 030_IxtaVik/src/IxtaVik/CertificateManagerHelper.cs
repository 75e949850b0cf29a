/*
 * Wraps TzFormCertificate so callers can choose or clear a certificate through an
 * ICertificateManager and get back a thumbprint or a certificate object. Each method returns
 * whether the dialog was confirmed, or whether the manager accepted the change. It writes to its
 * ref argument only in that case, so a cancel leaves the caller's value untouched.
 */
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace IxtaVik
{
    public static class CertificateManagerHelper
    {

        /// <summary>
        /// Запрос сертификата
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="set">Если Trrue - выбор сертификата, если false - очистка ссылки</param>
        /// <returns></returns>
        public static bool SetCertificate(ICertificateManager manager, IWin32Window owner,
            bool set, ref string certThumbprint)
        {
            // Clearing also goes through the manager: the thumbprint is emptied only when
            // manager.SetCertificate(null) reports success.
            bool res = false;
            if (set)
            {
                using (TzFormCertificate frm = new TzFormCertificate(manager))
                {
                    // Preloading the current thumbprint lets the form start with the existing
                    // choice selected.
                    frm.CertThumbprint = certThumbprint;
                    res = frm.ShowDialog(owner) == DialogResult.OK;
                    if (res)
                        certThumbprint = frm.CertThumbprint;
                }
            }
            else
            {
                res = manager.SetCertificate(null);
                if (res)
                    certThumbprint = string.Empty;
            }

            return res;
        }

        public static bool ChooseCertificate(this ICertificateManager manager, IWin32Window owner,
            ref X509Certificate2 certificate)
        {
            using (TzFormCertificate frm = new TzFormCertificate(manager))
            {
                // A null certificate gives the form a null thumbprint, so it opens with nothing
                // preselected.
                frm.CertThumbprint = certificate?.Thumbprint;
                frm.UseClientCertificate = true;   //без этого работать не будет
                // The client-certificate option is forced on and then locked, so the user cannot
                // switch it off in this dialog.
                frm.UseClientCertificateEnabled = false;
                bool res = frm.ShowDialog(owner) == DialogResult.OK;
                if (res)
                    certificate = frm.SelectedCertificate;
                return res;
            }
        }

        public static bool ChooseCertificate(this ICertificateManager manager, IWin32Window owner,
            ref string certificateThumbprint)
        {
            using (TzFormCertificate frm = new TzFormCertificate(manager))
            {
                frm.CertThumbprint = certificateThumbprint;
                frm.UseClientCertificate = true;   //без этого работать не будет
                frm.UseClientCertificateEnabled = false;
                bool res = frm.ShowDialog(owner) == DialogResult.OK;
                if (res)
                    certificateThumbprint = frm.SelectedCertificate.Thumbprint;
                return res;
            }
        }

    }
}
