/*
 * Lists user groups in a grid, loaded from the server through the manager handed to RefreshData.
 * That manager is kept in _manager and reused by every later server call, so RefreshData has to
 * run before the toolbar, grid edits, deletes or the rights button are used. Each grid row carries
 * a TzUserGroupDataRow in its Tag, and the handlers build their queries from it. Edits, deletions
 * and creation are sent as server commands: on success the grid reloads through RefreshData, and
 * on failure the grid event is cancelled. The grid layout is saved when the control is detached
 * from its parent and loaded when it is attached.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using PelvaTor;

using PelriDor;

using IxtaVik;

namespace TelbeNix.UserManagement
{
  public partial class UserGroupsListControl : UserControl
  {
    /// <summary>
    /// Set only in RefreshData and read by every other server call, so it is null until RefreshData
    /// has run once.
    /// </summary>
    private TzBaseClientManager _manager;

    public UserGroupsListControl()
    {
      InitializeComponent();

      if (DesignMode) return;

      // The BeginUpdate here is paired with the EndUpdate below, so all columns are added in one
      // batch.
      gridGroups.BeginUpdate();

      // Overrides the designer's CanAddNewRow = true, because new groups are created through the
      // toolbar form rather than in the grid.
      gridGroups.CanAddNewRow = false;

      //****************  Картинка состояния записи и признак выбора  ***********************************************************
      TzGridCheckBoxControl l_checkBoxControl = new TzGridCheckBoxControl();
      // This unnamed check-box column becomes the select-all column, and tsb_Delete_Click reads it
      // as "colChecked" to decide which groups to delete.
      TzColumn l_column = new TzColumn("colChecked", "");
      l_column.Width = 20;
      l_column.AllowEdit = true;
      l_column.AllowResize = true;
      l_column.EditControl = l_checkBoxControl;
      l_column.CaptionID = 200026;
      gridGroups.Columns.Add(l_column, -1);
      gridGroups.RowSearch[l_column.Name].Editable = false;
      gridGroups.SelectAllColumn = l_column;

      // The column names "name" and "description" are the keys that FillGird and
      // gridGroups_BeforeRowEdited use to reach cells.
      l_column = new TzColumn("name", "Name");
      l_column.CaptionID = 284376;
      l_column.Width = 120;
      l_column.AllowEdit = true;
      gridGroups.Columns.Add(l_column, -1);

      l_column = new TzColumn("description", "Description");
      l_column.CaptionID = 284377;
      l_column.Width = 420;
      l_column.AllowEdit = true;
      gridGroups.Columns.Add(l_column, -1);

      // The "..." button in each row opens the rights dialog for the selected group.
      TzGridButton rightsButton = new TzGridButton();
      rightsButton.Text = "...";
      rightsButton.Click += rightsButton_Click;

      l_column = new TzColumn("rights", "Rights");
      l_column.CaptionID = 284378;
      l_column.Width = 40;
      l_column.AllowEdit = true;
      l_column.EditControl = rightsButton;

      gridGroups.Columns.Add(l_column, -1);

      gridGroups.EndUpdate(TzGridRedrawObjectType.None);
      //****************  локализация  *******************************************************************************************
      tsbRefresh.TextID = 284379;
      tsbCreate.TextID = 284380;
      tsb_Delete.TextID = 520167;
    }

    protected override void OnParentChanged(EventArgs e)
    {
      base.OnParentChanged(e);
      if (gridGroups != null)
      {
        // A null Parent means the control has just been detached, so the grid layout is saved;
        // otherwise it is loaded.
        if (Parent == null)
          gridGroups.SaveConfig(false);
        else
          gridGroups.LoadConfig(false);
      }
    }

    /// <summary>
    /// Stores the manager first so that later handlers can use it. If the server answers with an
    /// error, the method returns early and the grid keeps its old rows.
    /// </summary>
    public void RefreshData(TzBaseClientManager manager)
    {
      _manager = manager;

      // запрос на группы юзеров
      using (TzQuery query = new TzQuery(TzCommand.GetUserGroupInfo))
      {
        using (TzQuery result = _manager.ProcessQuery(query))
        {
          if (result.Result != TzCommandError.NoError) return;

          TzDataTable dt_UserGroups = new TzDataTable(TzTable.UserGroup, result.DS);
          FillGird(dt_UserGroups);
        }
      }
    }

    /// <summary>
    /// Rebuilds the grid from scratch. The finally block ends the update even if importing a row
    /// throws.
    /// </summary>
    private void FillGird(TzDataTable dt_UserGruop)
    {
      try
      {
        gridGroups.BeginUpdate();
        gridGroups.ClearRows();

        List<TzRow> l_rows = new List<TzRow>();

        foreach (TzDataRow l_dataRow in dt_UserGruop.Rows)
        {
          TzUserGroupDataRow l_userGroupDataRow = new TzUserGroupDataRow();
          l_userGroupDataRow.Import(l_dataRow);

          TzRow l_row = gridGroups.NewRow();
          // A template-forbidden group shows frn_text as its description and makes that cell
          // read-only. For example, templateForbidden = true shows the frn_text value with
          // Editable = false, while false shows description with Editable = true.
          bool l_isFrn = l_dataRow[TzUserGroupFilter.templateForbidden].BooleanValue;

          l_row.Tag = l_userGroupDataRow;
          l_row["name"].Value = l_dataRow[TzUserGroupFilter.name].StringValue;
          l_row["description"].Value = l_isFrn ? l_dataRow[TzUserGroupFrnFilter.frn_text].StringValue : 
                                                 l_dataRow[TzUserGroupFilter.description].StringValue;
          // Group names are never edited in the grid, because the name is the key that delete and
          // rights queries send.
          l_row["name"].Editable = false;
          l_row["description"].Editable = !l_isFrn;

          l_rows.Add(l_row);
        }

        // The rows are added in one range instead of one by one.
        gridGroups.Rows.AddRange(l_rows);
      }
      finally
      {
        gridGroups.EndUpdate();
      }
    }

    /// <summary>
    /// Sends a one-column table holding only the group name. On success it opens the rights dialog
    /// modally with the returned data; on an error nothing is shown.
    /// </summary>
    private void GetSaR(string groupName)
    {
      using (TzQuery query = new TzQuery(this, TzCommand.GetUserGroupData))
      {
        TzDataRow l_userGroupDataRow = new TzUserGroupDataRow();

        l_userGroupDataRow[TzUserGroupFilter.name].Value = groupName;
        query.DS.Tables.Add(l_userGroupDataRow.ExportToDataTable(TzFilter.EmptyFilter | TzUserGroupFilter.name));

        using (TzQuery result = _manager.ProcessQuery(query))
        {
          if (result.Result != TzCommandError.NoError) return;

          using (TzFormRights rightsForm = new TzFormRights(_manager) { Name = "FormRights", Owner = FindForm() })
          {
            rightsForm.FillData(result.DS);
            rightsForm.ShowDialog(this);
          }
        }
      }
    }

    /// <summary>
    /// Сохранение информации о группе пользователей
    /// </summary>
    /// <param name="userGroupInfo"></param>
    /// <returns></returns>
    private TzCommandError SaveUserGroup(TzUserGroupDataRow userGroupInfo)
    {
      TzCommandError l_errorCode = TzCommandError.NoError;
      // Builds a four-column UserGroup table with trimmed string values. This method is also
      // passed to TzUserGroupForm as its save callback, so new groups take the same path.
      using (TzQuery l_query = new TzQuery(this, TzCommand.InsertAndUpdateUserGroupInfo))
      {
        //Формируем комманду на сервер
        DataTable l_tableUserGroup = l_query.DS.Tables.Add("UserGroup");
        l_tableUserGroup.Columns.Add("userGroupID", typeof(int));
        l_tableUserGroup.Columns.Add("name", typeof(string));
        l_tableUserGroup.Columns.Add("description", typeof(string));
        l_tableUserGroup.Columns.Add("templateGroupName", typeof(string));

        DataRow l_rowUserGroup = l_tableUserGroup.NewRow();
        l_rowUserGroup["userGroupID"] = userGroupInfo["userGroupID"].IntValue;
        l_rowUserGroup["name"] = userGroupInfo["name"].StringTrimValue;
        l_rowUserGroup["description"] = userGroupInfo["description"].StringTrimValue;
        l_rowUserGroup["templateGroupName"] = userGroupInfo["templateGroupName"].StringTrimValue;
        l_tableUserGroup.Rows.Add(l_rowUserGroup);

        //выполняем комманду на сервере
        using (TzQuery l_result = _manager.ProcessQuery(l_query))
        {
          l_errorCode = l_result.Result;
          if (l_errorCode != TzCommandError.NoError)
          {
            return l_errorCode;
          }
          else
          {
            //Полчучаем результат
            TzDataTable dt_UserGroup = new TzDataTable(TzTable.UserGroup, l_result.DS);
            // A successful save reloads the whole grid from the server.
            RefreshData(_manager);
          }
        }
      }
      return l_errorCode;
    }

    /// <summary>
    /// Удаление группы пользователей
    /// </summary>
    /// <param name="userGroupInfo"></param>
    /// <returns></returns>
    private TzCommandError DeleteUserGroup(TzUserGroupDataRow userGroupInfo)
    {
      // Only the group name is exported, so the server identifies the group to delete by its name.
      using (TzQuery l_query = new TzQuery(this, TzCommand.DeleteUserGroupInfo))
      {
        l_query.DS.Tables.Add(userGroupInfo.ExportToDataTable(TzFilter.EmptyFilter | TzUserGroupFilter.name));

        using (TzQuery l_result = _manager.ProcessQuery(l_query))
        {
          return l_result.Result;
        }
      }
    }

    #region *** event handlers ***

    private void rightsButton_Click(object sender, EventArgs e)
    {
      // Does nothing when no row is selected.
      if (gridGroups.SelectedRow != null)
      {
        TzDataRow l_userGroupInfo = gridGroups.SelectedRow.Tag as TzDataRow;
        GetSaR(l_userGroupInfo[TzUserGroupFilter.name].StringTrimValue);
      }
    }

    private void gridGroups_BeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows)
    {
      // Returns are checked against NoError: success reloads the grid, and failure sets Cancel so
      // the grid keeps the rows.
      if (DeleteUserGroup(rows[0].Tag as TzUserGroupDataRow) == TzCommandError.NoError)
        RefreshData(_manager);
      else
        args.Cancel = true;
    }

    /// <summary>
    /// Изменение записи таблицы грида Грида
    /// </summary>
    /// <param name="args"></param>
    /// <param name="row"></param>
    /// <param name="columnName"></param>
    private void gridGroups_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
    {
      // Only description edits are sent to the server. The tagged row is copied and the new value
      // is put on the copy, so the Tag itself is not changed before the reload.
      if (columnName == "description")
      {
        TzUserGroupDataRow l_userGroup = new TzUserGroupDataRow();
        l_userGroup.Import(row.Tag as TzUserGroupDataRow);

        l_userGroup[TzUserGroupFilter.description].Value = row["description"].Value;

        if (SaveUserGroup(l_userGroup) == TzCommandError.NoError)
          RefreshData(_manager);
        else
          args.Cancel = true;
      }
    }

    private void tsbCreate_Click(object sender, EventArgs e)
    {
      // Each row's tag is copied into a fresh data row, so the form receives copies rather than
      // the grid's own objects.
      TzUserGroupDataRow[] l_groups = new TzUserGroupDataRow[gridGroups.RowsCount];
      for (int i = 0; i < gridGroups.Rows.Count; i++)
      {
        TzUserGroupDataRow row = new TzUserGroupDataRow();
        row.Import(gridGroups.Rows[i].Tag as TzDataRow);
        l_groups[i] = row;
      }

      // The form calls SaveUserGroup to send its data, which also refreshes this grid.
      using (TzUserGroupForm l_form = new TzUserGroupForm(SaveUserGroup))
      {
        l_form.FillData(l_groups);
        l_form.ShowDialog(this);
      }
    }

    private void tsbRefresh_Click(object sender, EventArgs e)
    {
      RefreshData(_manager);
    }

    private void tsb_Delete_Click(object sender, EventArgs e)
    {
      // получение выбранных id
      List<TzUserGroupDataRow> l_selected = new List<TzUserGroupDataRow>();
      // Groups to delete are chosen by the check-box column, not by the grid's row selection.
      foreach (TzRow l_row in gridGroups.Rows)
      {
        if (l_row["colChecked"].BoolValue == true)
        {
          l_selected.Add(l_row.Tag as TzUserGroupDataRow);
        }
      }

      // With nothing checked, the user gets a message and no query is sent.
      if (l_selected.Count == 0)
      {
        MessageBox.Show(this, TzLocalization.CreateToolTipText(510189, "Please select user groups first"), TzLocalization.CreateText(510189, "Delete user group(s)"),
          MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }

      // удаление групп
      bool l_success = false;
      // Each group is deleted with its own query, and failures are not reported. If 3 groups are
      // checked and 1 fails, the other 2 are deleted and the grid still reloads, because one
      // success is enough.
      foreach (TzUserGroupDataRow l_selectedItem in l_selected)
      {
        if (DeleteUserGroup(l_selectedItem) == TzCommandError.NoError) l_success = true;
      }

      // обновление данных таблицы
      if (l_success == true)
      {
        RefreshData(_manager);
      }
    }

    #endregion
  }
}
