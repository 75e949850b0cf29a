/*
 * Hosts an update panel under a header with an animated status image. The update manager is
 * created only once the form is first shown, and then either goes into a wizard that replaces the
 * provider control or is handed to that control. Begin and end events from the control switch the
 * header image between its animated and still pictures. Closing is refused while the control
 * reports it cannot close, and a rollback is requested instead.
 */
#region Using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelbeNix;
using PelriDor;
using IxtaVik;

#endregion //Using

namespace EvriFen
{
    public class TzFormUpdateManager : TzForm
    {
        /// <summary>
        /// Stays null until OnShown runs, so nothing before the first show can use it.
        /// </summary>
        private TzUpdateManager m_updateManager;
        private IContainer components;
        private TzUpdateProviderControl updateProvideControl;
        private Panel pn_Top;
        private Panel pn_Bottom;
        private PictureBox pb_obbenixLogo;
        private Panel ph_Topleft;
        private TzCenteredPictureBox pb_UpdateImage;
        private Panel pn_ProccsesName;
        private Panel pn_line;
        private Panel pn_Content;

        public TzFormUpdateManager()
        {
            InitializeComponent();
        }

        private void updateProvideControl_OnBeginProcess(object sender, EventArgs e)
        {
            // Paired with OnEndProcess: the animation runs only between a begin and an end event.
            pb_UpdateImage.SetImage(TzPictureKind.Update);
        }

        private void updateProvideControl_OnEndProcess(object sender, EventArgs e)
        {
            pb_UpdateImage.SetImage(TzPictureKind.Static);
        }
        
        
        private void updateProvideControl_OnUpdateManagerInited(object sender, EventArgs e)
        {
            // Only a TzUpdateManager sender changes the title; any other sender is ignored.
            TzUpdateManager updateManager = sender as TzUpdateManager;
            if (updateManager != null)
            {
                // Appends on every raise, so two raises leave the mode in the title twice.
                this.Text = this.Text + " " + updateManager.UpdateMode.ToString();
            }
        }

