/*
 * A WinForms panel that edits the settings of a DocuWare integration manager and runs its actions.
 * InitControl must be called before anything else. It keeps the manager, fills the field combo and
 * the test button's menu, copies the manager's values into the controls, validates them and sets
 * localized captions. Each change handler shown calls CheckControlData. That method first writes
 * the control values back into the manager through SaveSettings, then marks empty required fields
 * and enables the test button. SaveSettings and LoadSettings share one locker, so neither runs
 * while the other is in progress.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace IxtaVik
{
  public partial class TzDWSettingsControl : UserControl
  {
    public class ComboValue
    {
      /// <summary>
      /// The manager item this entry stands for. LoadSettings compares it with the manager's
      /// current Field to pick the selected entry.
      /// </summary>
      public readonly TzDWControl value;

      public ComboValue(TzDWControl value)
      {
        this.value = value;
      }

      public override string ToString()
      {
        // Every '&' is removed from the localized enum text, so the combo shows the caption
        // without ampersands.
        return TzLocalization.GetEnumText(value).Replace("&", "");
      }
    }

    public TzDWSettingsControl()
    {
      InitializeComponent();
    }

    TzDWIntegrationManager docuWareManager;

    public void InitControl(TzDWIntegrationManager docuWareManager)
    {
      this.docuWareManager = docuWareManager;

      // The combo gets one entry per manager item, and nothing is cleared first. A second
      // InitControl call would duplicate both these entries and the three menu items below.
      foreach (var item in docuWareManager.Items)
      {
        cb_Controls.Items.Add(new ComboValue(item));
      }

      btn_Test.Items.Add(TzLocalization.CreateText(299803 , "Open"), TelbeNix.Properties.Resources.DocuWare.ToBitmap(), btn_Open_Click);
      btn_Test.Items.Add(TzLocalization.CreateText(299804 , "Download"), TelbeNix.Properties.Resources.DocuWare.ToBitmap(), btn_Download_Click);
      btn_Test.Items.Add(TzLocalization.CreateText(299805 , "Download and Open"), TelbeNix.Properties.Resources.DocuWare.ToBitmap(), btn_DownloadAndOpen_Click);

      // LoadSettings must come before CheckControlData. CheckControlData saves the controls into
      // the manager, so running it first would overwrite the manager with the controls' initial
      // contents.
      LoadSettings();
      CheckControlData();
      Localization();
    }

    TzEventLocker paramsLocker = new TzEventLocker(true);

    /// <summary>
    /// Returns without writing if the locker is held. If the controls raise change events while
    /// LoadSettings fills them, those events reach here through CheckControlData, and the guard
    /// keeps half-loaded values out of the manager.
    /// </summary>
    public void SaveSettings()
    {
      if (paramsLocker.Locked)
        return;

      paramsLocker.Lock();
      try
      {
        docuWareManager.IsSchemeHTTPS = rb_schemeHTTPS.Checked;
        docuWareManager.ServerName = tb_ServerName.Text;
        docuWareManager.Organization = tb_organization.Text;
        docuWareManager.FileCabinetID = tb_FileCabinetID.Text;
        docuWareManager.SubDirectory = tb_TargetDirectory.Text;
        docuWareManager.AttemptWindowsLogin = chb_UseWindowsLogin.Checked;
        docuWareManager.UserName = tb_Login.Text;
        docuWareManager.Password = tb_Password.Text;
        docuWareManager.PassPhrase = tb_Passphrase.Text;
        docuWareManager.SearchFieldName = tb_SearchFieldName.Text;
        docuWareManager.SearchFieldValue = tb_SearchValue.Text;

        // With no entry selected, Field keeps its previous value.
        if (cb_Controls.SelectedItem != null)
          docuWareManager.Field = ((ComboValue)cb_Controls.SelectedItem).value;
      }
      finally
      {
        paramsLocker.Unlock();
      }
    }

    public void LoadSettings()
    {
      if (paramsLocker.Locked)
        return;

      paramsLocker.Lock();
      try
      {
        // Linear search by enum equality. If no entry matches, the current selection is left
        // unchanged.
        foreach (ComboValue val in cb_Controls.Items)
        {
          if (val.value == docuWareManager.Field)
          {
            cb_Controls.SelectedItem = val;
            break;
          }
        }

        tb_TargetDirectory.Text = docuWareManager.SubDirectory;
        tb_SearchFieldName.Text = docuWareManager.SearchFieldName;
        tb_SearchValue.Text = docuWareManager.SearchFieldValue;
        rb_schemeHTTPS.Checked = docuWareManager.IsSchemeHTTPS;
        tb_ServerName.Text = docuWareManager.ServerName;
        tb_organization.Text = docuWareManager.Organization;
        chb_UseWindowsLogin.Checked = docuWareManager.AttemptWindowsLogin;
        tb_Login.Text = docuWareManager.UserName;
        tb_Password.Text = docuWareManager.Password;
        tb_FileCabinetID.Text = docuWareManager.FileCabinetID;
        tb_Passphrase.Text = docuWareManager.PassPhrase;
      }
      finally
      {
        paramsLocker.Unlock();
      }
    }

    /// <summary>
    /// Sets the action and stores a trimmed search value before running. For example, " 42 "
    /// becomes "42" in the manager, while the text box keeps its spaces. In debug mode the returned
    /// text is also copied to the clipboard.
    /// </summary>
    public void Run(TzDWIntegratorAction action)
    {
      docuWareManager.Action = action;
      docuWareManager.SearchFieldValue = tb_SearchValue.Text.Trim();
      var result = docuWareManager.Run();
      if (TzTypesSettings.isDebugMode)
        TzUtils.SetClipboardText(result);
    }

    private void Localization()
    {
      gb_ServerSettings.TextID = 299811;
      lbl_Scheme.TextID = 299812;
      rb_schemeHTTPS.TextID = 299813;
      rb_shemeHTTP.TextID = 299814;
      lbl_ServerName.TextID = 299816;
      lbl_TargetDirectory.TextID = 299817;
      lbl_SearchFieldName.TextID = 299819;
      lblb_InvoiceAttribute.TextID = 299820;
      lbl_SearchValue.TextID = 299821;
      btn_Test.TextID = 299822;
      gb_UserAuthentification.TextID = 299823;
      chb_UseWindowsLogin.TextID = 299824;
      lbl_userName.TextID = 299825;
      lbl_Password.TextID = 299826;
      lbl_Passphrase.TextID = 299828;
      lbl_Iorganization.TextID = 299833;
      lbl_FileCabinetID.TextID = 299834;
    }

    private void CheckControlData()
    {
      SaveSettings();

      // The text is trimmed before the check, so a field holding only spaces also turns its label
      // red. These five checks only change label colors and block nothing.
      if (tb_ServerName.Text.Trim() == string.Empty)
        lbl_ServerName.ForeColor = Color.Red;
      else
        lbl_ServerName.ForeColor = SystemColors.ControlText;

      if (tb_TargetDirectory.Text.Trim() == string.Empty)
        lbl_TargetDirectory.ForeColor = Color.Red;
      else
        lbl_TargetDirectory.ForeColor = SystemColors.ControlText;

      if (tb_organization.Text.Trim() == string.Empty)
        lbl_Iorganization.ForeColor = Color.Red;
      else
        lbl_Iorganization.ForeColor = SystemColors.ControlText;

      if (tb_FileCabinetID.Text.Trim() == string.Empty)
        lbl_FileCabinetID.ForeColor = Color.Red;
      else
        lbl_FileCabinetID.ForeColor = SystemColors.ControlText;

      if (tb_SearchFieldName.Text.Trim() == string.Empty)
        lbl_SearchFieldName.ForeColor = Color.Red;
      else
        lbl_SearchFieldName.ForeColor = SystemColors.ControlText;

      // The button needs a non-blank search value and a manager that reports itself valid.
      // SaveSettings ran at the top of this method, so IsValid already sees the current control
      // values.
      btn_Test.Enabled = 
        !string.IsNullOrEmpty(tb_SearchValue.Text.Trim()) && 
        docuWareManager.IsValid;
    }

    private void textBox1_TextChanged(object sender, EventArgs e)
    {
      CheckControlData();
    }

    private void rb_UserName_CheckedChanged(object sender, EventArgs e)
    {
      CheckControlData();
    }

    /// <summary>
    /// The Open, Download and Download and Open menu entries added in InitControl differ only in
    /// the action they pass to Run.
    /// </summary>
    private void btn_Open_Click(object sender, EventArgs e)
    {
      Run(TzDWIntegratorAction.Open);
    }

    private void btn_Download_Click(object sender, EventArgs e)
    {
      Run(TzDWIntegratorAction.Download);
    }

    private void btn_DownloadAndOpen_Click(object sender, EventArgs e)
    {
      Run(TzDWIntegratorAction.DownloadAndOpen);
    }

    private void rb_shemeHTTP_CheckedChanged(object sender, EventArgs e)
    {
      CheckControlData();
    }

    private void chb_UseWindowsLogin_CheckedChanged(object sender, EventArgs e)
    {
      CheckControlData();
    }

    private void cmb_InvoiceField_SelectedIndexChanged(object sender, EventArgs e)
    {
      CheckControlData();
    }
  }
}
