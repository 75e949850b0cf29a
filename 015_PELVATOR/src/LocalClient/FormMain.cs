/*
 * Hosts one main action control that fills the whole form. Showing the form starts the control's
 * mode and hiding it ends the mode. Closing the window only hides it, so the form and its control
 * stay alive across repeated show and hide cycles.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace MivaVan
{
    public class FormMain : PelriDor.TzForm
    {
        private Action.MainAction m_UIControl;

        public PelriDor.UI UIControl
        {
            get
            {
                return m_UIControl;
            }
        }

        public FormMain()
        {
        }

        #region protected methods

        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();
        }

        protected override void DoneForm()
        {
            base.DoneForm();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (this.Visible)
                this.m_UIControl.InitMode();
            else
                this.m_UIControl.DoneMode();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancelling first keeps the window alive. The Hide that follows changes visibility,
            // which runs OnVisibleChanged and so DoneMode.
            e.Cancel = true;

            base.OnClosing(e);
            base.Hide();
        }

        #endregion

        #region designer methods

        private void InitializeComponent()
        {
            this.m_UIControl = new MivaVan.Action.MainAction();
            this.SuspendLayout();
            // 
            // m_UIControl
            // 
            this.m_UIControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(250)))));
            this.m_UIControl.DataCaption = "";
            this.m_UIControl.DataCaptionID = 0;
            this.m_UIControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_UIControl.Location = new System.Drawing.Point(0, 0);
            this.m_UIControl.Name = "m_UIControl";
            this.m_UIControl.NavigationCaption = "";
            this.m_UIControl.NavigationCaptionID = 0;
            this.m_UIControl.NavigationPaneWidthPercent = 20F;
            this.m_UIControl.SelectedButton = null;
            this.m_UIControl.SelectedIndex = -1;
            this.m_UIControl.SelectedItem = null;
            this.m_UIControl.SelectedLink = null;
            this.m_UIControl.Size = new System.Drawing.Size(687, 576);
            this.m_UIControl.TabIndex = 0;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(687, 576);
            this.Controls.Add(this.m_UIControl);
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "FormMain";
            this.Text = "Localization";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
