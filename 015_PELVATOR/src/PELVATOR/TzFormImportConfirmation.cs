/*
 * Hosts an import protocol control in a modal dialog and accepts automatically after a countdown
 * unless the user cancels. ShowDialog puts the control into the panel and stores the seconds;
 * OnShown starts a one-second timer. Each tick runs ImportProcess, counts down, updates the label
 * and sets DialogResult to OK at zero. OnClosed stops the timer, and ShowDialog then detaches the
 * control.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using TordaVo;
using DradaVel;
using IxtaVik;
using PelriDor;


namespace PelvaTor
{
  public class TzFormImportConfirmation : TzForm
  {
    System.ComponentModel.Container components = null;

    private TzButton         btn_Accept;
    private TzButton         btn_Cancel;
    private System.Windows.Forms.Timer timer;
    private Label label1;
    private Panel panel;

    private TzImportProtocol protocol;
    /// <summary>
    /// Label format that receives the remaining seconds as {0}; Localization replaces it with
    /// localized text.
    /// </summary>
    string info = "{0} sec to auto accept";
    int timeout;

    public TzFormImportConfirmation()
    {
    }

    protected override void InitForm()
    {
      base.InitForm();
      InitializeComponent();

      IsConfigActive = false;

    }

    protected override void Localization()
    {
      base.Localization();

      btn_Accept.TextID = 150388;
      btn_Cancel.TextID = 520031;
      info = TzLocalization.CreateText(150419, info, new object[] { });
    }

    public DialogResult ShowDialog(IWin32Window owner, TzImportProtocol protocol, int timeout)
    {
      this.protocol = protocol;
      panel.Controls.Add(protocol);
      this.timeout = timeout;
      var result = base.ShowDialog(owner);
      panel.Controls.Remove(protocol);
      return result;
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);

      timer.Interval = 1000;
      timer.Start();
    }
    protected override void OnClosed(EventArgs e)
    {
      timer.Stop();
      base.OnClosed(e);
    }

    private void timer_Tick(object sender, EventArgs e)
    {
      protocol.ImportProcess();
      timeout--;
      label1.Text = string.Format(info, timeout);
      // With a timeout of 3, the label shows 2, 1, then 0, and the dialog closes on the third
      // tick. A timeout of 0 or less closes it on the first tick.
      if (timeout <= 0)
        DialogResult = DialogResult.OK;
    }


    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }


    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.btn_Accept = new PelriDor.TzButton();
      this.btn_Cancel = new PelriDor.TzButton();
      this.timer = new System.Windows.Forms.Timer(this.components);
      this.label1 = new System.Windows.Forms.Label();
      this.panel = new System.Windows.Forms.Panel();
      this.SuspendLayout();
      // 
      // btn_Accept
      // 
      this.btn_Accept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_Accept.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Accept.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btn_Accept.Location = new System.Drawing.Point(411, 407);
      this.btn_Accept.Name = "btn_Accept";
      this.btn_Accept.Size = new System.Drawing.Size(102, 23);
      this.btn_Accept.TabIndex = 0;
      this.btn_Accept.Text = "Accept";
      this.btn_Accept.TextID = 0;
      this.btn_Accept.TooltipText = "";
      this.btn_Accept.UseVisualStyleBackColor = false;
      // 
      // btn_Cancel
      // 
      this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btn_Cancel.Location = new System.Drawing.Point(519, 407);
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.Size = new System.Drawing.Size(93, 23);
      this.btn_Cancel.TabIndex = 1;
      this.btn_Cancel.Text = "Cancel";
      this.btn_Cancel.TextID = 0;
      this.btn_Cancel.TooltipText = "";
      this.btn_Cancel.UseVisualStyleBackColor = false;
      // 
      // timer
      // 
      this.timer.Tick += new System.EventHandler(this.timer_Tick);
      // 
      // label1
      // 
      this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 407);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(0, 13);
      this.label1.TabIndex = 2;
      // 
      // panel
      // 
      this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel.Location = new System.Drawing.Point(12, 12);
      this.panel.Name = "panel1";
      this.panel.Size = new System.Drawing.Size(600, 365);
      this.panel.TabIndex = 3;
      // 
      // TzFormImportConfirmation
      // 
      this.AcceptButton = this.btn_Accept;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btn_Cancel;
      this.ClientSize = new System.Drawing.Size(624, 442);
      this.Controls.Add(this.panel);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.btn_Cancel);
      this.Controls.Add(this.btn_Accept);
      this.MinimumSize = new System.Drawing.Size(480, 320);
      this.Name = "TzFormImportConfirmation";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Import Confirmation";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
