/*
 * Shows the localization languages in an editable grid and keeps the server in step with it.
 * InitMode builds the grid, wires its events and fills it through GetLanguages, which F5 also
 * reruns. Each grid row holds the server's TzDataRow in its Tag. GetLanguages and the create
 * handler set that Tag, and the edit and delete handlers read its primary key, so every row must
 * have come through one of those two paths. Create, edit and delete each send a "Global" table in
 * a query. On success they reload the localization form and raise events from the reply; on
 * failure they cancel the grid change and show the server's message.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using IxtaVik;
using PelvaTor;
using PelvaTor.Navigator;
using PelriDor;

namespace MivaVan.Action.Language
{
  /// <summary>
  /// Category NavPane
  /// </summary>
  public class NavPane : UIPaneItem
  {
    //---------- Objects ------------------------------------------------------
    TzGrid dg_Language;

    /// <summary>
    /// Initializes a new instance of the NavPane class.
    /// </summary>
    /// <param name="ui">UI.</param>
    public NavPane(UI ui) : base(ui) { }

    protected override void InitMode()
    {
      base.InitMode();
      //---------- Create DataPane --------------------------------------------
      ui.DataCaption = "Localization Languages";

      dg_Language = new TzGrid();
      dg_Language.Size = ui.DataPaneSize;
      dg_Language.Dock = DockStyle.Fill;
      // Lets the user type a new row, which dg_Language_BeforeRowCreated then sends to the server.
      dg_Language.CanAddNewRow = true;

      TzColumn column = new TzColumn("name", "Name");
      column.Width = 200;
      dg_Language.Columns.Add(column);

      column = new TzColumn("version", "Version");
      column.Width = 200;
      dg_Language.Columns.Add(column);

      // The three Before handlers set args.Cancel when the server rejects a change, which is how a
      // refused create, edit or delete is kept out of the grid.
      dg_Language.KeyDown += new KeyEventHandler(dg_Strings_KeyDown);
      dg_Language.BeforeRowCreated += new RowBeforeEventHandler(dg_Language_BeforeRowCreated);
      dg_Language.BeforeRowEdited += new RowBeforeEditedEventHandler(dg_Strings_BeforeRowEdited);
      dg_Language.BeforeRowsDeleted += new RowsBeforeEventHandler(dg_Language_BeforeRowsDeleted);
      ui.DataControlAdd(dg_Language);

      // Filled only after the grid is in the data pane and its handlers are attached.
      GetLanguages();
    }
    //------------------------------------------------------------------------
    protected override void DoneMode()
    {
      // Removes the grid before base.DoneMode, the reverse of InitMode, which calls base first and
      // adds the grid after.
      ui.DataControlRemove(dg_Language);
      base.DoneMode();
    }
    //------------------------------------------------------------------------
    void GetLanguages()
    {
      // Asks the server for all languages; the command carries no parameters.
      TzQuery query = new TzQuery(this, TzCommand.GetLanguages);
      TzQuery result = TzClient.Manager.ProcessQuery(query);

      // On failure the grid keeps its previous rows and nothing is shown to the user.
      if (result.Result == TzCommandError.Success)
      {
        TzDataTable table = new TzDataTable(TzTable.LocLanguage, result.DS);
        dg_Language.BeginUpdate();
        dg_Language.ClearRows();
        // Rows are collected first and added with one AddRange inside BeginUpdate/EndUpdate; for
        // example, a reply of three languages yields three rows, each tagged with its TzDataRow
        // and showing the trimmed name and version.
        ArrayList rows = new ArrayList();

        foreach (TzDataRow r in table.Rows)
        {
          TzRow row = dg_Language.NewRow();
          row.Tag = r;
          row["name"].Value = r[TzLocLanguageFilter.name].StringTrimValue;
          row["version"].Value = r[TzLocLanguageFilter.version].StringTrimValue;
          rows.Add(row);
        }
        dg_Language.Rows.AddRange(rows);

        dg_Language.EndUpdate();
      }
      // Both queries are disposed whether or not the call succeeded.
      query.Dispose();
      result.Dispose();
    }
    //------------------------------------------------------------------------
    private void dg_Strings_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.F5)
      {
        GetLanguages();
      }
    }
    //------------------------------------------------------------------------
    private void dg_Language_BeforeRowCreated(GridEventArgs args, TzRow row)
    {
      TzQuery query = new TzQuery(this, TzCommand.AddLanguage);
      DataTable table = query.DS.Tables.Add("Global");
      table.Columns.Add("locLanguageFID", typeof(int));
      table.Columns.Add("templateLocLanguageFID", typeof(int));
      table.Columns.Add("name", typeof(string));
      table.Columns.Add("version", typeof(string));
      DataRow newrow = table.NewRow();
      // Sends -1 as the language key, where the edit handler sends the row's existing key; the
      // current language's ID goes along as templateLocLanguageFID.
      newrow["locLanguageFID"] = -1;
      newrow["templateLocLanguageFID"] = TzLocalization.CurrentLanguage.languageID;
      newrow["name"] = row["name"].Value;
      newrow["version"] = row["version"].Value;
      table.Rows.Add(newrow);
      TzQuery result = TzClient.Manager.ProcessQuery(query, false);

      if (result.Result == TzCommandError.Success)
      {
        TzDataTable dt = new TzDataTable(TzTable.LocLanguage, result.DS);
        // The first row of the reply becomes the Tag, which gives the new row the primary key that
        // later edits and deletes read.
        row.Tag = dt.Rows[0];

        // After a successful change the localization form reloads and events are raised from the
        // reply.
        TzClient.Instance.FormLocalization.GetLocalization();

        TzClient.Manager.GenerateEvents(result);
      }
      else
      {
        // Cancelling keeps the typed row out of the grid, and ShowQueryMessage reports why the
        // server refused it.
        args.Cancel = true;
        TzClient.ShowQueryMessage(result);
      }
      query.Dispose();
      result.Dispose();
    }
    //------------------------------------------------------------------------
    private void dg_Strings_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
    {
      // Reads the key from the Tag set by GetLanguages or the create handler; columnName is not
      // used, so name and version are both sent on any edit.
      TzDataRow datarow = (TzDataRow)row.Tag;

      // Uses the same AddLanguage command and table layout as the create handler;
      // templateLocLanguageFID is never assigned here, so it goes as DBNull.
      TzQuery query = new TzQuery(this, TzCommand.AddLanguage);
      DataTable table = query.DS.Tables.Add("Global");
      table.Columns.Add("locLanguageFID", typeof(int));
      table.Columns.Add("templateLocLanguageFID", typeof(int));
      table.Columns.Add("name", typeof(string));
      table.Columns.Add("version", typeof(string));
      DataRow newrow = table.NewRow();
      newrow["locLanguageFID"] = datarow.PKey.IntValue;
      newrow["name"] = row["name"].Value;
      newrow["version"] = row["version"].Value;
      table.Rows.Add(newrow);
      TzQuery result = TzClient.Manager.ProcessQuery(query, false);

      if (result.Result == TzCommandError.Success)
      {
        TzDataTable dt = new TzDataTable(TzTable.LocLanguage, result.DS);
        // The row's Tag is replaced with the row the server returned.
        row.Tag = dt.Rows[0];

        TzClient.Instance.FormLocalization.GetLocalization();

        TzClient.Manager.GenerateEvents(result);
      }
      else
      {
        args.Cancel = true;
        TzClient.ShowQueryMessage(result);
      }
      query.Dispose();
      result.Dispose();
    }
    //------------------------------------------------------------------------
    private void dg_Language_BeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows)
    {
      // One query covers every selected row, with one locLanguageID per row, so deleting three
      // rows sends three keys at once.
      TzQuery query = new TzQuery(this, TzCommand.DeleteLanguage);
      DataTable table = query.DS.Tables.Add("Global");
      table.Columns.Add("locLanguageID", typeof(int));

      foreach (TzRow row in rows)
      {
        TzDataRow datarow = (TzDataRow)row.Tag;
        DataRow newrow = table.NewRow();
        newrow["locLanguageID"] = datarow.PKey.IntValue;
        table.Rows.Add(newrow);
      }

      TzQuery result = TzClient.Manager.ProcessQuery(query, false);

      if (result.Result == TzCommandError.Success)
      {
         TzClient.Instance.FormLocalization.GetLocalization();
        
         TzClient.Manager.GenerateEvents(result);
      }
      else
      {
        // A refused delete cancels the removal of all selected rows together.
        args.Cancel = true;
         TzClient.ShowQueryMessage(result);
      }
      query.Dispose();
      result.Dispose();
    }
    //------------------------------------------------------------------------
  }
}
