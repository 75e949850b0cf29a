/*
 * Settings panel for an update-check automation action: Setup copies three flags from the passed
 * settings into check boxes, and CanSave writes them back. Setup must run first, because CanSave
 * uses the settings object that Setup keeps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace RenvaVex
{
  public class CheckForUpdatesSetup : UserControl, IAutomationActionSetup
  {
    private CheckForUpdatesSettings _settings;

    private IContainer components;
    private TzCheckBox chb_ShowMessages;
    private TzCheckBox chb_AutoUpdate;
    private TzCheckBox chb_AskUser;

    public CheckForUpdatesSetup()
    {
      InitializeComponent();
      chb_AutoUpdate.CheckedChanged += chb_AutoUpdate_CheckedChanged;
    }

    private void chb_AutoUpdate_CheckedChanged(object sender, EventArgs e)
    {
      // The ask-before-install box is hidden while auto-install is off, but its checked state is
      // kept and still saved.
      chb_AskUser.Visible = chb_AutoUpdate.Checked;
    }

    #region IAutomationActionSetup Members

    public Dictionary<string, Control> Setup(AutomationTask task, ISettings settings, IQueryManager manager, List<string> dbs, SetupHelper helper)
    {
      _settings = settings as CheckForUpdatesSettings;

      chb_AutoUpdate.Checked = _settings.AutoUpdate;
      chb_ShowMessages.Checked = _settings.ShowMessages;
      chb_AskUser.Checked = _settings.AskUser;
      // The visibility is set here too because the designer starts the box checked, so loading a
      // true value raises no change event.
      chb_AskUser.Visible = chb_AutoUpdate.Checked;

      return new Dictionary<string, Control> { { "Check for updates", this } };
    }

    public string CanSave(AutomationTask task)
    {
      _settings.AutoUpdate = chb_AutoUpdate.Checked;
      _settings.ShowMessages = chb_ShowMessages.Checked;
      _settings.AskUser = chb_AskUser.Checked;
      // Always returns null, after copying the three states back into the settings object.
      return null;
    }

    #endregion

    #region ComponentDesigner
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
      chb_ShowMessages = new TzCheckBox();
      chb_AutoUpdate = new TzCheckBox();
      chb_AskUser = new TzCheckBox();
      SuspendLayout();
      // 
      // chb_ShowMessages
      // 
      chb_ShowMessages.AutoSize = true;
      chb_ShowMessages.Checked = true;
      chb_ShowMessages.CheckState = CheckState.Checked;
      chb_ShowMessages.Location = new System.Drawing.Point(4, 8);
      chb_ShowMessages.Name = "chb_ShowMessages";
      chb_ShowMessages.Size = new System.Drawing.Size(157, 17);
      chb_ShowMessages.TabIndex = 0;
      chb_ShowMessages.TabStop = false;
      chb_ShowMessages.Text = "Show information messages";
      chb_ShowMessages.TextID = 0;
      chb_ShowMessages.UseVisualStyleBackColor = true;
      // 
      // chb_AutoUpdate
      // 
      chb_AutoUpdate.AutoSize = true;
      chb_AutoUpdate.Checked = true;
      chb_AutoUpdate.CheckState = CheckState.Checked;
      chb_AutoUpdate.Location = new System.Drawing.Point(4, 28);
      chb_AutoUpdate.Name = "chb_AutoUpdate";
      chb_AutoUpdate.Size = new System.Drawing.Size(158, 17);
      chb_AutoUpdate.TabIndex = 1;
      chb_AutoUpdate.TabStop = false;
      chb_AutoUpdate.Text = "Automatically install updates";
      chb_AutoUpdate.TextID = 0;
      chb_AutoUpdate.UseVisualStyleBackColor = true;
      // 
      // chb_AskUser
      // 
      chb_AskUser.AutoSize = true;
      chb_AskUser.Checked = true;
      chb_AskUser.CheckState = CheckState.Checked;
      chb_AskUser.Location = new System.Drawing.Point(4, 48);
      chb_AskUser.Name = "chb_AskUser";
      chb_AskUser.Size = new System.Drawing.Size(152, 17);
      chb_AskUser.TabIndex = 2;
      chb_AskUser.TabStop = false;
      chb_AskUser.Text = "Ask user before installation";
      chb_AskUser.TextID = 0;
      chb_AskUser.UseVisualStyleBackColor = true;
      // 
      // CheckForUpdatesSetup
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(chb_AskUser);
      Controls.Add(chb_AutoUpdate);
      Controls.Add(chb_ShowMessages);
      Name = "CheckForUpdatesSetup";
      Size = new System.Drawing.Size(280, 71);
      ResumeLayout(false);
      PerformLayout();
    }
    #endregion
  }
}
