/*
 * Shows a certificate-backed EBICS public key for printing: the constructor rejects keys without
 * certificate data, then fills the designer's text boxes with the certificate as Base64 between
 * BEGIN and END lines, its digest as hex, and the caller's caption.
 */
using System;
using System.Windows.Forms;
using LanviRa.EBICS;
using PelvaTor.Classes.BC.EBICS.PrintLetter;
using PelriDor;

namespace PelvaTor.Features.BC.EBICS.PrintLetter
{
    public partial class PrintCertificateControl : UserControl
    {
        /// <summary>
        /// For designer.
        /// </summary>
        public PrintCertificateControl()
        {
            InitializeComponent();
        }

        public PrintCertificateControl(EbicsPubKey key, string caption)
        {
            var certificateData = key.GetCertificateData();
            if (certificateData == null)
            {
                throw new Exception("Key must be certificate!");
            }

            // Runs only after the certificate check, so no controls are built for a key that is
            // refused.
            InitializeComponent();

            // Certificate text.
            var base64CertificateContent = Convert.ToBase64String(certificateData.RawData);
            // ToBase64String without options emits one unbroken line, so the body is not wrapped
            // into fixed-width rows.
            tb_Certificate.Text = $"-----BEGIN CERTIFICATE-----\r\n{base64CertificateContent}\r\n-----END CERTIFICATE-----";

            // Hash.
            var hash = key.GetCertificateDigest();
            // For a 32-byte digest the second argument is 8.
            tb_Hash.Text = PublicKeyHelper.FormatHEX(hash, hash.Length / 4);
            lbl_Hash.TextID = 316392;
            lbl_CertCaption.Text = caption;
        }
    }
}
