/*
 * Shows localization strings in a grid where only text and tooltip can be edited, and offers
 * export, import and merge of a whole language in the More pane. Editing a row sends the new
 * values to the server. On success the returned values are written back into the row and into
 * TzLocalization through SetLocalization. Deleting rows is always refused. The grid reloads
 * through GetStrings on open, on F5, after a successful import, when either filter checkbox or the
 * date changes, and whenever TzLocalization raises EndLocalization; DoneMode detaches that handler
 * again.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;

using IxtaVik;
using PelvaTor;
using PelvaTor.Navigator;
using PelriDor;

namespace MivaVan.Action.Strings
{
  /// <summary>
  /// Category NavPane
  /// </summary>
  public partial class NavPane : UIPaneItem
  {
    //---------- Objects ------------------------------------------------------
    TzGrid dg_Strings;
    TzLinkLabel linkExport;
    TzLinkLabel linkImport;
    TzLinkLabel linkMerge;
    TzCheckBox chb_DateFilter;
    TzCheckBox chb_NotLocalizeFilter;
    TzDateTimePicker dtp_DateFilter;
    //---------- Variables ----------------------------------------------------
    string dir = TzTypesSettings.LocalizationPath;

    /// <summary>
    /// Initializes a new instance of the NavPane class.
    /// </summary>
    /// <param name="ui">UI.</param>
    public NavPane(UI ui) : base(ui) { }

    protected override void InitMode()
    {
      base.InitMode();
      //---------- Create DataPane --------------------------------------------
      ui.DataCaption = "Localization Strings";

      dg_Strings = new TzGrid();
      dg_Strings.Size = ui.DataPaneSize;
      dg_Strings.Dock = DockStyle.Fill;
      // No new rows: strings are only edited here, not created.
      dg_Strings.CanAddNewRow = false;

      TzGridNumberEdit editNum = new TzGridNumberEdit();
      editNum.InputType = TzInputType.Int;

      TzColumn column = new TzColumn("num", "№");
      column.Width = 60;
      // The number and string ID columns are read-only with integer editors; the edit handler
      // still sends the string ID from this unchanged cell.
      column.AllowEdit = false;
      column.EditControl = editNum;
      dg_Strings.Columns.Add(column);

      TzGridNumberEdit editStringID = new TzGridNumberEdit();
      editStringID.InputType = TzInputType.Int;

      column = new TzColumn("stringID", "String ID");
      column.Width = 100;
      column.AllowEdit = false;
      column.EditControl = editStringID;
      dg_Strings.Columns.Add(column);

      column = new TzColumn("text", "Text");
      column.Width = 200;
      dg_Strings.Columns.Add(column);

      column = new TzColumn("tooltip", "Tooltip");
      column.Width = 200;
      dg_Strings.Columns.Add(column);

      dg_Strings.KeyDown += new KeyEventHandler(dg_Strings_KeyDown);
      dg_Strings.BeforeRowEdited += new RowBeforeEditedEventHandler(dg_Strings_BeforeRowEdited);
      dg_Strings.BeforeRowsDeleted += new RowsBeforeEventHandler(dg_Strings_BeforeRowsDeleted);
      ui.DataControlAdd(dg_Strings);

      //---------- Create MorePane --------------------------------------------
      linkExport = new TzLinkLabel();
      linkExport.Text = "Export Localization Strings";
      linkExport.Location = new System.Drawing.Point(10, 10);
      linkExport.Width = 200;
      linkExport.LinkClicked += new LinkLabelLinkClickedEventHandler(linkExport_LinkClicked);

      linkImport = new TzLinkLabel();
      linkImport.Text = "Import Localization Strings";
      // The links sit 22 pixels apart at 10, 32 and 54, with the checkboxes and date picker below
      // at 82, 106 and 130.
      linkImport.Location = new System.Drawing.Point(10, 32);
      linkImport.Width = 200;
      linkImport.LinkClicked += new LinkLabelLinkClickedEventHandler(linkImport_LinkClicked);

      linkMerge = new TzLinkLabel();
      linkMerge.Text = "Merge Localization Strings";
      linkMerge.Location = new System.Drawing.Point(10, 54);
      linkMerge.Width = 200;
      linkMerge.LinkClicked += new LinkLabelLinkClickedEventHandler(linkMerge_LinkClicked);

      chb_DateFilter = new TzCheckBox();
      chb_DateFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      chb_DateFilter.Text = "Date Creation Filter";
      chb_DateFilter.Location = new System.Drawing.Point(10, 82);
      chb_DateFilter.Width = 140;
      chb_DateFilter.CheckedChanged += new EventHandler(chb_DateFilter_CheckedChanged);

      dtp_DateFilter = new TzDateTimePicker();
      dtp_DateFilter.Location = new System.Drawing.Point(10, 106);
      dtp_DateFilter.Size = new System.Drawing.Size(140, 20);
      dtp_DateFilter.ValueChanged += new EventHandler(dtp_DateFilter_ValueChanged);

      chb_NotLocalizeFilter = new TzCheckBox();
      chb_NotLocalizeFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      chb_NotLocalizeFilter.Text = "Only not localized strings";
      chb_NotLocalizeFilter.Location = new System.Drawing.Point(10, 130);
      chb_NotLocalizeFilter.Width = 160;
      chb_NotLocalizeFilter.CheckedChanged += new EventHandler(chb_NotLocalizeFilter_CheckedChanged);

      m_Panel.Controls.Add(linkExport);
      m_Panel.Controls.Add(linkImport);
      m_Panel.Controls.Add(linkMerge);
      m_Panel.Controls.Add(chb_DateFilter);
      m_Panel.Controls.Add(dtp_DateFilter);
      m_Panel.Controls.Add(chb_NotLocalizeFilter);

      // Attached through the type, not an instance, so DoneMode must detach it; otherwise a pane
      // no longer shown would keep reloading on every EndLocalization and stay reachable from the
      // event.
      TzLocalization.EndLocalization += new EventHandler(TzLocalization_EndLocalization);

      // Initial load, once every control and handler is in place.
      GetStrings();
    }
    //------------------------------------------------------------------------
    protected override void DoneMode()
    {
      m_Panel.Controls.Clear();
      ui.DataControlRemove(dg_Strings);
      // A new delegate for the same method and target compares equal to the one added in InitMode,
      // so this removes that one.
      TzLocalization.EndLocalization -= new EventHandler(TzLocalization_EndLocalization);

      base.DoneMode();
    }
    //------------------------------------------------------------------------
    void ExportLocalization()
    {

      // Asks the server for the current language's data; the file dialog opens only if this
      // succeeds, and on failure nothing is shown.
      TzQuery query = new TzQuery(this, TzCommand.ExportLocalization);
      DataTable table = query.DS.Tables.Add("Global");
      table.Columns.Add("locLanguageID", typeof(int));

      DataRow newrow = table.NewRow();
      newrow["locLanguageID"] = TzLocalization.CurrentLanguage.languageID;
      table.Rows.Add(newrow);
      TzQuery result = TzClient.Manager.ProcessQuery(query);

      if (result.Result == TzCommandError.Success)
      {

        SaveFileDialog dialog = new SaveFileDialog();
        dialog.Title = "Export Localization Language";
        // Suggests the current language's name as the file name; for example, a language named
        // Deutsch gives Deutsch.xml in the folder held by dir.
        dialog.FileName = TzLocalization.CurrentLanguage.name + ".xml";
        dialog.Filter = "XML files (*.xml)|*.xml";
        dialog.DefaultExt = "xml";
        dialog.InitialDirectory = dir;
        dialog.CheckFileExists = false;

        if (dialog.ShowDialog(Parent.FindForm()) == DialogResult.OK)
        {
          // The folder is remembered before writing, so the next dialog opens there even if the
          // write throws.
          dir = Path.GetDirectoryName(dialog.FileName);
          // Lets pending window messages run, such as repainting where the dialog was, before the
          // write blocks the UI thread.
          Application.DoEvents();

          // The payload comes back as a byte array in column locLanguage of the first Global row
          // and is written unchanged.
          byte[] buffer = (byte[])result.DS.Tables["Global"].Rows[0]["locLanguage"];

          FileStream stream = null;
          try
          {
            // FileMode.Create replaces the contents of an existing file with the payload.
            stream = new FileStream(dialog.FileName, FileMode.Create, FileAccess.Write);
            stream.Write(buffer, 0, buffer.Length);
            stream.Close();
          }
          finally
          {
            // If Write throws, the stream opened above is still closed here.
            if (stream != null)
            {
              stream.Close();
              stream = null;
            }
          }
        }
        dialog.Dispose();
      }
      query.Dispose();
      result.Dispose();
    }
    void ImportLocalization()
    {
      OpenFileDialog dialog = new OpenFileDialog();
      dialog.Title = "Import Localization Language";
      dialog.Filter = "XML files (*.xml)|*.xml";
      dialog.DefaultExt = "xml";
      dialog.InitialDirectory = dir;

      // Nothing is read or sent unless the user picks a file.
      if (dialog.ShowDialog(Parent.FindForm()) == DialogResult.OK)
      {
        dir = Path.GetDirectoryName(dialog.FileName);
        Application.DoEvents();

        FileStream stream = null;
        try
        {
          stream = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read);

          TzQuery query = new TzQuery(this, TzCommand.ImportLocalization);
          DataTable table = query.DS.Tables.Add("Global");
          table.Columns.Add("locLanguage", typeof(byte[]));

          // The buffer is sized from the file length, so a 2048-byte file is sent as exactly 2048
          // bytes in column locLanguage.
          int streamlength = (int)stream.Length;
          byte[] buffer = (byte[])Array.CreateInstance(typeof(byte), streamlength);
          stream.Read(buffer, 0, streamlength);
          // The file is closed and the variable nulled before the server call, so the file is not
          // held open while the query runs.
          stream.Close();
          stream = null;

          DataRow newrow = table.NewRow();
          newrow["locLanguage"] = buffer;
          table.Rows.Add(newrow);
          TzQuery result = TzClient.Manager.ProcessQuery(query);

          // Only a successful import reloads the grid; a failed one leaves it as it was and shows
          // no message.
          if (result.Result == TzCommandError.Success)
          {
            GetStrings();
          }
          query.Dispose();
          result.Dispose();
        }
        finally
        {
          if (stream != null)
          {
            stream.Close();
            stream = null;
          }
        }
      }
      dialog.Dispose();
    }
    //------------------------------------------------------------------------
    private void linkExport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      ExportLocalization();
    }
    //------------------------------------------------------------------------
    private void linkImport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      ImportLocalization();
    }
    //------------------------------------------------------------------------
    private void linkMerge_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // The merge form is modal and is disposed on leaving the using block, however it was closed.
      using (FormMerge frm = new FormMerge())
      {
        frm.ShowDialog(Parent.FindForm());
      }
    }
    //------------------------------------------------------------------------
    private void chb_DateFilter_CheckedChanged(object sender, EventArgs e)
    {
      GetStrings();
    }
    //------------------------------------------------------------------------
    private void dtp_DateFilter_ValueChanged(object sender, EventArgs e)
    {
      GetStrings();
    }
    //------------------------------------------------------------------------
    private void chb_NotLocalizeFilter_CheckedChanged(object sender, EventArgs e)
    {
      GetStrings();
    }
    //------------------------------------------------------------------------
    private void dg_Strings_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.F5)
      {
        GetStrings();
      }
    }
    //------------------------------------------------------------------------
    private void dg_Strings_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
    {
      TzDataRow datarow = (TzDataRow)row.Tag;
      // Sends the edited row as one row of a "Localization" table with string ID, text and
      // tooltip; columnName is not used, so text and tooltip both go on every edit.
      TzQuery query = new TzQuery(this, TzCommand.GetStringID);
      DataTable table = query.DS.Tables.Add("Localization");
      table.Columns.Add("stringID", typeof(int));
      table.Columns.Add("text", typeof(string));
      table.Columns.Add("tooltip", typeof(string));
      DataRow newrow = table.NewRow();
      newrow["stringID"] = row["stringID"].Value;
      newrow["text"] = row["text"].Value;
      newrow["tooltip"] = row["tooltip"].Value;
      table.Rows.Add(newrow);
      TzQuery result = TzClient.Manager.ProcessQuery(query);

      // On failure the edit is cancelled without a message, unlike the language pane, which shows
      // the server's reply.
      if (result.Result == TzCommandError.Success)
      {
        // The server's row replaces the Tag, and its trimmed text and tooltip overwrite the cells,
        // so the grid shows what the server returned rather than what was typed.
        datarow = new TzDataRow(result.DS.Tables["Localization"].Rows[0]);
        row.Tag = datarow;
        row["text"].Value = datarow[TzLocalizationFilter.text].StringTrimValue;
        row["tooltip"].Value = datarow[TzLocalizationFilter.tooltip].StringTrimValue;
        // Pushes the returned values into TzLocalization as a TzLocalizationInfo built from the
        // reply's stringID, text and tooltip.
        TzLocalization.SetLocalization(new TzLocalizationInfo(datarow["stringID"].IntValue, datarow["text"].StringTrimValue, datarow["tooltip"].StringTrimValue));
      }
      else
        args.Cancel = true;

      query.Dispose();
      result.Dispose();
    }
    //------------------------------------------------------------------------
    private void dg_Strings_BeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows)
    {
      // Every delete request is cancelled, so rows are never removed from this grid.
      args.Cancel = true;
    }
    //------------------------------------------------------------------------
    private void TzLocalization_EndLocalization(object sender, EventArgs e)
    {
      // Reloads whenever TzLocalization raises EndLocalization, for as long as the subscription
      // made in InitMode is in place.
      GetStrings();
    }
    //------------------------------------------------------------------------
  }
}
