using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using PelriDor;

using IxtaVik;

namespace TelbeNix.UserManagement
{
  /// <summary>
  /// Neue Benutzergruppe anlegen (UserGroupsListControl: "Create"). Geschrieben aus dem Aufrufer: Konstruktor mit der
  /// Speicherfunktion der Liste, FillData mit den bestehenden Gruppen (Vorlage, deren Rechte die neue Gruppe
  /// übernimmt: templateGroupName), ShowDialog. Gespeichert wird beim OK über die Speicherfunktion; schlägt sie fehl,
  /// bleibt der Dialog offen.
  /// </summary>
  public class TzUserGroupForm : TzForm
  {
    private readonly Func<TzUserGroupDataRow, TzCommandError> _save;
    private TzUserGroupDataRow[] _groups = new TzUserGroupDataRow[0];

    private TzLabel lbl_Name;
    private TzTextBox tb_Name;
    private TzLabel lbl_Description;
    private TzTextBox tb_Description;
    private TzLabel lbl_Template;
    private TzComboBox cb_Template;
    private TzButton btn_OK;
    private TzButton btn_Cancel;
    private ErrorProvider errorProvider;

    public TzUserGroupForm(Func<TzUserGroupDataRow, TzCommandError> save) : base(false, true)
    {
      _save = save;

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

      Text = TzLocalization.CreateText(284380, "Create");
      lbl_Name.TextID = 284376;           // Name
      lbl_Description.TextID = 284377;    // Description
    }

    /// <summary>
    /// Die bestehenden Gruppen: Vorlagen zur Auswahl, ihre Namen sind vergeben
    /// </summary>
    public void FillData(TzUserGroupDataRow[] groups)
    {
      _groups = groups ?? new TzUserGroupDataRow[0];

      cb_Template.Items.Clear();
      foreach (TzUserGroupDataRow group in _groups.Where(g => g != null))
        cb_Template.Items.Add(group);
      if (cb_Template.Items.Count > 0)
        cb_Template.SelectedIndex = 0;
    }

    private void btn_OK_Click(object sender, EventArgs e)
    {
      errorProvider.Clear();
      string name = tb_Name.Text.Trim();
      if (name.Length == 0)
      {
        errorProvider.SetError(tb_Name, TzLocalization.CreateText(284381, "Please enter a group name"));
        return;
      }
      if (_groups.Any(g => g != null && string.Equals(g[TzUserGroupFilter.name].StringTrimValue, name, StringComparison.OrdinalIgnoreCase)))
      {
        errorProvider.SetError(tb_Name, TzLocalization.CreateText(284382, "A group with this name already exists"));
        return;
      }

      TzDataRow row = new TzDataRow(TzTable.UserGroup);
      row[TzUserGroupFilter.userGroupID].Value = 0;
      row[TzUserGroupFilter.name].Value = name;
      row[TzUserGroupFilter.description].Value = tb_Description.Text.Trim();
      TzUserGroupDataRow template = cb_Template.SelectedItem as TzUserGroupDataRow;
      row[TzUserGroupFrnFilter.templateGroupName].Value = template == null ? string.Empty : template[TzUserGroupFilter.name].StringTrimValue;

      TzUserGroupDataRow group = new TzUserGroupDataRow();
      group.Import(row);

      if (_save(group) != TzCommandError.NoError)
        return;

      DialogResult = DialogResult.OK;
      Close();
    }

    private void InitializeComponent()
    {
      lbl_Name = new TzLabel();
      tb_Name = new TzTextBox();
      lbl_Description = new TzLabel();
      tb_Description = new TzTextBox();
      lbl_Template = new TzLabel();
      cb_Template = new TzComboBox();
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
      lbl_Name.Text = "Name";
      // 
      // tb_Name
      // 
      tb_Name.Location = new Point(118, 12);
      tb_Name.MaxLength = 20;
      tb_Name.Name = "tb_Name";
      tb_Name.Size = new Size(260, 20);
      tb_Name.TabIndex = 0;
      // 
      // lbl_Description
      // 
      lbl_Description.Location = new Point(12, 43);
      lbl_Description.Name = "lbl_Description";
      lbl_Description.Size = new Size(100, 20);
      lbl_Description.Text = "Description";
      // 
      // tb_Description
      // 
      tb_Description.Location = new Point(118, 40);
      tb_Description.MaxLength = 128;
      tb_Description.Name = "tb_Description";
      tb_Description.Size = new Size(260, 20);
      tb_Description.TabIndex = 1;
      // 
      // lbl_Template
      // 
      lbl_Template.Location = new Point(12, 71);
      lbl_Template.Name = "lbl_Template";
      lbl_Template.Size = new Size(100, 20);
      lbl_Template.Text = "Rights from";
      // 
      // cb_Template
      // 
      cb_Template.DropDownStyle = ComboBoxStyle.DropDownList;
      cb_Template.Location = new Point(118, 68);
      cb_Template.Name = "cb_Template";
      cb_Template.Size = new Size(260, 21);
      cb_Template.TabIndex = 2;
      // 
      // btn_OK
      // 
      btn_OK.Location = new Point(222, 104);
      btn_OK.Name = "btn_OK";
      btn_OK.Size = new Size(75, 23);
      btn_OK.TabIndex = 3;
      btn_OK.Text = "OK";
      btn_OK.TextID = 520000;
      btn_OK.Click += btn_OK_Click;
      // 
      // btn_Cancel
      // 
      btn_Cancel.DialogResult = DialogResult.Cancel;
      btn_Cancel.Location = new Point(303, 104);
      btn_Cancel.Name = "btn_Cancel";
      btn_Cancel.Size = new Size(75, 23);
      btn_Cancel.TabIndex = 4;
      btn_Cancel.Text = "Cancel";
      btn_Cancel.TextID = 520001;
      // 
      // TzUserGroupForm
      // 
      AcceptButton = btn_OK;
      CancelButton = btn_Cancel;
      ClientSize = new Size(390, 139);
      Controls.Add(lbl_Name);
      Controls.Add(tb_Name);
      Controls.Add(lbl_Description);
      Controls.Add(tb_Description);
      Controls.Add(lbl_Template);
      Controls.Add(cb_Template);
      Controls.Add(btn_OK);
      Controls.Add(btn_Cancel);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "TzUserGroupForm";
      StartPosition = FormStartPosition.CenterParent;
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
