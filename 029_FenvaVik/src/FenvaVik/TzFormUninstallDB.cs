/*
 * Lets the user pick an MS SQL server, test a connection and delete a named database through a
 * TzSQLManager held in dmo. Listing servers, connecting and deleting all follow one pattern:
 * StartProcess saves the status text and locks the input groups, dmo.Execute runs a Core method
 * while Processing advances the progress bar, and EndProcess restores the form. The Core methods
 * report failure only by setting the shared errorMessage field, which each caller clears
 * beforehand and checks afterwards. InitForm seeds the remembered server and database from saved
 * settings, OnShown creates dmo and lists servers, and the uninstall click sets DialogResult OK
 * only when deletion succeeds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace FenvaVik
{
  public partial class TzFormUninstallDB : TzForm
  {
    private PelriDor.TzCheckBox chb_UseSSPI;
    private PelriDor.TzButton btn_Cancel;
    private PelriDor.TzButton btn_Uninstall;
    private System.Windows.Forms.StatusStrip statusStrip;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
    private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
    private PelriDor.TzButton btn_RefreshInstances;
    private PelriDor.TzComboBox cb_Instances;
    private PelriDor.TzButton btn_Test;
    private PelriDor.TzGroupBox gb_Instance;
    private PelriDor.TzLabel lbl_Instance;
    private PelriDor.TzGroupBox gb_LoginInfo;
    private PelriDor.TzTextBox tb_DataBase;
    private PelriDor.TzLabel lbl_DataBase;
    private PelriDor.TzTextBox tb_Password;
    private PelriDor.TzTextBox tb_Login;
    private PelriDor.TzLabel lbl_Password;
    private PelriDor.TzLabel lbl_Login;
    /// <summary>
    /// StartProcess and EndProcess call Lock and Unlock in pairs and change the input groups only
    /// when its Locked or Unlocked state says so.
    /// </summary>
    TzEventLocker lockPanel = new TzEventLocker(true);
    private IxtaVik.TzSQLManager dmo;
    List<InstanceInfo> instances = new List<InstanceInfo>();
    /// <summary>
    /// Each StartProcess pushes the previous status text here and EndProcess pops it back.
    /// </summary>
    Stack<String> processTexts = new Stack<String>();
    /// <summary>
    /// Null after a Core method means success; any text is shown to the user as the failure reason.
    /// </summary>
    private String errorMessage;

    /// <summary>
    /// Remembered server name, used to preselect a combo entry and added to the list when discovery
    /// does not return it.
    /// </summary>
    string m_Instance;
    string m_DataBase;
    int delay = 10;
    TzDBSettings dbSettings = TzSettings.LoadSettings<TzDBSettings>();
    private Panel panel1;
    string m_dbPath = String.Empty;

    public TzFormUninstallDB()
    {
    }

    // Public Properties
    public String DB
    {
      get
      {
        // Reads the text box, not m_DataBase; Uninstall copies the trimmed text into m_DataBase
        // before deleting.
        return tb_DataBase.Text;
      }
      set
      {
        tb_DataBase.Text = value;
        m_DataBase = value;
      }
    }

    public String DBPath
    {
      get
      {
        return m_dbPath;
      }
      set
      {
        m_dbPath = value;
      }
    }

    public Boolean SSPI
    {
      get
      {
        return chb_UseSSPI.Checked;
      }
      set
      {
        chb_UseSSPI.Checked = value;
      }
    }

    public String Instance
    {
      get
      {
        // Returns the combo text, so a server name typed by hand is used by ConnectCore even when
        // it is not in the list.
        return cb_Instances.Text;
      }
      set
      {
        cb_Instances.Text = value;
        m_Instance = value;
      }
    }

    public String Login
    {
      get
      {
        return tb_Login.Text;
      }
      set
      {
        tb_Login.Text = value;
      }
    }

    public String Password
    {
      get
      {
        return tb_Password.Text;
      }
      set
      {
        tb_Password.Text = value;
      }
    }

    // Functions 
    protected override void InitForm()
    {
      base.InitForm();

      InitializeComponent();

      // Only the first saved database entry is used; with no entries m_Instance and m_DataBase
      // stay null.
      if (dbSettings.Databases.Count > 0)
      {
        DradeRen dradeRen = dbSettings.Databases[0];
        m_Instance = dradeRen.Instance;
        m_DataBase = dradeRen.Database;
      }
    }

    protected override void DoneForm()
    {
      base.DoneForm();

      if (dmo != null)
      {
        dmo.Dispose();
        dmo = null;
      }
    }

    protected override void Localization()
    {
      base.Localization();

      TextID = 267000;        // FenvaVik - Утилита удаления БД OBBENIX
      gb_Instance.TextID = 267001;         // Источник установки
      lbl_Instance.TextID = 267002;        // Сервер
      btn_RefreshInstances.TextID = 267003;          // Обновить
      lbl_DataBase.TextID = 267004;        // База данных
      gb_LoginInfo.TextID = 267005;
      lbl_Login.TextID = 267006;           // Имя входа
      lbl_Password.TextID = 267007;        // Пароль
      chb_UseSSPI.TextID = 267008;         // Использовать SSPI
      btn_Test.TextID = 267009;       // Проверить соединение
      btn_Uninstall.TextID = 267010;         // Удалить базу данных
      btn_Cancel.TextID = 267011;          // Отмена
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);

      // The designer sets TopMost so the dialog opens in front; clearing it here stops it from
      // staying above other windows.
      TopMost = false;

      // Lets the form paint before GetInstances runs, since the code after each Execute call reads
      // its results straight away.
      Application.DoEvents();

      // Подготовка к построению БД
      dmo = new TzSQLManager();

      // Получение списка известных MS SQL серверов
      GetInstances();
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      // Closing during a running query aborts the query and keeps the form open, so the user has
      // to close it again.
      if ((dmo != null) && (dmo.IsQueryProcessing))
      {
        dmo.AbortQuery();
        e.Cancel = true;
      }

      base.OnClosing(e);
    }

    void StartProcess(String text)
    {
      processTexts.Push(toolStripStatusLabel.Text);
      toolStripStatusLabel.Text = text;

      lockPanel.Lock();
      if (lockPanel.Locked)
      {
        gb_Instance.Enabled = false;
        gb_LoginInfo.Enabled = false;
        toolStripProgressBar.Visible = true;
        toolStripProgressBar.Value = 0;
        Application.DoEvents();
      }
    }

    void Processing()
    {
      // With Maximum 500 and Step 1 the value climbs 0, 1, … 499 and then wraps to 0, giving an
      // endless progress cycle.
      if (toolStripProgressBar.Value + 1 == toolStripProgressBar.Maximum)
        toolStripProgressBar.Value = 0;
      else
        toolStripProgressBar.Value += toolStripProgressBar.Step;
      Application.DoEvents();
    }

    void EndProcess()
    {
      // The restored text is then cleared if this call fully unlocks the form.
      if (processTexts.Count > 0) toolStripStatusLabel.Text = processTexts.Pop();
      lockPanel.Unlock();
      if (lockPanel.Unlocked)
      {
        gb_Instance.Enabled = true;
        gb_LoginInfo.Enabled = true;
        toolStripProgressBar.Visible = false;
        toolStripStatusLabel.Text = null;
      }
    }

    void GetInstances()
    {
      // Clearing the text also fires TextChanged, which disables the login group until a server is
      // chosen.
      cb_Instances.Items.Clear();
      cb_Instances.Text = String.Empty;

      // Получение списка доступных серверов 
      errorMessage = null;
      StartProcess(TzLocalization.CreateText(260013, "Get Instances"));
      // GetInstancesCore fills the instances field; the combo is filled only after EndProcess.
      dmo.Execute(GetInstancesCore, Processing, delay);
      EndProcess();
      if (errorMessage != null)
      {
        TzUtils.ShowMessage(this, TzLocTextEnum.ID264002, errorMessage, MessageBoxIcon.Warning);
        return;
      }
      foreach (InstanceInfo instance in instances)
      {
        int index = cb_Instances.Items.Add(instance);
        // Case-insensitive match; setting SelectedIndex fires SelectedIndexChanged, which runs a
        // connection test.
        if (m_Instance != null && instance.Name.ToLower() == m_Instance.ToLower())
          cb_Instances.SelectedIndex = index;
      }
    }

    void GetInstancesCore(object obj)
    {
      Boolean foundDBInfo = false;

      instances.Clear();

      foreach (String instance in dmo.ListAvailableSQLServers())
      {
        InstanceInfo instanceInfo = new InstanceInfo(instance);
        instances.Add(instanceInfo);
        // A null m_Instance compares unequal to every name, so it never sets foundDBInfo.
        if (StringComparer.OrdinalIgnoreCase.Compare(instance, m_Instance) == 0) foundDBInfo = true;
      }

      // Keeps the remembered server selectable even when the server scan does not report it.
      if (!String.IsNullOrEmpty(m_Instance) && !foundDBInfo) // добавление актуального значения из БД
        instances.Add(new InstanceInfo(m_Instance));
    }

    // Удаление БД Obbenix
    Boolean Uninstall()
    {
      // Connect shows its own warning on failure, so Uninstall just returns false.
      Connect(false);

      if (!dmo.IsConnected) return false;
      try
      {

        errorMessage = null;
        // UninstallCore reads this field rather than the text box, so it is refreshed here first.
        m_DataBase = tb_DataBase.Text.Trim();
        StartProcess(TzLocalization.GetEnumText(TzLocTextEnum.ID12640167));
        dmo.Execute(UninstallCore, Processing, delay);
        EndProcess();
        Boolean result = errorMessage == null;
        if (!result) TzUtils.ShowMessage(this, TzLocTextEnum.ID12640167, errorMessage, MessageBoxIcon.Error);

        return result;
      }
      finally
      {
        // Runs even if deletion throws, so no connection is left open.
        Disconnect();
      }
    }

    private void UninstallCore(Object obj)
    {
      // The returned text becomes errorMessage; null is treated as success.
      errorMessage = dmo.DeleteDB(m_DataBase);
    }

    // Подключиться к серверу
    void Connect(Boolean showMessage)
    {
      // Uninstall stays disabled unless this connection attempt succeeds.
      btn_Uninstall.Enabled = false;

      errorMessage = null;
      StartProcess(TzLocalization.CreateText(260015, "Connecting to Server"));
      dmo.Execute(ConnectCore, Processing, delay);
      EndProcess();

      if (errorMessage != null)
      {
        TzUtils.ShowMessage(this, TzLocTextEnum.ID264000, errorMessage, MessageBoxIcon.Warning);
        return;
      }

      if (showMessage) TzUtils.ShowMessage(this, TzLocTextEnum.ID264000, TzLocTextEnum.ID264001, MessageBoxIcon.Information);
      btn_Uninstall.Enabled = true;
      btn_Uninstall.Focus();
    }

    void ConnectCore(object obj)
    {
      // Drops any earlier connection so the current server, mode and credentials are used.
      Disconnect();
      errorMessage = dmo.Connect(Instance, SSPI, Login, Password);
    }

    void Disconnect()
    {
      if (dmo.IsConnected) dmo.Disconnect();
    }

    // События 
    private void chb_Win_CheckedChanged(object sender, EventArgs e)
    {
      if (!chb_UseSSPI.Checked)
      {
        // Switching to server login fills an empty login with "sa".
        if (tb_Login.Text.Trim() == "") tb_Login.Text = "sa";
      }
      tb_Login.Enabled = !chb_UseSSPI.Checked;
      tb_Password.Enabled = !chb_UseSSPI.Checked;
    }

    private void btn_RefreshInstances_Click(object sender, System.EventArgs e)
    {
      GetInstances();
    }

    private void btn_Test_Click(object sender, EventArgs e)
    {
      btn_Test.Enabled = false;
      try
      {
        Connect(true);
        Disconnect();
      }
      finally
      {
        btn_Test.Enabled = true;
      }
    }

    private void btn_Uninstall_Click(object sender, System.EventArgs e)
    {
      // None keeps the dialog open when uninstalling fails.
      DialogResult = DialogResult.None;
      try
      {
        // Запрет на вторичное нажание
        btn_Uninstall.Enabled = false;
        DialogResult = Uninstall() ? DialogResult.OK : DialogResult.None;
      }
      finally
      {
        // Re-enabled after both success and failure so the user can retry.
        btn_Uninstall.Enabled = true;
      }
    }

    private void cb_Instances_SelectedIndexChanged(object sender, EventArgs e)
    {
      // SelectedIndex is -1 when the text is typed or cleared, so only a picked entry triggers a
      // silent test connection that enables Uninstall on success.
      if (cb_Instances.SelectedIndex != -1)
      {
        cb_Instances.Enabled = false;
        try
        {
          Connect(false);
          Disconnect();
        }
        finally
        {
          cb_Instances.Enabled = true;
        }
      }
    }

    private void cb_Instances_TextChanged(object sender, EventArgs e)
    {
      // Credentials can only be edited once some server name is present.
      gb_LoginInfo.Enabled = !String.IsNullOrEmpty(cb_Instances.Text);
    }

    private void tb_Login_TextChanged(object sender, EventArgs e)
    {
      // An empty login switches to Windows authentication, which also disables the login and
      // password boxes.
      if (tb_Login.Text.Trim() == "") // принудительная установка SSPI режима
        chb_UseSSPI.Checked = true;
    }

    private void btn_Cancel_Click(object sender, System.EventArgs e)
    {
      // Goes through OnClosing, which refuses to close while a query is running.
      Close();
    }
  }
}
