/*
 * Lays the control out as a printable letter: a header of labelled values, a middle panel of key
 * blocks and a footer with signature lines. Callers set the value properties and then call
 * AddPublicKey once per key. Each call adds a caption and version row to the header and stacks a
 * key block below the earlier ones, growing the control's height to fit. The PublicKeys count
 * fixes where the next header row goes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LanviRa.EBICS;
using PelriDor;

namespace PelvaTor
{
    public partial class PrintLetterControl : UserControl
    {
        #region private

        /// <summary>
        /// The date and time labels keep their designer text until Date is set, even though this
        /// field already holds the creation time.
        /// </summary>
        private DateTime _date = DateTime.Now;

        #endregion

        #region construction

        public PrintLetterControl()
        {
            InitializeComponent();
            // Must exist before AddPublicKey runs, because its Count positions each new header
            // row.
            PublicKeys = new List<LanviRa.EBICS.EbicsPubKey>();
            lbl_UserName.TextID = 316382;
            lbl_Date.TextID = 316383;
            lbl_Time.TextID = 316384;
            lbl_Recipient.TextID = 316385;
            lbl_UserID.TextID = 316386;
            lbl_CustomerID.TextID = 316387;
            lbl_SignatureCaption.TextID = 316388;
            lbl_Placedate.TextID = 316389;
            lbl_Signature.TextID = 316390;
        }

        #endregion

        #region UI-Properties

        public string UserName
        {
            get { return lbl_UserNameValue.Text; }
            set { lbl_UserNameValue.Text = value; }
        }
        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                // Both values use dots as separators, and the time uses a 24-hour clock.
                lbl_DateValue.Text = _date.ToString("dd.MM.yyyy");
                lbl_TimeValue.Text = _date.ToString("HH.mm.ss");
            }
        }
        public string Recipient
        {
            get { return lbl_RecipientValue.Text; }
            set { lbl_RecipientValue.Text = value; }
        }
        public string UserID
        {
            get { return lbl_UserIDValue.Text; }
            set { lbl_UserIDValue.Text = value; }
        }
        public string CustomerID
        {
            get { return lbl_CustomerIDValue.Text; }
            set { lbl_CustomerIDValue.Text = value; }
        }
        private List<EbicsPubKey> PublicKeys { get; set; }

        #endregion 


        #region public methods

        public void AddPublicKey(EbicsPubKey key, string caption, string smallСaption)
        {
            // The row pitch is the gap between the UserID and CustomerID rows (144 - 124 = 20 with
            // designer sizes). The column offset is the distance from label to value (410 - 4 =
            // 406).
            var dlt = lbl_CustomerID.Top - lbl_UserID.Top;
            var hd = lbl_UserIDValue.Left - lbl_UserID.Left;
            var x = lbl_UserID.Left;


            var lbl_smallСaption = new TzLabel();
            lbl_smallСaption.Font = lbl_UserID.Font;
            lbl_smallСaption.Text = smallСaption;
            lbl_smallСaption.AutoSize = true;
            
            var lbl_version = new TzLabel();
            lbl_version.Font = lbl_UserID.Font;
            lbl_version.Text = key.Version.ToString();

            this.panelHeader.Size = new Size(this.panelHeader.Size.Width, this.panelHeader.Size.Height + dlt + lbl_smallСaption.Height);

            // With designer sizes, the first key (Count 0) lands at 160 + 20 = 180 and the second
            // at 200.
            var y = this.lbl_CustomerID.Bottom + (dlt * (PublicKeys.Count + 1));
            panelHeader.Controls.Add(lbl_smallСaption);
            panelHeader.Controls.Add(lbl_version);
            lbl_smallСaption.Location = new Point(x, y);
            lbl_version.Location = new Point(x + hd, y);
            this.Height = this.Size.Height + dlt + lbl_smallСaption.Height;


            Control c;
            // Certificates and plain public keys are drawn by different controls.
            if (key.IsCertificate)
            {
                c = new PelvaTor.Features.BC.EBICS.PrintLetter.PrintCertificateControl(key, caption);
            }
            else
            {
                c = new PelvaTor.Classes.BC.EBICS.PrintLetter.PrintPublicKeyControl(key, caption);
            }

            var top = 0;
            // Finds the lowest bottom edge among existing blocks, or 0 if there are none, so the
            // new block goes beneath them.
            foreach (Control k in panelPubKeys.Controls) top = Math.Max(top, k.Bottom);
            this.Height = this.panelHeader.Height + top + c.Height + this.panelFooter.Height;
            panelPubKeys.Controls.Add(c);
            // Docking is cleared so the manual Top and Width take effect.
            c.Dock = DockStyle.None;
            c.Top = top;
            c.Width = panelPubKeys.Width - 4;
            // Added last, so the next call's Count includes this key.
            PublicKeys.Add(key);
        }

        #endregion

    }
}
