using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TelbeNix
{
    /// <summary>
    /// RichTextBox, die meldet, wenn der Benutzer an den Anfang blättert (der Protokollbetrachter lädt dann
    /// den nächsten archivierten Teil), und deren senkrechte Bildlaufposition gesetzt und gelesen werden kann.
    /// </summary>
    public class TzRichTextBoxScrolled : RichTextBox
    {
        #region Events

        /// <summary>Der Inhalt wurde bis an den Anfang geblättert.</summary>
        public event EventHandler ScrolledToTop;

        #endregion
        #region Properties

        /// <summary>
        /// Senkrechte Position: Index des ersten sichtbaren Zeichens.
        /// </summary>
        [DefaultValue(0)]
        public int ScrollPosition
        {
            get
            {
                if (!IsHandleCreated || TextLength == 0) return 0;
                return GetCharIndexFromPosition(new System.Drawing.Point(1, 1));
            }
            set
            {
                if (!IsHandleCreated || TextLength == 0) return;
                int pos = Math.Max(0, Math.Min(value, TextLength));
                int start = SelectionStart, length = SelectionLength;
                Select(pos, 0);
                ScrollToCaret();
                var scroll = new System.Drawing.Point();
                SendMessage(Handle, 0x4DD, IntPtr.Zero, ref scroll);
                Select(start, length);
                SendMessage(Handle, 0x4DE, IntPtr.Zero, ref scroll);
            }
        }

        #endregion
        #region Overrides

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref System.Drawing.Point lParam);

        protected override void OnVScroll(EventArgs e)
        {
            base.OnVScroll(e);
            if (ScrollPosition == 0)
                ScrolledToTop?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
