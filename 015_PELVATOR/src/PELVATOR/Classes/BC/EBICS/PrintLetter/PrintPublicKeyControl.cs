using System;
using System.Drawing;
using System.Windows.Forms;
using LanviRa.EBICS;
using PelriDor;
using IxtaVik;

namespace PelvaTor.Classes.BC.EBICS.PrintLetter
{
    /// <summary>
    /// Ein öffentlicher Schlüssel ohne Zertifikat im Initialisierungsbrief (PrintLetterControl): Exponent, Modulus
    /// und Hashwert (SHA-256), hexadezimal.
    /// </summary>
    public class PrintPublicKeyControl : UserControl
    {
        private TzLabel lbl_Caption;
        private TzLabel lbl_Exponent;
        private TzTextBox tb_Exponent;
        private TzLabel lbl_Modulus;
        private TzTextBox tb_Modulus;
        private TzLabel lbl_Hash;
        private TzTextBox tb_Hash;

        public PrintPublicKeyControl(EbicsPubKey key, string caption)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));

            InitializeComponent();

            lbl_Caption.Text = caption;
            lbl_Exponent.TextID = 316391;
            lbl_Modulus.TextID = 316393;
            lbl_Hash.TextID = 316392;

            tb_Exponent.Text = PublicKeyHelper.FormatHEX(key.Exponent, 16);
            tb_Modulus.Text = PublicKeyHelper.FormatHEX(key.Modulus, 16);
            var hash = key.GetDigest();
            tb_Hash.Text = PublicKeyHelper.FormatHEX(hash, hash.Length / 2);
        }

        private void InitializeComponent()
        {
            lbl_Caption = new TzLabel { AutoSize = true, Location = new Point(3, 3), Font = new Font(Font, FontStyle.Bold) };
            lbl_Exponent = new TzLabel { AutoSize = true, Location = new Point(3, 26), Text = "Exponent" };
            tb_Exponent = NewBox(new Point(3, 42), 20);
            lbl_Modulus = new TzLabel { AutoSize = true, Location = new Point(3, 68), Text = "Modulus" };
            tb_Modulus = NewBox(new Point(3, 84), 240);
            lbl_Hash = new TzLabel { AutoSize = true, Location = new Point(3, 330), Text = "Hash" };
            tb_Hash = NewBox(new Point(3, 346), 36);

            Controls.AddRange(new Control[] { lbl_Caption, lbl_Exponent, tb_Exponent, lbl_Modulus, tb_Modulus, lbl_Hash, tb_Hash });
            Name = "PrintPublicKeyControl";
            Size = new Size(560, 390);
        }

        private static TzTextBox NewBox(Point location, int height)
        {
            return new TzTextBox
            {
                Location = location,
                Size = new Size(550, height),
                Multiline = true,
                ReadOnly = true,
                BorderStyle = BorderStyle.None,
                Font = new Font(FontFamily.GenericMonospace, 8.25f)
            };
        }
    }
}
