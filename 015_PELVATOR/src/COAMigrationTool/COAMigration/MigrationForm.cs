/*
 * Runs a wizard for migrating a client's chart of accounts (COA). The option page chooses between
 * editing a migration file and applying one, and the COA page loads clients and their COAs through
 * Manager. The create page fills a MigrationGrid from the chosen COA and the chosen file, and the
 * migration page previews the result in a tree before saving the file or sending it to the server.
 * The grid field is shared state that the later pages read, and the file path is loaded from
 * LocConfig on show and written back on close.
 */
using System;
using System.IO;
using System.Windows.Forms;
using PelvaTor;
using IxtaVik;
using PelriDor;
using DradaVel;

namespace COAMigrationTool
{
  public partial class MigrationForm : TzForm
  {
    /// <summary>
    /// Replaced by a new grid each time the create page is entered with Next; the preview and
    /// finish handlers use it without a null check, so they rely on that page having been shown
    /// first.
    /// </summary>
    private MigrationGrid grid;
    /// <summary>
    /// Used without a null check for error texts, the client and COA lists, and server queries, so
    /// it must be assigned before the COA page is shown.
    /// </summary>
    public TzClient Manager { get; set; }

    public MigrationForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Manager turns the error code into display text.
    /// </summary>
    private void ShowErrorMessage(string caption, TzCommandError err)
    {
      String msg = Manager.GetErrorMessage(err);
      MessageBox.Show(this, msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    /// <summary>
    /// Both path boxes start from the same stored path, or stay empty when there is no LocConfig.
    /// </summary>
    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      string msg = string.Empty;
      if (TzClient.LocConfig != null)
        msg = TzClient.LocConfig.CoaMigrationFilePath;

      tbCreateMigrationFilePath.Text = msg;
      tbMigrationFilePath.Text = msg;
      
    }

    /// <summary>
    /// Stores the path of whichever option is selected, so the next run starts from it; clearing
    /// panelNewMigration then removes the grid from the form.
    /// </summary>
    protected override void OnClosed(EventArgs e)
    {

      if (TzClient.LocConfig != null)
      {
        if (rb_NewMigrationFile.Checked)
          TzClient.LocConfig.CoaMigrationFilePath = tbCreateMigrationFilePath.Text;
        else
          TzClient.LocConfig.CoaMigrationFilePath = tbMigrationFilePath.Text;
      }
     
      panelNewMigration.Controls.Clear();
      base.OnClosed(e);
    }
    protected override void Localization()
    {
      base.Localization();
      TextID = 309080;

      rb_NewMigrationFile.TextID = 309081;
      rb_UseMigrationFile.TextID = 309082;
      tb_Info.Text = TzLocalization.CreateText(309083, "Please choose your Option");
      textBox1.Text = TzLocalization.CreateText(309084, "Please choose client to migrate and COA");
      textBox2.Text = TzLocalization.CreateText(309085, "Call context menu to choose migration action");
      textBox3.Text = TzLocalization.CreateText(309086, "Preview migrated COA.");

      lblClient.TextID = 309087;
      lblCOA.TextID = 309088;
    }



    /// <summary>
    /// Shared by both "..." buttons; the checked radio button decides which path box seeds the
    /// dialog and receives the result, and only OK changes it.
    /// </summary>
    private void btnMigrationFileDialog_Click(object sender, EventArgs e)
    {
      using (OpenFileDialog dlg = new OpenFileDialog())
      {
        TextBox tb;
        if (rb_NewMigrationFile.Checked)
          tb = tbCreateMigrationFilePath;
        else
          tb = tbMigrationFilePath;

        if (!String.IsNullOrEmpty(tb.Text))
          dlg.InitialDirectory = Path.GetDirectoryName(tb.Text);

        dlg.DefaultExt = ".xml";
        dlg.FileName = Path.GetFileName(tb.Text);
        dlg.Filter = "COA Migration file|*.xml";
        if (dlg.ShowDialog() == DialogResult.OK)
        {
          tb.Text = dlg.FileName;
          
        }
      }
    }

    /// <summary>
    /// SetGlobalClient must succeed before the balances cache is reset and LoadCOATree runs, so
    /// that Manager.COAs reflects the new client; after any failure the COA list stays empty.
    /// Selecting the first COA raises cbCOAs_SelectedIndexChanged, which builds the preview.
    /// </summary>
    private void cbClients_SelectedIndexChanged(object sender, EventArgs e)
    {
      cbCOAs.Items.Clear();
      Client c = cbClients.SelectedItem == null ? null : (cbClients.SelectedItem as Client);
      if (c == null) return;

      TzCommandError err = TzCommandError.None;
      err = Manager.SetGlobalClient(c);
      if (err != TzCommandError.None)
      {
        ShowErrorMessage(TzLocalization.CreateText(309089, "Set client"), err);
        return;
      }
        
      Manager.ResetBalancesCache();
      err = Manager.LoadCOATree();
      if (err != TzCommandError.None)
      { 
        ShowErrorMessage(TzLocalization.CreateText(309090, "Load COA Tree"), err);
        return;
      }

      foreach (var coa in Manager.COAs)
        cbCOAs.Items.Add(coa);

      if (cbCOAs.Items.Count > 0)
        cbCOAs.SelectedIndex = 0;
    }

    /// <summary>
    /// Next is enabled only while a COA is selected, and a new preview tree replaces the old one in
    /// panelCOA.
    /// </summary>
    private void cbCOAs_SelectedIndexChanged(object sender, EventArgs e)
    {

      COA coa = cbCOAs.SelectedItem as COA;
      wizard.NextEnabled = coa != null;
      
      COATree t = new COATree();
      t.Build(coa, false);
      t.Dock = DockStyle.Fill;
      panelCOA.Controls.Clear();
      panelCOA.Controls.Add(t);
    }

    /// <summary>
    /// Shows the create-path panel in place of the apply-path panel, and resets the finish flag so
    /// the wizard redraws its buttons.
    /// </summary>
    private void rb_NewMigrationFile_CheckedChanged(object sender, EventArgs e)
    {
      pageChooseOption.IsFinishPage = false;
      wizard.RefreshPage();
      panelPath.Visible = false;
      panelPathCreate.Visible = true;
    }

    /// <summary>
    /// Mirror of rb_NewMigrationFile_CheckedChanged: shows the apply-path panel in place of the
    /// create-path panel.
    /// </summary>
    private void rb_UseMigrationFile_CheckedChanged(object sender, EventArgs e)
    {
      pageChooseOption.IsFinishPage = false;
      wizard.RefreshPage();
      panelPath.Visible = true;
      panelPathCreate.Visible = false;
    }

    private void rbCloseTool_CheckedChanged(object sender, EventArgs e)
    {
      panelPath.Visible = false;
      pageChooseOption.IsFinishPage = true;
      wizard.RefreshPage();
    }

    /// <summary>
    /// Wired to pageCreateMigration's ShowFromNext. If the selected COA's items fail CheckItems,
    /// the wizard returns to the COA page without adding a grid; otherwise the grid is filled from
    /// the COA, then loaded from the selected option's file. The Next caption becomes "Preview"
    /// until a close handler restores it.
    /// </summary>
    private void pageCOAs_ShowFromNext(object sender, EventArgs e)
    {
      panelNewMigration.Controls.Clear();
      grid = new MigrationGrid();
      grid.Dock = DockStyle.Fill;
      COA coa = cbCOAs.SelectedItem as COA;
      if(grid.CheckItems(coa.TreeItems) == false)
      {
        wizard.NextTo(pageChooseCOA);
        return;
      }

      grid.FillData(coa);
      panelNewMigration.Controls.Add(grid);
      if (rb_UseMigrationFile.Checked)
        grid.LoadMigrationFile(tbMigrationFilePath.Text);

      if (rb_NewMigrationFile.Checked)
        grid.LoadMigrationFile(tbCreateMigrationFilePath.Text);
      wizard.SetNextCaption(TzLocalization.CreateText(309093, "Preview"));
    }

    /// <summary>
    /// Next stays off until a COA is selected. The client whose ID matches Manager.Client is
    /// preselected, or else the first one; setting the selection fires
    /// cbClients_SelectedIndexChanged, which loads that client's COAs.
    /// </summary>
    private void pageChooseCOA_ShowFromNext(object sender, EventArgs e)
    {
      wizard.NextEnabled = false;
      cbClients.Items.Clear();
      Client toSelect = null;
      foreach (var c in Manager.Clients)
      {
        if (c.ID == Manager.Client.ID)
          toSelect = c;
        cbClients.Items.Add(c);
      }

      if (toSelect != null)
      {
        cbClients.SelectedItem = toSelect;
        return;
      }

      if (cbClients.Items.Count > 0)
        cbClients.SelectedIndex = 0;
    }

    private void pageChooseOption_ShowFromNext(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// The preview tree is built from the grid's migrated COA, then the grid marks the changed
    /// items; the finish caption reads "Save" or "Migrate" depending on the option.
    /// </summary>
    private void pageMigration_ShowFromNext(object sender, EventArgs e)
    {
      coaTree.Build(grid.COAMigration, true);
      grid.MarkItems(coaTree);

      if (rb_NewMigrationFile.Checked)
        wizard.SetFinishCaption(TzLocalization.CreateText(309091, "Save"));
      else
        wizard.SetFinishCaption(TzLocalization.CreateText(309092, "Migrate"));
    }

    private void pageFinish_ShowFromNext(object sender, EventArgs e)
    {
      wizard.BackEnabled = false;
    }

    /// <summary>
    /// Undoes the caption set in pageMigration_ShowFromNext.
    /// </summary>
    private void pageMigration_CloseFromBack(object sender, PageEventArgs e)
    {
      wizard.RestoreFinishCaption();
    }

    private void pageMigration_CloseFromNext(object sender, PageEventArgs e)
    {
      wizard.RestoreFinishCaption();
    }

    private void pageMigration_BeforeCloseFromNext(object sender, PageEventArgs e)
    {
      // Cancelling first keeps the wizard from leaving the page by itself; each branch below
      // either stays on the page or moves to a page on its own.
      e.Cancel = true;
      
      
      if (rb_NewMigrationFile.Checked)
      {
        String msg = tbCreateMigrationFilePath.Text;
        using (SaveFileDialog dlg = new SaveFileDialog())
        {

          if (!String.IsNullOrEmpty(msg))
            dlg.InitialDirectory = Path.GetDirectoryName(msg);
          dlg.FileName = Path.GetFileName(msg);
          dlg.DefaultExt = ".xml";
          dlg.Filter = "COA Migration file|*.xml";
          if (dlg.ShowDialog(this) != DialogResult.OK)
            return;
          
          // The saved path is copied to the apply-path box and "Perform Migration" is checked, so
          // the file just saved is ready to be applied.
          msg = dlg.FileName;
          tbMigrationFilePath.Text = msg;

          grid.SaveMigrationFile(msg);
        }
        wizard.ActivatePage(pageChooseOption);
        rb_UseMigrationFile.Checked = true;
      }
      else if (MessageBox.Show(this, TzLocalization.CreateToolTipText(309094, "Do you really want to perform migration?{x}Please verify, if all required steps have taken place as described in Obbenix Help - preconditions to migration"),
        TzLocalization.CreateText(309094, "COA Migration"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
      {
        using (TzQuery q = new TzQuery(TzCommand.ClientConfigMigrateCOAFromFile))
        {
          // The grid reaches the query's DataSet through a temporary XML file, which is deleted
          // right after it is read.
          string tempPath = TzTypesSettings.GetTempFileName(false);
          grid.SaveMigrationFile(tempPath);
          q.DS.ReadXml(tempPath);
          TzUtils.DeleteFile(tempPath,false);

          // An extra one-row table sends the selected COA's ID along with the migration tables.
          var t = q.DS.Tables.Add("Settings");
          t.Columns.Add("coaFID", typeof(int));
          var row = t.NewRow();
          row["coaFID"] = (cbCOAs.SelectedItem as COA).ID;
          t.Rows.Add(row);

          using (TzQuery result = Manager.ProcessQuery(q))
          {
            // On a server error, the message is shown and the wizard stays on the preview page.
            if (result.Result != TzCommandError.None)
            {
              ShowErrorMessage(TzLocalization.CreateText(309094, "COA Migration"), result.Result);
              return;
            }
          }
        }

        MessageBox.Show(this, TzLocalization.CreateToolTipText(309095, "COA Migration successfull"),
          TzLocalization.CreateText(309095, "COA Migration"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        wizard.ActivatePage(pageChooseOption);
      }
      else
        e.Cancel = true;
    }

    /// <summary>
    /// Undoes the "Preview" caption set in pageCOAs_ShowFromNext or
    /// pageCreateMigration_ShowFromBack.
    /// </summary>
    private void pageCreateMigration_CloseFromBack(object sender, PageEventArgs e)
    {
      wizard.RestoreNextCaption();
    }

    private void pageCreateMigration_CloseFromNext(object sender, PageEventArgs e)
    {
      wizard.RestoreNextCaption();
    }

    /// <summary>
    /// Returning from the preview page sets the caption again, since leaving this page restored it.
    /// </summary>
    private void pageCreateMigration_ShowFromBack(object sender, EventArgs e)
    {
      wizard.SetNextCaption(TzLocalization.CreateText(309093, "Preview"));
    }

    private void pageCreateMigration_BeforeCloseFromNext(object sender, PageEventArgs e)
    {
      // Validates the grid's current state and keeps the user on the page when validation fails.
      if (!grid.CheckItems())
        e.Cancel = true;
    }
  }
}