        private void btn_CancelUpdate_Click(object sender, EventArgs e)
        {
            this.updateProvideControl.RollBackManager();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.BringToFront();
            this.Activate();
            // Pumps pending messages so the activated form can paint before the manager is
            // created.
            Application.DoEvents();
            m_updateManager = new TzUpdateManager();

            if (m_updateManager != null && m_updateManager.Action.Mode == TzUpdateMode.UpdateWizard)
            {
                // In wizard mode the provider control leaves the panel and never receives the
                // manager; the wizard works from the manager's Action alone.
                this.pn_Content.Controls.Remove(this.updateProvideControl);
                TzUpdateWizard wz = new TzUpdateWizard(m_updateManager.Action);
                this.pn_Content.Controls.Add(wz);
                wz.Dock = DockStyle.Fill;
            }
            else
            {
                updateProvideControl.SetUpdateManger(m_updateManager, true);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // A refused close keeps the form open, and each later close attempt is checked again
            // against CanClose.
            if (updateProvideControl.CanClose)
                    e.Cancel = false;
                else
                {
                    e.Cancel = true;
                    updateProvideControl.RollBackManager();
                }
                
            base.OnClosing(e);
        }

        protected override void Localization()
        {
            base.Localization();
            this.TextID = 275700;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TzFormUpdateManager));
            this.pn_Top = new Panel();
            this.pb_obbenixLogo = new PictureBox();
            this.ph_Topleft = new Panel();
            this.pb_UpdateImage = new TzCenteredPictureBox();
            this.pn_ProccsesName = new Panel();
            this.pn_Bottom = new Panel();
            this.pn_line = new Panel();
            this.updateProvideControl = new TzUpdateProviderControl();
            this.pn_Content = new Panel();
            this.pn_Top.SuspendLayout();
            this.ph_Topleft.SuspendLayout();
            this.pn_Content.SuspendLayout();
            this.SuspendLayout();
            // 
            // pn_Top
            // 
            this.pn_Top.BackColor = SystemColors.ControlLightLight;
            this.pn_Top.Controls.Add(this.pb_obbenixLogo);
            this.pn_Top.Controls.Add(this.ph_Topleft);
            this.pn_Top.Dock = DockStyle.Top;
            this.pn_Top.Location = new Point(0, 0);
            this.pn_Top.Name = "pn_Top";
            this.pn_Top.Size = new Size(792, 80);
            this.pn_Top.TabIndex = 1;
            // 
            // pb_obbenixLogo
            // 
            this.pb_obbenixLogo.BackgroundImage = global::EvriFen.Properties.Resources.ObbenixLogo;
            this.pb_obbenixLogo.BackgroundImageLayout = ImageLayout.Zoom;
            this.pb_obbenixLogo.Dock = DockStyle.Fill;
            this.pb_obbenixLogo.Location = new Point(174, 0);
            this.pb_obbenixLogo.Name = "pb_obbenixLogo";
            this.pb_obbenixLogo.Size = new Size(618, 80);
            this.pb_obbenixLogo.TabIndex = 1;
            this.pb_obbenixLogo.TabStop = false;
            // 
            // ph_Topleft
            // 
            this.ph_Topleft.Controls.Add(this.pb_UpdateImage);
            this.ph_Topleft.Controls.Add(this.pn_ProccsesName);
            this.ph_Topleft.Dock = DockStyle.Left;
            this.ph_Topleft.Location = new Point(0, 0);
            this.ph_Topleft.Name = "ph_Topleft";
            this.ph_Topleft.Size = new Size(174, 80);
            this.ph_Topleft.TabIndex = 2;
            // 
            // pb_UpdateImage
            // 
            this.pb_UpdateImage.BackColor = Color.Transparent;
            this.pb_UpdateImage.Dock = DockStyle.Fill;
            this.pb_UpdateImage.Location = new Point(0, 0);
            this.pb_UpdateImage.Name = "pb_UpdateImage";
            this.pb_UpdateImage.Size = new Size(174, 45);
            this.pb_UpdateImage.TabIndex = 3;
            // 
            // pn_ProccsesName
            // 
            this.pn_ProccsesName.BackColor = Color.Transparent;
            this.pn_ProccsesName.Dock = DockStyle.Bottom;
            this.pn_ProccsesName.Location = new Point(0, 45);
            this.pn_ProccsesName.Name = "pn_ProccsesName";
            this.pn_ProccsesName.Size = new Size(174, 35);
            this.pn_ProccsesName.TabIndex = 0;
            // 
            // pn_Bottom
            // 
            this.pn_Bottom.Dock = DockStyle.Bottom;
            this.pn_Bottom.Location = new Point(0, 566);
            this.pn_Bottom.Name = "pn_Bottom";
            this.pn_Bottom.Size = new Size(792, 0);
            this.pn_Bottom.TabIndex = 2;
            // 
            // pn_line
            // 
            this.pn_line.BackgroundImage = global::EvriFen.Properties.Resources.line;
            this.pn_line.BackgroundImageLayout = ImageLayout.Stretch;
            this.pn_line.Dock = DockStyle.Top;
            this.pn_line.Location = new Point(0, 80);
            this.pn_line.Name = "pn_line";
            this.pn_line.Size = new Size(792, 4);
            this.pn_line.TabIndex = 3;
            // 
            // updateProvideControl
            // 
            this.updateProvideControl.BackColor = Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(255)))), ((int)(((byte)(239)))));
            this.updateProvideControl.Dock = DockStyle.Fill;
            this.updateProvideControl.Location = new Point(0, 0);
            this.updateProvideControl.Name = "updateProvideControl";
            this.updateProvideControl.Size = new Size(792, 482);
            this.updateProvideControl.TabIndex = 0;
            this.updateProvideControl.OnUpdateManagerInited += new EventHandler(this.updateProvideControl_OnUpdateManagerInited);
            this.updateProvideControl.OnEndProcess += new EventHandler(this.updateProvideControl_OnEndProcess);
            this.updateProvideControl.OnBeginProcess += new EventHandler(this.updateProvideControl_OnBeginProcess);
            // 
            // pn_Content
            // 
            this.pn_Content.Controls.Add(this.updateProvideControl);
            this.pn_Content.Dock = DockStyle.Fill;
            this.pn_Content.Location = new Point(0, 84);
            this.pn_Content.Name = "pn_Content";
            this.pn_Content.Size = new Size(792, 482);
            this.pn_Content.TabIndex = 4;
            // 
            // TzFormUpdateManager
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(792, 566);
            this.Controls.Add(this.pn_Content);
            this.Controls.Add(this.pn_line);
            this.Controls.Add(this.pn_Bottom);
            this.Controls.Add(this.pn_Top);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(800, 600);
            this.Name = "TzFormUpdateManager";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "EvriFen";
            this.pn_Top.ResumeLayout(false);
            this.ph_Topleft.ResumeLayout(false);
            this.pn_Content.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
