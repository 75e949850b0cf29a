/*
 * Shows languages in a grid: it builds the columns, loads rows from the "Language" table, saves
 * new and edited rows through server queries, marks one language as default and deletes rows. Each
 * grid row's Tag holds its TzDataRow. The reading pane shows that row's code and name. When the
 * client's ControlMDISO setting is on, the code column edits through a drop-down list and existing
 * codes are read-only. RefreshCodeCombo rebuilds that list from the grid's codes after each load,
 * row creation and deletion.
 */
using System.Collections;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using ClntFilter = IxtaVik.TzClientFrnFilter;
using LangFilter = IxtaVik.TzLanguageFilter;
using LangFrnFilter = IxtaVik.TzLanguageFrnFilter;
using LanguageDV = IxtaVik.TzLanguageDataView;

namespace PelvaTor
{
	/// <summary>
	/// Summary description for TzLanguageDVManager.
	/// </summary>
	public class TzLanguageDVManager : TzISODataViewManager
	{
		private TzGridRadioButton grb_Default;
		/// <summary>
		/// Stays null unless ControlMDISO was true when InitSchema ran, so RefreshCodeCombo checks
		/// it before filling items.
		/// </summary>
		private TzGridComboBox cmb_ISOCodes;

		#region Construction

		public TzLanguageDVManager(UI ui, TzDataViewMode mode) : base(ui, TzDataViewEnum.Language, mode) {}

		#endregion

		#region Life cycle

		protected override void InitControl(bool autoGetDataView)
		{
			// RefreshCodeCombo later calls GetNewISOCodes on this converter to build the drop-down
			// items from the codes already in the grid.
			converter = new TzLanguageFileConverter();
			base.InitControl(autoGetDataView);
		}
		
		#endregion

		#region Grid

		protected override void InitGrid()
		{
			base.InitGrid();

			// Nastavení okna vlastností
			Pane.Name = "MD_Language_ReadingPane";
			Pane.Caption = "";
			// OnSelectedRowChanged looks up the "Selected Data" item and its "ISO-code" and "Name"
			// sub-items by these exact strings, so renaming them here breaks that lookup.
			ReadingItem newItem = new ReadingItem();
			ReadingItem ci = new ReadingItem();
			newItem.Caption = "Selected Data";
			newItem.Height = 40;
			newItem.Location = new System.Drawing.Point(0, 0);
			newItem.Name = "Selected Data";
			newItem.Parent = null;
			newItem.SubItems.Add(new ReadingSubItem("ISO-code", "ISO-code"));
			newItem.SubItems.Add(new ReadingSubItem("Name", "Name"));
			newItem.Width = 200;
			newItem.WidthCaption = 50;
			ci.Caption = "Client-Language";
			ci.Height = 40;
			ci.Location = new System.Drawing.Point(0, 0);
			ci.Name = "Client-Language";
			ci.Parent = null;
			ci.SubItems.Add(new ReadingSubItem("ISO-code", "ISO-code"));
			ci.SubItems.Add(new ReadingSubItem("Name", "Name"));
			ci.Width = 200;
			ci.WidthCaption = 50;
			Pane.Items.Add(newItem);
			Pane.Items.Add(ci);

			// Zachytávání změn v gridu
			Grid.AfterRowCreated += Grid_AfterRowCreated;
			Grid.AfterRowsDeleted += Grid_AfterRowsDeleted;
		}

		protected override void DoneGrid()
		{
			Grid.AfterRowCreated -= Grid_AfterRowCreated;
			Grid.AfterRowsDeleted -= Grid_AfterRowsDeleted;
			base.DoneGrid();
		}

		#endregion

		#region Schema

		protected override void InitSchema()
		{
			base.InitSchema();

			TzColumn col = new TzColumn("code", "Code");
			col.Width = 70;
			col.CaptionID = 7000;
			// The setting is read once, at schema build time; DropDownList style limits the code
			// to values listed in the combo.
			if (TzClient.Instance.Client[ClntFilter.ControlMDISO].BooleanValue)
			{
				cmb_ISOCodes = new TzGridComboBox();
				cmb_ISOCodes.DropDownStyle = ComboBoxStyle.DropDownList;
				col.EditControl = cmb_ISOCodes;
			}
			Schema.Add(LanguageDV.Code, col);
			col = new TzColumn("name", "Name");
			col.Width = 140;
			col.CaptionID = 7001;
			Schema.Add(LanguageDV.Name, col);
			grb_Default = new TzGridRadioButton();
			col = new TzColumn("isDefault", "Default");
			col.Width = 70;
			col.EditControl = grb_Default;
			col.CaptionID = 7002;
			// The default flag is changed through DefaultRow instead, which saves it on the server
			// and clears the other rows.
			col.AllowEdit = false; // poněvadž jinak můžu uživateli povolit změnu jen "0" navzdory tomu, že grb by reagoval i na "1"
			Schema.Add(LanguageDV.Default, col);
		}

