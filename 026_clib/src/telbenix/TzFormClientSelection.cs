/*
 * Shows clients in a grid with a checkbox column, lets the user tick some, and writes the ticks
 * back onto the client objects when OK is clicked. The caller fills the grid with FillData, and
 * each row's Tag keeps its Client. SelectedClients reads the ticks from the rows. OK is enabled
 * only while at least one row is ticked, and this is rechecked when the form is shown and after
 * each row edit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using PelriDor;
using DradaVel;
using IxtaVik;

namespace TelbeNix
{
	public class TzFormClientSelection : TzForm
	{
		private IContainer components;
		
		private TzButton btn_OK, btn_Cancel;
		private TzGrid gridClientSelect;
		
		public TzFormClientSelection()
		{
		}
		
		/// <summary>
		/// Built fresh on each read by scanning every grid row in grid order; an empty grid gives
		/// an empty list.
		/// </summary>
		public List<Client> SelectedClients
		{
			get
			{
				var result = new List<Client>();
				
				foreach (TzRow row in gridClientSelect.Rows)
				{
					if (row["selected"].BoolValue)
					{
						result.Add(row.Tag as Client);
					}
				}
				
				return result;
			}
		}
		
		protected override void InitForm()
		{
			base.InitForm ();
			// Must run before the column setup below, since it creates gridClientSelect.
			InitializeComponent();
			
			// The names "selected", "code" and "name" are the keys that FillData, SelectedClients
			// and the F3 handler use.
			var column = new TzColumn { Name = "selected", Caption = "", Width = 24, AllowEdit = true, EditControl = new TzGridCheckBox(), CaptionID = -1 };
			gridClientSelect.Columns.Add(column, -1);
			column = new TzColumn { Name = "code", Caption = "Client#", Width = 100, AllowEdit = false, CaptionID = 3000 };
			gridClientSelect.Columns.Add(column, -1);
			column = new TzColumn { Name = "name", Caption = "Name", Width = 200, AllowEdit = false, CaptionID = 3001 };
			gridClientSelect.Columns.Add(column, -1);
			
			gridClientSelect.AfterRowEdited += new RowAfterEditedEventHandler(gridClientSelect_AfterRowEdited);
		}
		
		protected override void Localization()
		{
			base.Localization();
			
			TextID = 304000;

			btn_OK.TextID = 252005;
			btn_Cancel.TextID = 252006;
		}
		
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			
			// OK starts disabled from the designer; this enables it if FillData loaded rows that
			// are already ticked.
			CheckState();
			gridClientSelect.Focus();
		}
		
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F3)
			{
				// F3 moves to the search row's name cell; returning true stops further key
				// handling.
				gridClientSelect.ActivateCell(gridClientSelect.RowSearch["name"], false);
				
				return true;
			}
			
			return base.ProcessCmdKey(ref msg, keyData);
		}
		
		public void FillData(List<Client> clients)
		{
			gridClientSelect.BeginUpdate();
			gridClientSelect.ClearRows();
			var rows = new List<TzRow>();
			
			foreach (var client in clients)
			{
				var row = gridClientSelect.NewRow();

				row.Tag = client;
				// The checkbox starts from the client's stored Selected flag, so earlier choices
				// show again.
				row["selected"].Value = client[TzClientFrnFilter.Selected].BooleanValue;
				row["selected"].Editable = true;
				row["code"].Value = client[TzClientFilter.Code].StringTrimValue;
				row["code"].Editable = false;
				row["name"].Value = client[TzClientFilter.Name].StringTrimValue;
				row["name"].Editable = false;
				
				rows.Add(row);
			}
			
			gridClientSelect.Rows.AddRange(rows);
			gridClientSelect.EndUpdate();
			
			if (gridClientSelect.Rows.Count > 0)
			{
				gridClientSelect.SelectedRow = gridClientSelect.Rows[0];
			}
		}
		
		private void CheckState()
		{
			btn_OK.Enabled = SelectedClients.Count > 0;
		}
		
		private void gridClientSelect_AfterRowEdited(TzRow row, string columnName)
		{
			CheckState();
		}
		
		private void btn_OK_Click(object sender, EventArgs e)
		{
			// Writes back every row's state, unticks included; Cancel skips this, so the clients
			// keep their earlier flags.
			foreach (TzRow row in gridClientSelect.Rows)
			{
				(row.Tag as Client)[TzClientFrnFilter.Selected].Value = row["selected"].BoolValue;
			}
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			btn_OK = new PelriDor.TzButton();
			btn_Cancel = new PelriDor.TzButton();
			gridClientSelect = new PelriDor.TzGrid();

			this.SuspendLayout();
			// 
			// btn_OK
			// 
			btn_OK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			btn_OK.BackColor = SystemColors.Control;
			btn_OK.DialogResult = DialogResult.OK;
			btn_OK.Enabled = false;
			btn_OK.Location = new System.Drawing.Point(352, 342);
			btn_OK.Name = "btn_OK";
			btn_OK.Size = new System.Drawing.Size(112, 24);
			btn_OK.TabIndex = 1;
			btn_OK.Text = "OK";
			btn_OK.TextID = 0;
			btn_OK.TooltipText = "";
			btn_OK.UseVisualStyleBackColor = false;

			btn_OK.Click += new EventHandler(btn_OK_Click);

			// 
			// btn_Cancel
			// 
			btn_Cancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			btn_Cancel.BackColor = SystemColors.Control;
			btn_Cancel.DialogResult = DialogResult.Cancel;
			btn_Cancel.Location = new System.Drawing.Point(470, 342);
			btn_Cancel.Name = "btn_Cancel";
			btn_Cancel.Size = new System.Drawing.Size(112, 24);
			btn_Cancel.TabIndex = 2;
			btn_Cancel.Text = "Cancel";
			btn_Cancel.TextID = 0;
			btn_Cancel.TooltipText = "";
			btn_Cancel.UseVisualStyleBackColor = false;

			//
			// gridClientSelect
			//
			gridClientSelect.ActivateFirstCellOnEnter = false;
			gridClientSelect.AllowDelete = false;
			gridClientSelect.AllowDrop = true;
			gridClientSelect.AllowFiltering = true;
			gridClientSelect.AllowMultiSelect = true;
			gridClientSelect.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
			gridClientSelect.BackColor = Color.White;
			gridClientSelect.BorderStyle = BorderStyle.FixedSingle;
			gridClientSelect.CanAddNewRow = false;
			gridClientSelect.CanSearch = true;
			gridClientSelect.ColumnBackColor = Color.LightGray;
			gridClientSelect.ConfigActive = true;
			gridClientSelect.ConfirmDelete = true;
			gridClientSelect.CopyCellVisibleWhenCreateNewRow = false;
			gridClientSelect.DashStyle = DashStyle.Dot;
			gridClientSelect.DoNotShowCaptionCreateNewRow = false;
			gridClientSelect.FirstVisibleRowNumber = 0;
			gridClientSelect.LineColor = Color.LightGray;
			gridClientSelect.Location = new System.Drawing.Point(12, 3);
			gridClientSelect.Name = "gridClientSelect";
			gridClientSelect.ReadOnly = false;
			gridClientSelect.RowsCount = 0;
			gridClientSelect.RowsCountToSendRequest = 5;
			gridClientSelect.ShowExportExcel = true;
			gridClientSelect.Size = new System.Drawing.Size(570, 331);
			gridClientSelect.Sortable = true;
			gridClientSelect.TabIndex = 0;
			gridClientSelect.UnFocusedSelectedColor = Color.Gray;
			gridClientSelect.VirtualSorting = false;

			//
			// TzFormClientSelection
			//
			AcceptButton = btn_OK;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btn_Cancel;
			ClientSize = new System.Drawing.Size(594, 376);
			Controls.Add(gridClientSelect);
			Controls.Add(btn_OK);
			Controls.Add(btn_Cancel);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			Name = "TzFormClientSelection";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Client Selection";

			this.ResumeLayout(false);
		}
		#endregion
	}
}
