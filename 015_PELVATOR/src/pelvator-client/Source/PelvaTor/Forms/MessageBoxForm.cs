/*
 * A modal dialog that works like the standard message box but adds a "don't show again" checkbox,
 * whose state the caller gets back through an out parameter. The static Show method builds the
 * form, maps the icon to a system icon bitmap, sets button visibility, shows the form modally, and
 * reads the checkbox before the form is disposed.
 */
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor.Forms
{
    public partial class MessageBoxForm : Form
    {
        public MessageBoxForm()
        {
            InitializeComponent();
            // Uses the system message-box font so the text looks like a native message box.
            lbl_Message.Font = SystemFonts.MessageBoxFont;
            btn_OK.TextID = 520000;
            btn_Cancel.TextID = 520001;
            TzLocalization.Localize(chb_DontShowAgain, "ID_DONT_SHOW_AGAIN");
        }

        public static DialogResult Show(IWin32Window owner, string caption, string text, MessageBoxButtons boxButtons, MessageBoxIcon icon, out bool dontShowAgain)
        {
            using (var form = new MessageBoxForm())
            {
                form.Text = caption;
                form.lbl_Message.Text = text;
                Image img = null;
                // Error, Warning and Information share values with Hand, Exclamation and Asterisk,
                // so they hit these cases too; None leaves no picture.
                switch (icon)
                {
                    case MessageBoxIcon.Question:
                        img = SystemIcons.Question.ToBitmap();
                        break;
                    case MessageBoxIcon.Hand:
                        img = SystemIcons.Error.ToBitmap();
                        break;
                    case MessageBoxIcon.Exclamation:
                        img = SystemIcons.Warning.ToBitmap();
                        break;
                    case MessageBoxIcon.Asterisk:
                        img = SystemIcons.Information.ToBitmap();
                        break;
                }
                form.pictureBox.Image = img;
                // Any other button set keeps the designer's visibility.
                if (boxButtons == MessageBoxButtons.OK)
                {
                    form.btn_OK.Visible = true;
                    form.btn_Cancel.Visible = false;
                }
                else if (boxButtons == MessageBoxButtons.OKCancel)
                {
                    form.btn_OK.Visible = true;
                    form.btn_Cancel.Visible = true;
                }
                var res = form.ShowDialog(owner);
                // Read while still inside the using block, before the form is disposed.
                dontShowAgain = form.chb_DontShowAgain.Checked;
                return res;
            }
        }
    }
}
