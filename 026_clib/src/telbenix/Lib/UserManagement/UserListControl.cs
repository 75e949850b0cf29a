using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using PelvaTor;

using PelriDor;

using IxtaVik;

namespace TelbeNix.UserManagement
{
  /// <summary>
  /// Liste der Benutzerkonten des Servers (Seite "Users" des Agenten und der Benutzerverwaltung).
  /// Geschrieben aus den Aufrufern: Konstruktor und RefreshData; die Daten kommen wie bei
  /// TzClientManager.LoadUsers über CMD_USERS_GET (Tabellen "UserAccount" und "UserGroup").
  /// </summary>
  public class UserListControl : UserControl
  {
    private TzBaseClientManager _manager;

    private TzGrid gridUsers;
    private TzToolStrip toolStrip;
    private TzToolStripButton tsbRefresh;
    private TzStatusStrip statusStrip;
    private TzToolStripStatusLabel tslInfo;

    public UserListControl()
    {
      gridUsers = new TzGrid();
      toolStrip = new TzToolStrip();
      tsbRefresh = new TzToolStripButton();
      statusStrip = new TzStatusStrip();
      tslInfo = new TzToolStripStatusLabel();

      SuspendLayout();

      tsbRefresh.Name = "tsbRefresh";
      tsbRefresh.Text = "Refresh";
      tsbRefresh.TextID = 284379;
      tsbRefresh.Click += tsbRefresh_Click;
      toolStrip.Items.Add(tsbRefresh);
      toolStrip.Name = "toolStrip";
      toolStrip.Dock = DockStyle.Top;

      tslInfo.Name = "tslInfo";
      statusStrip.Items.Add(tslInfo);
      statusStrip.Name = "statusStrip";

      gridUsers.Name = "gridUsers";
      gridUsers.Dock = DockStyle.Fill;
      gridUsers.CanAddNewRow = false;
      gridUsers.AllowDelete = false;
      gridUsers.ReadOnly = true;

      Controls.Add(gridUsers);
      Controls.Add(toolStrip);
      Controls.Add(statusStrip);
      Name = "UserListControl";
      ResumeLayout(false);
      PerformLayout();

      if (DesignMode) return;

      gridUsers.BeginUpdate();

      TzColumn l_column = new TzColumn("login", "Login");
      l_column.Width = 120;
      gridUsers.Columns.Add(l_column, -1);

      l_column = new TzColumn("name", "Name");
      l_column.CaptionID = 510139;
      l_column.Width = 200;
      gridUsers.Columns.Add(l_column, -1);

      l_column = new TzColumn("group", "Group");
      l_column.Width = 160;
      gridUsers.Columns.Add(l_column, -1);

      gridUsers.EndUpdate(TzGridRedrawObjectType.None);
    }

    /// <summary>
    /// Lädt die Benutzer vom Server; selectLogin: der Benutzer, dessen Zeile danach gewählt ist (oder null)
    /// </summary>
    public void RefreshData(TzBaseClientManager manager, string selectLogin = null)
    {
      _manager = manager;

      using (TzQuery query = new TzQuery(TzCommand.CMD_USERS_GET))
      {
        using (TzQuery result = _manager.ProcessQuery(query))
        {
          if (result.Result != TzCommandError.NoError)
          {
            gridUsers.ClearRows();
            tslInfo.Text = result.GetErrorMessage(false);
            return;
          }

          FillGrid(result.DS.Tables["UserAccount"], result.DS.Tables["UserGroup"], selectLogin);
        }
      }
    }

    private void FillGrid(DataTable users, DataTable groups, string selectLogin)
    {
      // Gruppennamen nach ihrer ID
      Dictionary<int, string> l_groupNames = new Dictionary<int, string>();
      if (groups != null)
      {
        foreach (DataRow l_group in groups.Rows)
        {
          TzDataRow l_groupRow = new TzDataRow(TzTable.UserGroup, l_group);
          l_groupNames[l_groupRow[TzUserGroupFilter.userGroupID].IntValue] = l_groupRow[TzUserGroupFilter.name].StringTrimValue;
        }
      }

      TzRow l_selected = null;
      try
      {
        gridUsers.BeginUpdate();
        gridUsers.ClearRows();

        if (users == null) return;

        List<TzRow> l_rows = new List<TzRow>();
        foreach (DataRow l_dataRow in users.Rows)
        {
          TzDataRow l_user = new TzDataRow(TzTable.UserAccount, l_dataRow);

          string l_groupName;
          l_groupNames.TryGetValue(l_user[TzUserAccountFilter.userGroupFID].IntValue, out l_groupName);

          TzRow l_row = gridUsers.NewRow();
          l_row.Tag = l_user;
          l_row["login"].Value = l_user[TzUserAccountFilter.login].StringTrimValue;
          l_row["name"].Value = l_user[TzUserAccountFilter.name].StringTrimValue;
          l_row["group"].Value = l_groupName ?? string.Empty;
          l_rows.Add(l_row);

          if (selectLogin != null && string.Equals(selectLogin, l_user[TzUserAccountFilter.login].StringTrimValue, StringComparison.OrdinalIgnoreCase))
            l_selected = l_row;
        }

        gridUsers.Rows.AddRange(l_rows);
        tslInfo.Text = l_rows.Count.ToString();
      }
      finally
      {
        gridUsers.EndUpdate();
      }

      if (l_selected != null)
        gridUsers.SelectedRow = l_selected;
    }

    private void tsbRefresh_Click(object sender, EventArgs e)
    {
      if (_manager != null)
        RefreshData(_manager);
    }
  }
}
