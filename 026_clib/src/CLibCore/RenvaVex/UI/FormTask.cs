/*
 * Edits an automation task in a dialog: its name, frequency, value date, client selection and
 * fiscal year, plus setup pages supplied by the task's action setup. Init must run before the form
 * is shown. It copies the task into the controls, builds the setup pages, and subscribes to
 * SelectedItemChanged only at its end. The client and fiscal year handlers write into _task as
 * soon as the user changes them. Name, value date, frequency and user name are written only when
 * OK passes validation. RefreshControls keeps the client caption and the fiscal year controls in
 * step with the combo's custom, all or single-client mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using TelbeNix;
using PelvaTor;
using PelriDor;
using DradaVel;
using IxtaVik;

namespace RenvaVex
{
  public partial class FormTask : TzForm
  {
    public FormTask()
    {
      InitializeComponent();
    }

    private AutomationTask _task;
    private TzBaseClientManager _manager;
    private IAutomationActionSetup _actionSetup;
    private List<TzFiscalYearDataRow> _fiscalYears;
    private List<string> _dbs;
    private SetupHelper _setupHelper;
    /// <summary>
    /// Holds every node and panel pair that FillSetupTree added, so the next rebuild removes only
    /// those pages and leaves the designer's "General" node in place.
    /// </summary>
    private List<KeyValuePair<TreeNode, ScrollableControl>> _setupPages = new List<KeyValuePair<TreeNode, ScrollableControl>>();

    /// <summary>
    /// Runs after Init, so the tree already holds the setup pages when the first one is selected.
    /// </summary>
    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      treeViewPanel.SelectFirst();
      tb_Name.Focus();
    }
    protected override void Localization()
    {
      base.Localization();
      this.btn_OK.TextID = 520000;
      this.btnCancel.TextID = 520001;
      this.lblFiscalYear.TextID = 307020;
      this.lbl_Name.TextID = 307022;
      this.lbl_frequency.TextID = 307023;
      this.TextID = 307019;
    }

    /// <summary>
    /// _task and _task.Settings must be non-null, since both are read without checks.
    /// </summary>
    public void Init(AutomationTask task, TzBaseClientManager manager, string clientName, string userName, List<Client> clients, List<TzFiscalYearDataRow> fiscalYears, List<string> dbs)
    {
      _task = task;
      _userName = userName;
      _manager = manager;
      _fiscalYears = fiscalYears;
      _dbs = dbs;

      tb_Name.Text = _task.Name;

      cmb_Frequency.DisplayMember = "Name";
      foreach (TaskFrequency frequency in Enum.GetValues(typeof(TaskFrequency)))
      {
        FrequencyResolver fr = AutomationHelper.GetFrequencyAttribute(frequency);
        this.cmb_Frequency.Items.Add(fr);

        // If no enum value matches _task.Frequency, nothing is selected and the DateFormat read
        // just below has no item to read from.
        if (_task.Frequency == fr.Frequency)
          this.cmb_Frequency.SelectedItem = fr;
      }
      string dateFormat = (this.cmb_Frequency.SelectedItem as FrequencyResolver).DateFormat;
      dateValueDate.Visible = !string.IsNullOrWhiteSpace(dateFormat);
      dateValueDate.Format = DateTimePickerFormat.Custom;
      dateValueDate.CustomFormat = dateFormat;
      // An unset task date lies below the picker's MinDate and would be rejected, so it is raised
      // to MinDate.
      dateValueDate.Value = _task.ValueDate < dateValueDate.MinDate ? dateValueDate.MinDate : _task.ValueDate;

      _actionSetup = GetActionSetup(_task);

      this.ts_Info.Visible = false;
      this.progressBar.Visible = false;

      _setupHelper = new SetupHelper(this.toolBar, this.ts_Info, this.progressBar);

      this.cmb_Clients.IsMultiClient = task.Settings.MultiClientDependent;
      this.cmb_Clients.Clients = clients;
      // A non-empty Clients list takes precedence over IsAllClients, which takes precedence over a
      // single ClientName. Each combo item's selected flag is set from a name set, so a name that
      // appears twice is matched once.
      if (_task.Clients?.Count > 0)
      {
        List<Client> cc = new List<Client>();
        HashSet<string> set = new HashSet<string>();
        foreach (string name in _task.Clients)
          set.Add(name);

        foreach (Client c in this.cmb_Clients.Items)
        {
          bool isClientSelected = set.Contains(c.Name);
          c[TzClientFrnFilter.Wo_AutomationClientSelected].Value = isClientSelected;
          if (isClientSelected)
            cc.Add(c);
        }

        cmb_Clients.IsCustom = true;
      }
      else if (_task.IsAllClients)
      {
        foreach (Client c in this.cmb_Clients.Items)
          c[TzClientFrnFilter.Wo_AutomationClientSelected].Value = true;
        cmb_Clients.IsAll = true;
      }
      else if (!string.IsNullOrWhiteSpace(_task.ClientName))
      {
        foreach (Client c in this.cmb_Clients.Items)
        {
          if (c.Name == _task.ClientName)
          {
            // Selecting the item raises cmb_Clients_SelectedIndexChanged, which fills the fiscal
            // year list. Because the names already match, clientChanged is false there and the
            // setup tree is not built until the call below.
            this.cmb_Clients.SelectedItem = c;
            break;
          }
        }
      }

      if (_actionSetup != null)
        FillSetupTree(_actionSetup.Setup(_task, _task.Settings, _manager, _dbs, _setupHelper));

      // The toolbar appears only for client-dependent tasks and only when the manager reports a
      // system login.
      this.toolBar.Visible = _task.Settings.ClientDependent && manager.IsSysLogin;

      RefreshControls();

      // Subscribed last so that selections made while loading the task are not passed to the
      // action setup as client changes.
      this.cmb_Clients.SelectedItemChanged += cmb_Clients_SelectedItemChanged;
    }

    IAutomationActionSetup GetActionSetup(AutomationTask task)
    {
      return AutomationHelper.GetSetupFromSettings(task.Settings) as IAutomationActionSetup;
    }

    /// <summary>
    /// With exactly one control, the tree is hidden and the General panel is moved straight into
    /// panelContent to host that control. Otherwise each entry becomes a tree page. An empty
    /// dictionary only clears the pages added earlier.
    /// </summary>
    void FillSetupTree(Dictionary<string, Control> setupControls)
    {
      if (setupControls.Count == 1)
      {
        this.panelContent.Controls.Clear();
        this.panelContent.Controls.Add(this.generalSettings);
        this.treeViewPanel.Visible = false;
        Control ctrl = setupControls.First().Value;
        this.panelGeneralContent.Controls.Clear();
        this.panelGeneralContent.Controls.Add(ctrl);
        ctrl.Dock = DockStyle.Fill;
      }
      else
      {
        this.treeViewPanel.Visible = true;
        foreach (KeyValuePair<TreeNode, ScrollableControl> page in _setupPages)
        {
          this.treeViewPanel.Nodes.Remove(page.Key);
          this.treeViewPanel.Panels.Remove(page.Value);
        }
        _setupPages.Clear();
        foreach (string name in setupControls.Keys)
        {
          ScrollableControl sc = null;
          Control ctrl = setupControls[name];
          
          // A control that cannot scroll is wrapped in a new Panel. The panel gets a GUID name
          // because the node below takes its Name from the panel, which keeps each pairing unique.
          if (!(ctrl is ScrollableControl))
          {
            sc = new Panel();
            sc.Name = System.Guid.NewGuid().ToString();
            sc.Controls.Add(ctrl);
          }
          else
            sc = ctrl as ScrollableControl;

          TreeNode node = new TreeNode(name);
          node.Text = name;
          node.Name = sc.Name;
         
          this.treeViewPanel.Nodes.Add(node);
          this.treeViewPanel.Panels.Add(sc);
          _setupPages.Add(new KeyValuePair<TreeNode, ScrollableControl>(node, sc));
        }
      }
    }

    /// <summary>
    /// The fiscal year picker is shown only in single-client mode. In custom mode the caption
    /// counts the flagged clients; for example, three flagged clients give "3 " followed by the
    /// localized clients text.
    /// </summary>
    void RefreshControls()
    {
      bool clientSelected = _task.Settings.ClientDependent;

      this.tsb_Client.Visible = clientSelected;
      this.cmb_Clients.Visible = clientSelected;

      this.lblFiscalYear.Visible = false;
      this.cmb_FiscalYear.Visible = false;

      if (clientSelected)
      {
        if (cmb_Clients.IsCustom)
        {
          this.tsb_Client.Text = string.Format("{0} {1}", cmb_Clients.Clients.Where(c => c[TzClientFrnFilter.Wo_AutomationClientSelected].BooleanValue).Count(), TzLocalization.Localize("ID_CLIENTS"));
        }
        else if (cmb_Clients.IsAll)
        {
          this.tsb_Client.Text = TzLocalization.Localize("ID_ALL_CLIENTS");
        }
        else
        {
          this.tsb_Client.Text = TzLocalization.Localize("ID_CLIENTS");
          this.lblFiscalYear.Visible = this.cmb_FiscalYear.Visible = true;
        }
      }
    }

    /// <summary>
    /// Both checks run before showing anything, and their messages are joined on separate lines.
    /// CanSave sees _task as the combo handlers left it, before the name, date and frequency below
    /// are copied in.
    /// </summary>
    private void btn_OK_Click(object sender, EventArgs e)
    {
      string message = null;
      if (string.IsNullOrEmpty(tb_Name.Text))
        message = TzLocalization.CreateText(307018, "You must specify task name");

      string check = this._actionSetup?.CanSave(this._task);
      if (check != null)
      {
        message = message == null ? check : message + Environment.NewLine + check;
      }

      if (message != null)
      {
        MessageBox.Show(this, message, TzLocalization.CreateText(307017, "Edit Task"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        tb_Name.Focus();
        return;
      }

      _task.Name = tb_Name.Text;
      _task.ValueDate = dateValueDate.Value;
      _task.Frequency = (this.cmb_Frequency.SelectedItem as FrequencyResolver).Frequency;
      _task.UserName = _userName;

      // Setting DialogResult closes the dialog. Cancel does not undo the client and fiscal year
      // values already written into _task.
      this.DialogResult = DialogResult.OK;
    }

    private void cmb_Frequency_SelectedIndexChanged(object sender, EventArgs e)
    {
      // An index of -1 means nothing is selected, so there is no resolver to read a date format
      // from.
      if (this.cmb_Frequency.SelectedIndex == -1)
      {
        this.dateValueDate.Visible = false;
        return;
      }
      string dateFormat = (this.cmb_Frequency.SelectedItem as FrequencyResolver).DateFormat;
      this.dateValueDate.Visible = !string.IsNullOrWhiteSpace(dateFormat);
      this.dateValueDate.CustomFormat = dateFormat;
    }

    private void cmb_Clients_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Clients and IsAllClients are reset first, so each branch below sets only its own mode.
      this._task.Clients = new List<string>();
      this._task.IsAllClients = false;
      if (this.cmb_Clients.SelectedIndex != -1)
      {
        if (this.cmb_Clients.IsCustom)
        {
          this._task.ClientName = string.Empty;
          this._task.Clients.AddRange(this.cmb_Clients.Clients.Where(c => c[TzClientFrnFilter.Wo_AutomationClientSelected].BooleanValue).Select(c => c.Name));
        }
        else if (this.cmb_Clients.IsAll)
        {
          this._task.ClientName = string.Empty;
          this._task.IsAllClients = true;
        }
        else
        {
          Client selectedClient = this.cmb_Clients.SelectedItem as Client;

          bool clientChanged = this._task.ClientName != selectedClient.Name;
          this._task.ClientName = selectedClient.Name;

          this.cmb_FiscalYear.Items.Clear();
          // The client's fiscal years are matched by GUID and ordered by start date. A localized
          // "last fiscal year" text entry is appended after them and is selected when the task's
          // stored name matches none of them.
          List<TzFiscalYearDataRow> fiscalYears = this._fiscalYears.Where(fy => fy[TzFiscalYearFrnFilter.Acc_Client_GUID].GuidValue == selectedClient.GUID)
              .OrderBy(fy => fy[TzFiscalYearFilter.Acc_FromDate].DateValue).ToList();

          TzFiscalYearDataRow selectedFiscalYear = null;
          foreach (TzFiscalYearDataRow fiscalYear in fiscalYears)
          {
            if (!string.IsNullOrWhiteSpace(this._task.FiscalYearName) && this._task.FiscalYearName == fiscalYear[TzFiscalYearFilter.Acc_FiscalYear_Name].StringTrimValue)
            {
              selectedFiscalYear = fiscalYear;
            }
            this.cmb_FiscalYear.Items.Add(fiscalYear);
          }
          this.cmb_FiscalYear.Items.Add(TzLocalization.Localize("ID_LAST_FY"));

          if (selectedFiscalYear == null)
            this.cmb_FiscalYear.SelectedIndex = this.cmb_FiscalYear.Items.Count - 1;
          else
            this.cmb_FiscalYear.SelectedItem = selectedFiscalYear;

          // The setup pages are rebuilt only when the single client actually changed, since they
          // are built against the task's current client.
          if (clientChanged && _actionSetup != null)
            FillSetupTree(_actionSetup.Setup(_task, _task.Settings, _manager, _dbs, _setupHelper));
        }
      }
      else
        this._task.ClientName = string.Empty;

      //refresh controls
      RefreshControls();
    }


    private void cmb_FiscalYear_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Choosing the appended "last fiscal year" text, or having no selection, stores a null
      // fiscal year name.
      if (this.cmb_FiscalYear.SelectedIndex != -1 && this.cmb_FiscalYear.SelectedItem is TzFiscalYearDataRow)
        this._task.FiscalYearName = (this.cmb_FiscalYear.SelectedItem as TzFiscalYearDataRow)[TzFiscalYearFilter.Acc_FiscalYear_Name].StringTrimValue;
      else
        this._task.FiscalYearName = null;
    }

    /// <summary>
    /// After the client list dialog closes, the caption is refreshed to reflect the new custom or
    /// all state.
    /// </summary>
    private void tsb_Select_Click(object sender, EventArgs e)
    {
      cmb_Clients.ShowClients();
      RefreshControls();
    }

    private void cmb_Clients_SelectedItemChanged(object sender, EventArgs e)
    {
      // Only setups that implement the listening interface are told, and they receive the combo's
      // display text.
      if (this._actionSetup is IClientChangedAutomationActionSetup clientListeningActionSetup)
        clientListeningActionSetup.ClientChanged(this.cmb_Clients.Text);
    }
  }
}
