using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

namespace IxtaVik
{
    /// <summary>
    /// Prüfung eines Zertifikats, dessen Kette Fehler hat: mit Oberfläche entscheidet der Benutzer, ob er ihm trotzdem
    /// vertraut (Aussteller, Gültigkeit und Fehler der Kette werden gezeigt); ohne Oberfläche wird es abgelehnt.
    /// </summary>
    public class TzFormCertificateManagement : Form
    {
        /// <summary>Mit Rückfrage an den Benutzer</summary>
        public bool WithGUI { get; set; }

        /// <summary>
        /// true, wenn der Benutzer dem Zertifikat (Herausgeber expectedName) trotz der Fehler der Kette vertraut
        /// </summary>
        public bool ValidateCertificate(IWin32Window owner, string expectedName, X509Certificate2 cert, X509Chain chain)
        {
            if (cert == null)
                return false;

            if (!WithGUI)
                return false;

            StringBuilder text = new StringBuilder();
            text.AppendLine(expectedName);
            text.AppendLine(cert.SubjectName.Name);
            text.AppendLine(TzLocalization.CreateText(275910, "Issued By: {0}", cert.Issuer));
            text.AppendLine(TzLocalization.CreateText(275911, "Valid: {0} - {1}", cert.GetEffectiveDateString(), cert.GetExpirationDateString()));
            if (chain != null)
                foreach (X509ChainStatus status in chain.ChainStatus)
                    text.AppendLine(status.StatusInformation);
            text.AppendLine();
            text.Append(TzLocalization.CreateText(275912, "Do you trust this certificate?"));

            return MessageBox.Show(owner, text.ToString(), TzLocalization.CreateText(275913, "Certificate"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }
    }
}
