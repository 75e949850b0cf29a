/*
 * Shows license information in a sizable tool window. The window holds a single control that fills
 * it. The constructor stores the license string and the query manager, builds the controls through
 * InitForm, and sets the form's minimum size. The license is handed to the control only when the
 * form is first shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using PelriDor;

namespace IxtaVik
{
  public class TzFormLicenseInfo : TzForm
  {
    private TzControlLicenseInfo control_LicenseInfo;
    private string license;

    #region Public constructor

    /// <summary>
    /// Erzeuge ein neues Formular.
    /// </summary>
    public TzFormLicenseInfo(IQueryManager manager = null, string license = null) : base(false, true)
    {
      this.license = license;

      InitForm();

      // The frame size is the outer size minus the client size. For example, with a 16x39 frame
      // and the control's 560x320 minimum, the form's minimum becomes 576x359.
      int leftTopWidth = this.Size.Width - this.ClientSize.Width;
      int widthBottomHeight = this.Size.Height - this.ClientSize.Height;

      this.MinimumSize = new Size(control_LicenseInfo.MinimumSize.Width + leftTopWidth,
                                  control_LicenseInfo.MinimumSize.Height + widthBottomHeight);

      control_LicenseInfo.manager = manager;
    }
    #endregion

    #region Init control values

    protected override void InitForm()
    {
      base.InitForm();

      InitializeComponent();
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);

      // Waits until OnShown, so the control is filled only after the form has appeared, using the
      // license stored in the constructor.
      control_LicenseInfo.ShowLicenseInfo(license);
    }

    #endregion

    #region Localization

    protected override void Localization()
    {
      base.Localization();

      this.TextID = 262500;
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.control_LicenseInfo = new TzControlLicenseInfo();
      this.SuspendLayout();
      // 
      // control_LicenseInfo
      // 
      this.control_LicenseInfo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.control_LicenseInfo.Location = new System.Drawing.Point(0, 0);
      this.control_LicenseInfo.MinimumSize = new System.Drawing.Size(560, 320);
      this.control_LicenseInfo.Name = "control_LicenseInfo";
      this.control_LicenseInfo.Size = new System.Drawing.Size(566, 386);
      this.control_LicenseInfo.TabIndex = 1;
      // 
      // TzFormLicenseInfo
      // 
      this.ClientSize = new System.Drawing.Size(566, 386);
      this.Controls.Add(this.control_LicenseInfo);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.Name = "TzFormLicenseInfo";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Obbenix license";
      this.ResumeLayout(false);
    }

    #endregion
  }
}
