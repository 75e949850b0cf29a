using System;
using System.Windows.Forms;
using PelriDor;

namespace IxtaVik
{
    /// <summary>
    /// Fehlerfenster: zeigt eine Ausnahme (Meldung, Typ, Stack) oder eine Meldung mit Beschreibung.
    /// </summary>
    public class TzFormException : TzForm
    {
        #region Fields

        /// <summary>Rückrufe beim Aufbau/Abbau des Fensters (z.B. Client-Manager, der die Fenster verwaltet)</summary>
        public static FormEventHandler OnInitForm;
        public static FormEventHandler OnDoneForm;

        private TextBox tb_Message;
        private TzButton btn_OK;
        private Exception exception;

        #endregion
        #region Properties

        public Exception Exception
        {
            get { return exception; }
            set
            {
                exception = value;
                tb_Message.Text = value == null ? string.Empty
                    : value.Message + Environment.NewLine + Environment.NewLine + value.GetType().FullName + Environment.NewLine + value.StackTrace;
            }
        }

        #endregion
        #region Methods

        protected override void InitForm()
        {
            base.InitForm();

            tb_Message = new TextBox();
            tb_Message.Multiline = true;
            tb_Message.ReadOnly = true;
            tb_Message.ScrollBars = ScrollBars.Both;
            tb_Message.Dock = DockStyle.Fill;
            btn_OK = new TzButton();
            btn_OK.Text = "OK";
            btn_OK.DialogResult = DialogResult.OK;
            btn_OK.Dock = DockStyle.Bottom;

            this.Controls.AddRange(new Control[] { tb_Message, btn_OK });
            this.AcceptButton = btn_OK;
            this.CancelButton = btn_OK;
            this.ClientSize = new System.Drawing.Size(480, 240);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Exception";

            OnInitForm?.Invoke(this);
        }

        protected override void DoneForm()
        {
            OnDoneForm?.Invoke(this);
            base.DoneForm();
        }

        protected override void Localization()
        {
            base.Localization();
            btn_OK.TextID = 520000;
        }

        public static void ShowException(Exception ex)
        {
            ShowException(ex, null, null);
        }

        public static void ShowException(Exception ex, IWin32Window owner)
        {
            ShowException(ex, owner, null);
        }

        public static void ShowException(Exception ex, IWin32Window owner, string caption)
        {
            using (TzFormException form = new TzFormException())
            {
                form.Text = caption ?? TzLocalization.CreateText(4, "Exception");
                form.Exception = ex;
                form.ShowDialog(owner);
            }
        }

        public static void ShowMessage(string caption, string message, string description)
        {
            using (TzFormException form = new TzFormException())
            {
                form.Text = caption;
                form.tb_Message.Text = message + Environment.NewLine + Environment.NewLine + description;
                form.ShowDialog();
            }
        }

        #endregion
    }
}