		#endregion

		#region Queries

		public override TzQuery GetQuery()
		{
			return new TzQuery(this, TzCommand.MD_GetLanguageDV);
		}

		public override void FillData(DataSet ds)
		{
			base.FillData (ds);
			DataTable dt = ds.Tables["Language"];
			TzRow newRow = null;

			// Rows are collected first and added with one AddRange between BeginUpdate and
			// EndUpdate, so the grid is redrawn once rather than per row.
			Grid.BeginUpdate();
			Grid.ClearRows();
			ArrayList newRows = new ArrayList(dt.Rows.Count);

			foreach (DataRow existingRow in dt.Rows)
			{
				TzDataRow dr = new TzDataRow(existingRow);
				newRow = Grid.NewRow();
				newRow.Tag = dr;
				newRow["code"].Value = dr[LangFilter.Code].StringTrimValue;
				// With ISO control on, a loaded code cannot be typed over; only new rows pick a
				// code from the combo.
				newRow["code"].Editable = !TzClient.Instance.Client[ClntFilter.ControlMDISO].BooleanValue;
				newRow["name"].Value = dr[LangFilter.Name].StringTrimValue;
				newRow["isDefault"].Value = dr[LangFrnFilter.IsDefault].BooleanValue;
				newRows.Add(newRow);
			}
			Grid.Rows.AddRange(newRows);
			Grid.EndUpdate();
			Grid.SelectFirstRow();
			// Kontrola ISO kódů přichází tady, poněvadž je potřeba refreshovap ComboBox.
			RefreshCodeCombo();
			if (TzClient.ClientConfig.AskUserForControlISOCodes) // doptat se uživatele, jen když je to první spuštění klienta
			{
				// zjistit jeho názor a upravit příslušným způsobem client tabulku
				bool verify = false;
				if (MessageBox.Show(TzClient.MainForm, TzLocalization.CreateToolTipText(6403, "Do you want to automaticaly verify ISO codes in Master Data?"), 
					TzLocalization.CreateText(6403, "Control ISO Codes"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
				{
					verify = true;
				}
				else
				{
					verify = false;
				}
				// One "Client" row carrying controlMDISO is sent; only a successful save clears
				// the ask flag and updates the in-memory setting, so after a failure the question
				// comes back on the next FillData.
				using (TzQuery query = new TzQuery(this, TzCommand.MD_SaveControlISOCodes))
				{
					DataTable existingTable = query.DS.Tables.Add("Client");
					existingTable.Columns.Add("controlMDISO", typeof(bool));
					DataRow row = existingTable.NewRow();
					row["controlMDISO"] = verify;
					existingTable.Rows.Add(row);
					using (TzQuery result = TzClient.Manager.ProcessQuery(query))
					{
						if (result.Result == TzCommandError.None)
						{
							TzClient.ClientConfig.AskUserForControlISOCodes = false;
							TzClient.Instance.Client[ClntFilter.ControlMDISO].Value = verify;
						}
					}
				}
			}
			// This uses the setting as possibly just changed by the answer above.
			if (TzClient.Instance.Client[ClntFilter.ControlMDISO].BooleanValue)
				ConvertMethod(dt, TzTable.Language);
		}

		public override void NewRow(GridEventArgs args, TzRow row)
		{
			// A fresh data row is filled from the grid cells and saved; on success the grid row
			// takes the first returned Language row as its Tag and shows code and name as the
			// server returned them. On failure the add is cancelled, and base.NewRow runs in both
			// cases.
			TzDataRow newData = new TzLanguageDataRow();
			newData[LangFilter.Code].Value = row["code"].Value;
			newData[LangFilter.Name].Value = row["name"].Value;

			TzQuery query = new TzQuery(this, TzCommand.MD_SaveLanguage);
			query.DS.Tables.Add(newData.ExportToDataTable());
			TzQuery result = TzClient.Manager.ProcessQuery(query);

			if (result.Result != TzCommandError.None)
				args.Cancel = true;
			else
			{
				TzDataTable dt = new TzDataTable (TzTable.Language,result.DS);
				newData = new TzDataRow(dt.Rows[0],false);
				row.Tag = newData;
				row["code"].Value = newData[LangFilter.Code].Value;
				row["name"].Value = newData[LangFilter.Name].Value;
			}
			query.Dispose();
			result.Dispose();
			base.NewRow (args, row);
		}

		public override void SaveRow(GridEventArgs args, TzRow row, string columnName)
		{
			// The Tag's values are overwritten before the save, so after a failed save the Tag
			// keeps the edited values while args.Cancel is set.
			TzDataRow data = row.Tag as TzDataRow;
			data[LangFilter.Code].Value = row["code"].Value;
			data[LangFilter.Name].Value = row["name"].Value;

			TzQuery query = new TzQuery(this, TzCommand.MD_SaveLanguage);
			query.DS.Tables.Add(data.ExportToDataTable());
			TzQuery result = TzClient.Manager.ProcessQuery(query);

			if (result.Result != TzCommandError.None)
				args.Cancel = true;
			else
			{
				TzDataTable dt = new TzDataTable (TzTable.Language,result.DS);
				data = new TzDataRow(dt.Rows[0],false);
				row.Tag = data;
				row["code"].Value = data[LangFilter.Code].Value;
				row["name"].Value = data[LangFilter.Name].Value;
			}
			query.Dispose();
			result.Dispose();
		}

		public override void DefaultRow(GridEventArgs args, TzRow row, string columnName)
		{
			TzDataRow data = row.Tag as TzDataRow;
			// Choosing a row that is already default does nothing. Otherwise a one-row setting is
			// sent: defEnum DefaultLanguageID, defTable 47 and defValue set to this row's primary
			// key.
			if (!data[LangFrnFilter.IsDefault].BooleanValue)
			{
				TzQuery query = new TzQuery(this, TzCommand.MD_SaveSetting);
				DataTable dt = query.DS.Tables.Add("IsDefault");
				dt.Columns.Add("defEnum", typeof (int));
				dt.Columns.Add("defTable", typeof (int));
				dt.Columns.Add("defValue", typeof (int));
				DataRow dr = dt.NewRow();
				dr["defEnum"] = (int) TzClientFrnFilter.DefaultLanguageID;
				dr["defTable"] = 47;
				dr["defValue"] = data.PKey.IntValue;
				dt.Rows.Add(dr);
				TzQuery result = TzClient.Manager.ProcessQuery(query);

				if (result.Result != TzCommandError.None)
					args.Cancel = true;
				else
				{
					// přenastavit IsDefault na 0 ve všech ostatních řádcích
					foreach (TzRow rw in Grid.Rows)
					{
						if (rw != row)
						{
							TzDataRow existingData = rw.Tag as TzDataRow;
							if (existingData[LangFrnFilter.IsDefault].BooleanValue)
							{
								existingData[LangFrnFilter.IsDefault].Value = false;
								rw[columnName].Value = false;
							}
						}
					}
					row[columnName].Value = true;
					data[LangFrnFilter.IsDefault].Value = true;
				}
				query.Dispose();
				result.Dispose();
			}
		}

		public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
		{
			// The result of RemoveRows is used directly as the cancel flag before the base handler
			// runs.
			args.Cancel = TzDataViewManager.RemoveRows(rows, TzCommand.MD_DeleteLanguage);
			base.DeleteRows (args, rows);
		}

		#endregion

		protected override void OnSelectedRowChanged(TzRow row)
		{
			// A null row, the grid's new-row line and its search line all clear the pane. A row
			// with code "de " and name "German" gives the caption "de - German", because both
			// values are trimmed.
			if (row != null && row != Grid.RowNew && row != Grid.RowSearch)
			{
				TzDataRow data = row.Tag as TzDataRow;
				Pane.Caption = data["code"].StringTrimValue + " - " + data["name"].StringTrimValue;
				Pane.Items["Selected Data"].SubItems["ISO-code"].Value = data["code"].StringTrimValue;
				Pane.Items["Selected Data"].SubItems["Name"].Value = data["name"].StringTrimValue;
			}
			else
			{
				Pane.Caption = "";
				Pane.Items["Selected Data"].SubItems["ISO-code"].Value = "";
				Pane.Items["Selected Data"].SubItems["Name"].Value = "";
			}
		}

		private void RefreshCodeCombo()
		{
			// With ISO control off the combo is left unchanged. Otherwise each grid row's trimmed
			// code goes into a one-column table, and the converter's result for it replaces every
			// combo item.
			if (TzClient.Instance.Client[ClntFilter.ControlMDISO].BooleanValue)
			{
				DataTable existingCodes = new DataTable();
				existingCodes.Columns.Add("code", typeof(string));
				foreach (TzRow row in Grid.Rows)
				{
					DataRow dr = existingCodes.NewRow();
					dr["code"] = row["code"].StringTrimValue;
					existingCodes.Rows.Add(dr);
				}
				if (cmb_ISOCodes != null)
				{
					cmb_ISOCodes.Items.Clear();
					cmb_ISOCodes.Items.AddRange(converter.GetNewISOCodes(existingCodes).ToArray());
				}
			}
		}

		/// <summary>
		/// After a deletion the combo is rebuilt from the remaining rows' codes.
		/// </summary>
		private void Grid_AfterRowsDeleted(TzRow[] rows)
		{
			RefreshCodeCombo();
		}
		
		/// <summary>
		/// After a new row is created the combo is rebuilt to include that row's code.
		/// </summary>
		private void Grid_AfterRowCreated(TzRow row)
		{
			RefreshCodeCombo();
		}
	}
}
