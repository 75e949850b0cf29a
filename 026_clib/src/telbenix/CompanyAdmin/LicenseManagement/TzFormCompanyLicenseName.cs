using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using PelriDor;

using IxtaVik;

namespace ObbenixSapi
{
  /// <summary>
  /// Name einer Firmenlizenz eingeben (LicenseManagementControl: neue Lizenz, Lizenz umbenennen).
  /// Geschrieben aus den Aufrufern: Konstruktor (vergebene Namen in Kleinschreibung, Umbenennen ja/nein),
  /// ShowDialog und LicenseName. Ein leerer oder schon vergebener Name wird nicht angenommen.
  /// </summary>
  public class TzFormCompanyLicenseName : TzForm
  {
    private readonly List<string> _usedNames;
    private readonly bool _isRename;

    private TzLabel lbl_Name;
    private TzTextBox tb_Name;
    private TzButton btn_OK;
    private TzButton btn_Cancel;
    private ErrorProvider errorProvider;

    /// <summary>
    /// Der eingegebene Name (gilt nach DialogResult.OK)
    /// </summary>
    public string LicenseName { get; private set; } = string.Empty;

    public TzFormCompanyLicenseName(List<string> usedNames, bool isRename) : base(false, true)
    {
      _usedNames = usedNames ?? new List<string>();
      _isRename = isRename;

      InitForm();
    }

    protected override void InitForm()
    {
      base.InitForm();

      InitializeComponent();
    }

    protected override void Localization()
    {
      base.Localization();

      Text = _isRename ? TzLocalization.CreateText(262520, "Rename license") : TzLocalization.CreateText(262521, "New license");
    }

    private void btn_OK_Click(object sender, EventArgs e)
    {
      string name = tb_Name.Text.Trim();
      if (name.Length == 0)
      {
        errorProvider.SetError(tb_Name, TzLocalization.CreateText(262522, "Please enter a license name"));
        return;
      }
      if (_usedNames.Contains(name.ToLower()))
      {
        errorProvider.SetError(tb_Name, TzLocalization.CreateText(262523, "This license name is already used"));
        return;
      }

      LicenseName = name;
      DialogResult = DialogResult.OK;
      Close();
    }

    private void InitializeComponent()
    {
      lbl_Name = new TzLabel();
      tb_Name = new TzTextBox();
      btn_OK = new TzButton();
      btn_Cancel = new TzButton();
      errorProvider = new ErrorProvider();
      SuspendLayout();
      // 
      // lbl_Name
      // 
      lbl_Name.Location = new Point(12, 15);
      lbl_Name.Name = "lbl_Name";
      lbl_Name.Size = new Size(100, 20);
      lbl_Name.Text = "License name";
      // 
      // tb_Name
      // 
      tb_Name.Location = new Point(118, 12);
      tb_Name.Name = "tb_Name";
      tb_Name.Size = new Size(220, 20);
      tb_Name.TabIndex = 0;
      // 
      // btn_OK
      // 
      btn_OK.Location = new Point(182, 48);
      btn_OK.Name = "btn_OK";
      btn_OK.Size = new Size(75, 23);
      btn_OK.TabIndex = 1;
      btn_OK.Text = "OK";
      btn_OK.Click += btn_OK_Click;
      // 
      // btn_Cancel
      // 
      btn_Cancel.DialogResult = DialogResult.Cancel;
      btn_Cancel.Location = new Point(263, 48);
      btn_Cancel.Name = "btn_Cancel";
      btn_Cancel.Size = new Size(75, 23);
      btn_Cancel.TabIndex = 2;
      btn_Cancel.Text = "Cancel";
      // 
      // TzFormCompanyLicenseName
      // 
      AcceptButton = btn_OK;
      CancelButton = btn_Cancel;
      ClientSize = new Size(350, 83);
      Controls.Add(lbl_Name);
      Controls.Add(tb_Name);
      Controls.Add(btn_OK);
      Controls.Add(btn_Cancel);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "TzFormCompanyLicenseName";
      StartPosition = FormStartPosition.CenterParent;
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
