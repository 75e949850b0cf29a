/*
 * Shows one account's postings in a read-only grid, inside a form that is hidden rather than
 * closed so the same instance is reused. A caller passes an account row to the public GetPostings,
 * which asks for either all postings or only the last ones, depending on which radio button is
 * checked. The radio buttons send the same request again. The query carries a Search table holding
 * the account ID and a row limit. Its reply comes back on the UI synchronization context, and the
 * grid is filled with the returned data or with one text row describing the error.
 */
namespace PelvaTor
{
  using System;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Windows.Forms;
  using IxtaVik;
  using PelriDor;
  using System.Threading.Tasks;

  public class TzFormTransactionAccounts : TzForm
  {
    public const int waitDelay = 500;
    public const int sleepDelay = 0;
    private TzGridReadOnlyMoneyTransaction grid;
    private Panel panelControls;
    private TzRadioButton rb_Last;
    private TzRadioButton rb_All;
    private TzClientManager netClient;

    /// <summary>
    /// An ID of -1 means no account: the caption stays plain and no query is sent.
    /// </summary>
    private TzDataRow account = new TzAccountDataRow();

    public TzTransactionForm TransactionForm { get => grid.TransactionForm;
      set => grid.TransactionForm = value; }

    public TzFormTransactionAccounts()
    {
    }

    protected override void InitForm()
    {
      base.InitForm();
      
      InitializeComponent();

      IsGenerateCloseEvent = false;
      // Replaces the view mode set inside InitializeComponent, so it must come after that call.
      grid.ViewMode = TzMoneyTransactionGridMode.TransactionAccountForm;
      netClient = TzClient.Manager;
      _ = netClient;
    }

    protected override void DoneForm()
    {
      base.DoneForm();
      
      if (netClient != null)
      {
        // Removes this form's registrations from the shared client manager before the reference is
        // dropped.
        netClient.UnregisterCallbacks(this);
        netClient = null;
      }
    }

    protected override void Localization()
    {
      base.Localization();

      TextID = 100065;

      this.rb_All.TextID = 100068;
      this.rb_Last.TextID = 100069;
    }


    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      SetCaption();
    }

    protected override void OnClosing(CancelEventArgs e)
    {
      base.OnClosing(e);

      // Cancelling and hiding keeps the instance for the next GetPostings call; the grid is saved
      // and emptied so the next show starts blank.
      e.Cancel = true;
      Hide();

      this.Text = TzLocalization.CreateText(100065, "Account Postings");
      grid.SaveConfig();
      grid.SetDataSource("", null);
    }

    private void SetCaption()
    {
      if (account.ID != -1)
        this.Text = TzLocalization.CreateText(100065, "Account Postings") + ": " 
          + account[TzAccountFrnFilter.LongDesignation].StringValue + " - " 
          + account[TzAccountFrnFilter.FirstName].StringValue;
      else
        this.Text = TzLocalization.CreateText(100065, "Account Postings");
    }

    private void GetPostings(bool isAll)
    {
      SetCaption();
      // Clears the previous rows first, so they are gone while the new request runs or if its
      // reply is dropped.
      grid.SetDataSource("", null);

      if (!this.Visible)
        this.Show();

      if (account.ID == -1)
        return;
      
      var query = new TzQuery(this, TzCommand.GetAccountPostings);
      {
        DataTable dtSearch = query.DS.Tables.Add("Search");

        dtSearch.Columns.Add("accountID", typeof(int));
        dtSearch.Columns.Add("topValue", typeof(int));

        DataRow searchRow = dtSearch.NewRow();

        searchRow["accountID"] = account.ID;
        // All sends 0; Last sends the configured count, e.g. a setting of 50 sends 50.
        searchRow["topValue"] = isAll ? 0 : TzClient.ClientSettings.CountLastTransactions;

        dtSearch.Rows.Add(searchRow);
      
        // The continuation runs on the context captured here, so this method must be called on the
        // UI thread and the grid is filled from that thread.
        netClient.TaskQuery(query, new TzQueryExecuteOptions() { withInvoke = false })
          .ContinueWith(t => Manager_OnSystemGetAccountPostings(t.Result),
            TaskScheduler.FromCurrentSynchronizationContext());
      }
    }

    public void GetPostings(TzDataRow account)
    {
      this.account = new TzDataRow(account);

      GetPostings(rb_All.Checked);
    }

    private void rb_All_CheckedChanged(object sender, System.EventArgs e)
    {
      // CheckedChanged also fires when a button is unchecked, so only the newly checked button
      // queries; otherwise each switch would send two requests.
      if (rb_All.Checked)
        GetPostings(true);
    }

    private void rb_Last_CheckedChanged(object sender, System.EventArgs e)
    {
      if (rb_Last.Checked)
        GetPostings(false);
    }

