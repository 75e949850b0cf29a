/*
 * A message box form whose height follows its text box and whose options area shows only while
 * enabled. InitForm records the height outside the text panel and hooks the options panel's
 * EnabledChanged event. OnShown loads Message into the text box and disables the options. Whenever
 * the text box resizes or the options panel's Enabled changes, ResizeForm recomputes the height
 * and pins the minimum, maximum and current size to it.
 */
using System;
using System.Windows.Forms;
using PelriDor;
using TelbeNix.Properties;

namespace IxtaVik
{
    public partial class TzFormMbox : TzForm
    {
        #region Properties

        public override bool IsConfigActive { get { return false; } }

        public string Message { get; set; }

        #endregion Properties
        #region Constructor

        public TzFormMbox() : base()
        {
        }

        #endregion Constructor
        #region Methods

        protected override void InitForm()
        {
            base.InitForm();

            InitializeComponent();

            // Height outside the text panel, measured before any resize; later used as panel2's
            // full height when options are shown.
            panel2Height = this.Height - panelText.Height;
            allowResize = true;

            tlp_Options.EnabledChanged += gb_Options_EnabledChanged;
            // Set after the handler is attached, so any change here already runs ResizeForm.
            tlp_Options.Enabled = false;
        }

        protected override void Localization()
        {
            base.Localization();
            this.TextID = 0;
            btn_OK.TextID = 520000;
            btn_Cancel.TextID = 520001;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            tb_Text.Text = Message;
            // Disabled again on show, so the options start hidden.
            tlp_Options.Enabled = false;
        }

        private void ResizeForm()
        {
            if (!allowResize)
                return;

            this.SuspendLayout();

            tlp_Options.Visible = tlp_Options.Enabled;

            // Keeps 8 pixels below the text box.
            panelText.Height = tb_Text.Height + 8;
            // For example, with panel2Height 60 and options 40 high, panel2 is 20 while options
            // are disabled.
            panel2.Height = tlp_Options.Enabled ? panel2Height : panel2Height - tlp_Options.Height;

            int newHeight = panelText.Height + panel2.Height;

            // Minimum and maximum set to the same size keep the user from resizing the form.
            this.MinimumSize = new System.Drawing.Size(this.Width, newHeight);
            this.MaximumSize = new System.Drawing.Size(this.Width, newHeight);
            this.Size = new System.Drawing.Size(this.Width, newHeight);

            this.ResumeLayout(true);
        }
        #endregion Methods
        #region Events

        private void tb_Text_SizeChanged(object sender, EventArgs e)
        {
            ResizeForm();
        }

        private void gb_Options_EnabledChanged(object sender, EventArgs e)
        {
            ResizeForm();
        }

        #endregion Events
    }
}