    private class WorkData
    {
      public int topValue;
      public int accountID = -1;

      public WorkData() { }

      public WorkData(int topValue, int accountID)
      {
        this.topValue = topValue;
        this.accountID = accountID;
      }
    }

    private void Manager_OnSystemGetAccountPostings(TzQuery query)
    {
      // A reply that arrives after the form was hidden is dropped, which keeps the grid empty as
      // OnClosing left it.
      if (!this.Visible || query == null || query.IsDisposed) 
        return;

      DataSet ds = null;
      if (query.Result != TzCommandError.NoError)
      {
        ds = new DataSet();
        TzDataRow row = new TzPostingDataRow();
        // On error the grid shows a single text posting holding the localized error instead of
        // data.
        row[TzPostingFilter.Text].Value = TzLocalization.GetEnumText(query.Result, false);
        row[TzPostingFrnFilter.PostingIsText].Value = true;
        ds.Tables.Add(row.ExportToFullDataTable());
      }
      else
      {
        var dt = query.DS.Tables["Search"];
        if (dt != null && dt.Rows.Count > 0)
        {
          // Without the Search table and its accountID column, ds stays null and the grid stays as
          // GetPostings cleared it.
          if (dt.Columns.Contains("accountID"))
          {
            int accountID = (int)dt.Rows[0]["accountID"];
            ds = query.DS;
          }
        }
      }

      if (ds != null)
      {
        grid.Fill(ds);
      }
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ComponentResourceManager resources = new System.Resources.ComponentResourceManager(typeof(TzFormTransactionAccounts));
      this.grid = new PelvaTor.TzGridReadOnlyMoneyTransaction();
      this.panelControls = new System.Windows.Forms.Panel();
      this.rb_All = new PelriDor.TzRadioButton();
      this.rb_Last = new PelriDor.TzRadioButton();
      this.panelControls.SuspendLayout();
      this.SuspendLayout();
      // 
      // grid
      // 
      this.grid.AllowDelete = true;
      this.grid.AllowDrop = true;
      this.grid.AllowMultiSelect = true;
      this.grid.BackColor = System.Drawing.Color.White;
      this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.grid.ColumnBackColor = System.Drawing.Color.LightGray;
      this.grid.ConfirmDelete = true;
      this.grid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grid.LineColor = System.Drawing.Color.LightGray;
      this.grid.Location = new System.Drawing.Point(0, 36);
      this.grid.Name = "AccountDetailsGrid";
      this.grid.ShowExportExcel = true;
      this.grid.Size = new System.Drawing.Size(826, 339);
      this.grid.Sortable = true;
      this.grid.TabIndex = 0;
      this.grid.TopValue = 0;
      this.grid.UnFocusedSelectedColor = System.Drawing.Color.Gray;
      this.grid.ViewMode = PelvaTor.TzMoneyTransactionGridMode.Mode;
      // 
      // panelControls
      // 
      this.panelControls.Controls.Add(this.rb_Last);
      this.panelControls.Controls.Add(this.rb_All);
      this.panelControls.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelControls.Location = new System.Drawing.Point(0, 0);
      this.panelControls.Name = "panelControls";
      this.panelControls.Size = new System.Drawing.Size(826, 36);
      this.panelControls.TabIndex = 1;
      // 
      // rb_All
      // 
      this.rb_All.Location = new System.Drawing.Point(8, 2);
      this.rb_All.Name = "rb_All";
      this.rb_All.Size = new System.Drawing.Size(160, 32);
      this.rb_All.TabIndex = 0;
      this.rb_All.TabStop = true;
      this.rb_All.Text = "All Postings";
      this.rb_All.TextID = 0;
      this.rb_All.UseVisualStyleBackColor = true;
      this.rb_All.CheckedChanged += new System.EventHandler(this.rb_All_CheckedChanged);
      // 
      // rb_Last
      // 
      this.rb_Last.Location = new System.Drawing.Point(180, 2);
      this.rb_Last.Name = "rb_Last";
      this.rb_Last.Size = new System.Drawing.Size(160, 32);
      this.rb_Last.TabIndex = 1;
      this.rb_Last.TabStop = true;
      this.rb_Last.Text = "Last Postings";
      this.rb_Last.TextID = 0;
      this.rb_Last.UseVisualStyleBackColor = true;
      this.rb_Last.Checked = true;
      this.rb_Last.CheckedChanged += new System.EventHandler(this.rb_Last_CheckedChanged);
      // 
      // TzFormTransactionAccounts
      // 
      this.ClientSize = new System.Drawing.Size(826, 375);
      this.Controls.Add(this.grid);
      this.Controls.Add(this.panelControls);
      this.Name = "TzFormTransactionAccounts";
      this.ShowInTaskbar = false;
      this.Text = "Account Postings";
      this.panelControls.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
