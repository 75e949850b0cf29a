/*
 * A dialog for managing automatic texts. The grid is filled from the "AutoText" table of the given
 * DataSet, and each row's Tag holds its int autoTextID, or null until the row is first saved.
 * Creating or editing a row validates its name and text and saves it at once with a SaveAutoText
 * query. Deleting rows sends their ids in one DeleteAutoText query. The read-only preview box
 * shows the selected row's text expanded by a TzDateStringJokerManager, which is built from the
 * current fiscal year's start, its end and today's date.
 */
namespace PelvaTor
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;
    using PelriDor;
    using IxtaVik;

    public class TzFormAutomaticTexts : TzForm
    {
        /// <summary>
        /// Built before InitializeComponent. The same instance expands the preview text and is
        /// handed to the joker dialog, so both work against the same fiscal-year dates.
        /// </summary>
        private TzDateStringJokerManager manager;
		private TzPanel pnl_Bottom;
		private TzButton btn_OK;
		private TzGrid grid_AutoText;
        private TzTextBox tb_Preview;
        private TzLabel lbl_Preview;
        private TzButton btn_CopyToOtherClients;
        private TzButton btn_Cancel;
        private TzPanel pnl_Main;

        /// <summary>
        /// The DataSet must contain a table named "AutoText"; if it is absent, table is null and
        /// reading table.Rows throws.
        /// </summary>
        public TzFormAutomaticTexts(DataSet ds)
        {
            this.manager = new TzDateStringJokerManager(TzClient.Instance.FiscalYear.DateFrom, TzClient.Instance.FiscalYear.DateUntil, DateTime.Today);
            this.InitializeComponent();
            TzColumn columnLockedDate = new TzColumn("name", "Name");
            columnLockedDate.Width = 60;
            columnLockedDate.CaptionID = 0x1cd12;
            this.grid_AutoText.Columns.Add(columnLockedDate, -1);
            columnLockedDate = new TzColumn("text", "Text");
            columnLockedDate.Width = 190;
            columnLockedDate.CaptionID = 0x1cd13;
            this.grid_AutoText.Columns.Add(columnLockedDate, -1);
            columnLockedDate = new TzColumn("edit", "");
            columnLockedDate.Width = 20;
            TzGridButton button = new TzGridButton();
            button.Text = "...";
            button.Click += new EventHandler(this.button_Click);
            columnLockedDate.EditControl = button;
            this.grid_AutoText.Columns.Add(columnLockedDate, -1);
            DataTable table = ds.Tables["AutoText"];
            this.grid_AutoText.BeginUpdate();
            this.grid_AutoText.ClearRows();
            foreach (DataRow row in table.Rows)
            {
                TzDataRow autoText = new TzDataRow(row);
                TzRow gridRow = this.grid_AutoText.NewRow();
                gridRow["name"].Value = autoText[TzAutoTextFilter.Name].StringTrimValue;
                gridRow["text"].Value = autoText[TzAutoTextFilter.Text].StringTrimValue;
                // The id is stored as an int, because the delete and save paths cast Tag straight
                // back with (int).
                gridRow.Tag = autoText[TzAutoTextFilter.AutoTextID].IntValue;
                this.grid_AutoText.Rows.Add(gridRow);
            }
            this.grid_AutoText.EndUpdate();
        }

		/// <summary>
		/// Callers pass trimmed values, so a whitespace-only name or text also counts as empty
		/// here. The name is checked first, so at most one warning is shown.
		/// </summary>
		private bool CheckForEmptyString(string name, string text)
		{
			if (name == string.Empty)
			{
				MessageBox.Show(TzLocalization.CreateText(0x1cd10, "Name cannot be empty!", new object[0]), TzLocalization.CreateText(0x7ef68, "Warning", new object[0]), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			if (text == string.Empty)
			{
				MessageBox.Show(TzLocalization.CreateText(0x1cd11, "Text cannot be empty!", new object[0]), TzLocalization.CreateText(0x7ef68, "Warning", new object[0]), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			return true;
		}

		protected override void Localization()
		{
			base.Localization();
			base.TextID = 0x1cd0f;
			this.btn_OK.TextID = 0x7ef40;
			this.lbl_Preview.TextID = 0x1ccff;
			this.btn_CopyToOtherClients.TextID = 0xc95f;
		}

        /// <summary>
        /// The new text is written into the row before the edit check runs, so the check and the
        /// save see the new text. If the save is cancelled, the old text is put back. The event
        /// handlers are called directly here, so the dialog's result goes through the same
        /// validation, save and preview refresh as a typed edit.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            string sAutoText = this.grid_AutoText.SelectedRow["text"].StringTrimValue;
            using (TzFormAutomaticTextsJoker jokerForm = new TzFormAutomaticTextsJoker(this.manager))
            {
                jokerForm.AutoText = sAutoText;
                if (jokerForm.ShowDialog() == DialogResult.OK)
                {
                    GridEventArgs args = new GridEventArgs();
                    this.grid_AutoText.SelectedRow["text"].Value = jokerForm.AutoText;
                    this.grid_AutoText_BeforeRowEdited(args, this.grid_AutoText.SelectedRow, "text");
                    if (args.Cancel)
                    {
                        this.grid_AutoText.SelectedRow["text"].Value = sAutoText;
                    }
                    else
                    {
                        this.grid_AutoText_AfterRowEdited(this.grid_AutoText.SelectedRow, "text");
                    }
                }
            }
        }

		/// <summary>
		/// Refreshes the preview only for saved rows, not the new-row placeholder, and only when
		/// the text column changed.
		/// </summary>
		private void grid_AutoText_AfterRowEdited(TzRow row, string columnName)
		{
			if ((row != this.grid_AutoText.RowNew) && (columnName == "text"))
			{
				this.grid_AutoText_SelectedIndexChanged(this.grid_AutoText.SelectedRow);
			}
		}

        /// <summary>
        /// Both checks cancel the grid operation on failure. A passing row is saved immediately,
        /// and SaveAutoText sets its Tag, so a later edit updates that record instead of creating
        /// another.
        /// </summary>
        private void grid_AutoText_BeforeRowCreated(GridEventArgs args, TzRow row)
        {
            string sName = row["name"].StringTrimValue;
            string sText = row["text"].StringTrimValue;
            if (!this.CheckForEmptyString(sName, sText))
            {
                args.Cancel = true;
            }
            else if (!this.SaveAutoText(row, sName, sText))
            {
                args.Cancel = true;
            }
        }

		/// <summary>
		/// columnName is ignored, so an edit to either column validates and saves the whole row
		/// again.
		/// </summary>
		private void grid_AutoText_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
		{
			this.grid_AutoText_BeforeRowCreated(args, row);
		}

		/// <summary>
		/// Every selected row is cast from Tag, so each one must already have been saved. All ids
		/// go in a single query, and any error result cancels the whole deletion in the grid.
		/// </summary>
		private void grid_AutoText_BeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows)
		{
			using (TzQuery query = new TzQuery(TzCommand.DeleteAutoText))
			{
				DataTable table = query.DS.Tables.Add("AutoText");
				table.Columns.Add("autoTextID", typeof(int));
				foreach (TzRow row in rows)
				{
					int id = (int) row.Tag;
					table.Rows.Add(new object[] { id });
				}
				using (TzQuery query2 = TzClient.Manager.ProcessQuery(query))
				{
					if (query2.Result != TzCommandError.None)
					{
						args.Cancel = true;
					}
				}
			}
		}

		/// <summary>
		/// Cleared when nothing is selected or the placeholder row is current, because neither has
		/// saved text to expand.
		/// </summary>
		private void grid_AutoText_SelectedIndexChanged(TzRow row)
		{
			if ((this.grid_AutoText.SelectedRow == null) || (row == this.grid_AutoText.RowNew))
			{
				this.tb_Preview.Text = "";
			}
			else
			{
				string sText = row["text"].StringTrimValue;
				this.tb_Preview.Text = this.manager.GetString(sText);
			}
		}

		private void InitializeComponent()
        {
            this.pnl_Main = new TzPanel();
            this.tb_Preview = new TzTextBox();
            this.lbl_Preview = new TzLabel();
            this.grid_AutoText = new TzGrid();
            this.pnl_Bottom = new TzPanel();
            this.btn_Cancel = new TzButton();
            this.btn_CopyToOtherClients = new TzButton();
            this.btn_OK = new TzButton();
            this.pnl_Main.SuspendLayout();
            this.grid_AutoText.BeginInit();
            this.pnl_Bottom.SuspendLayout();
            base.SuspendLayout();
            this.pnl_Main.Controls.Add(this.tb_Preview);
            this.pnl_Main.Controls.Add(this.lbl_Preview);
            this.pnl_Main.Controls.Add(this.grid_AutoText);
            this.pnl_Main.Dock = DockStyle.Fill;
            this.pnl_Main.Location = new Point(0, 0);
            this.pnl_Main.Name = "pnl_Main";
            this.pnl_Main.Size = new Size(0x1d1, 0x191);
            this.pnl_Main.TabIndex = 0;
            this.tb_Preview.AllowPaste = true;
            this.tb_Preview.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tb_Preview.Location = new Point(6, 0x177);
            this.tb_Preview.MaxLength = 0xfa0;
            this.tb_Preview.Name = "tb_Preview";
            this.tb_Preview.ReadOnly = true;
            this.tb_Preview.Size = new Size(0x1c6, 20);
            this.tb_Preview.TabIndex = 2;
            this.tb_Preview.TabStop = false;
            this.tb_Preview.WithTooltip = true;
            this.lbl_Preview.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbl_Preview.AutoEllipsis = true;
            this.lbl_Preview.AutoSize = true;
            this.lbl_Preview.Location = new Point(9, 0x163);
            this.lbl_Preview.Name = "lbl_Preview";
            this.lbl_Preview.Size = new Size(0x2d, 13);
            this.lbl_Preview.TabIndex = 1;
            this.lbl_Preview.Text = "Preview";
            this.lbl_Preview.TextID = 0;
            this.lbl_Preview.TooltipText = "";
            this.grid_AutoText.ActivateFirstCellOnEnter = true;
            this.grid_AutoText.AllowDelete = true;
            this.grid_AutoText.AllowDrop = true;
            this.grid_AutoText.AllowFiltering = false;
            this.grid_AutoText.AllowMultiSelect = false;
            this.grid_AutoText.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left | AnchorStyles.Right;
            this.grid_AutoText.BackColor = Color.White;
            this.grid_AutoText.BorderColor = Color.Black;
            this.grid_AutoText.BorderStyle = BorderStyle.FixedSingle;
            this.grid_AutoText.CanAddNewRow = true;
            this.grid_AutoText.CanSearch = false;
            this.grid_AutoText.ColumnBackColor = Color.LightGray;
            this.grid_AutoText.ConfigActive = true;
            this.grid_AutoText.ConfirmDelete = true;
            this.grid_AutoText.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_AutoText.DashStyle = DashStyle.Dot;
            this.grid_AutoText.DoNotShowCaptionCreateNewRow = false;
            this.grid_AutoText.FirstVisibleRowNumber = 0;
            this.grid_AutoText.LineColor = Color.LightGray;
            this.grid_AutoText.Location = new Point(6, 6);
            this.grid_AutoText.Name = "grid_AutoText";
            this.grid_AutoText.ReadOnly = false;
            this.grid_AutoText.RowsCount = 0;
            this.grid_AutoText.RowsCountToSendRequest = 5;
            this.grid_AutoText.ShowExportExcel = true;
            this.grid_AutoText.Size = new Size(0x1c6, 0x15a);
            this.grid_AutoText.Sortable = true;
            this.grid_AutoText.TabIndex = 0;
            this.grid_AutoText.UnFocusedSelectedColor = Color.Gray;
            this.grid_AutoText.VirtualSorting = false;
            this.grid_AutoText.BeforeRowCreated += new RowBeforeEventHandler(this.grid_AutoText_BeforeRowCreated);
            this.grid_AutoText.BeforeRowsDeleted += new RowsBeforeEventHandler(this.grid_AutoText_BeforeRowsDeleted);
            this.grid_AutoText.BeforeRowEdited += new RowBeforeEditedEventHandler(this.grid_AutoText_BeforeRowEdited);
            this.grid_AutoText.AfterRowEdited += new RowAfterEditedEventHandler(this.grid_AutoText_AfterRowEdited);
            this.grid_AutoText.SelectedIndexChanged += new RowEventHandler(this.grid_AutoText_SelectedIndexChanged);
            this.pnl_Bottom.Controls.Add(this.btn_Cancel);
            this.pnl_Bottom.Controls.Add(this.btn_CopyToOtherClients);
            this.pnl_Bottom.Controls.Add(this.btn_OK);
            this.pnl_Bottom.Dock = DockStyle.Bottom;
            this.pnl_Bottom.Location = new Point(0, 0x191);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Size = new Size(0x1d1, 0x25);
            this.pnl_Bottom.TabIndex = 1;
            this.btn_Cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_Cancel.BackColor = SystemColors.Control;
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new Point(0x15c, 6);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(0x70, 0x17);
            this.btn_Cancel.TabIndex = 6;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_CopyToOtherClients.BackColor = SystemColors.Control;
            this.btn_CopyToOtherClients.DialogResult = DialogResult.Cancel;
            this.btn_CopyToOtherClients.Location = new Point(6, 6);
            this.btn_CopyToOtherClients.Name = "btn_CopyToOtherClients";
            this.btn_CopyToOtherClients.Size = new Size(0xa5, 0x17);
            this.btn_CopyToOtherClients.TabIndex = 5;
            this.btn_CopyToOtherClients.Text = "Copy to other client(s)";
            this.btn_CopyToOtherClients.TextID = 0;
            this.btn_CopyToOtherClients.TooltipText = "";
            this.btn_CopyToOtherClients.UseVisualStyleBackColor = true;
            this.btn_CopyToOtherClients.Click += new EventHandler(this.btn_CopyToOtherClients_Click);
            this.btn_OK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_OK.BackColor = SystemColors.Control;
            this.btn_OK.DialogResult = DialogResult.OK;
            this.btn_OK.Location = new Point(0xe6, 6);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new Size(0x70, 0x17);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = true;
            base.AcceptButton = this.btn_OK;
            base.CancelButton = this.btn_Cancel;
            base.ClientSize = new Size(0x1d1, 0x1b6);
            base.Controls.Add(this.pnl_Main);
            base.Controls.Add(this.pnl_Bottom);
            base.MinimizeBox = false;
            this.MinimumSize = new Size(0x1e1, 0x1dd);
            base.Name = "TzFormAutomaticTexts";
            this.pnl_Main.ResumeLayout(false);
            this.pnl_Main.PerformLayout();
            this.grid_AutoText.EndInit();
            this.pnl_Bottom.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Empty GUIDs from the export dialog are dropped. The copy query is sent only when at
        /// least one client remains, so choosing none sends nothing.
        /// </summary>
        private void btn_CopyToOtherClients_Click(object sender, EventArgs e)
        {
            using (TzFormDataViewExport frm = new TzFormDataViewExport())
            {
                frm.SetExportToOtherClientsOnly();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    using (TzQuery query = new TzQuery(this, TzCommand.CopyAutoTexts))
                    {
                        DataTable table = query.DS.Tables.Add("Client");
                        table.Columns.Add("GUID", typeof(Guid));
                        foreach (Guid guid in frm.list_ClientGuid)
                        {
                            if (!(guid == Guid.Empty))
                            {
                                table.Rows.Add(new object[] { guid });
                            }
                        }
                        if (table.Rows.Count != 0)
                        {
                            TzClient.Manager.Query(query);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends -1 as the id for a row that has never been saved. For example, a new row with a
        /// null Tag goes out with id -1; if the reply's first AutoText row then holds autoTextID
        /// 42, Tag becomes 42, and the next save of that row sends 42.
        /// </summary>
        private bool SaveAutoText(TzRow row, string name, string text)
        {
            TzCommandError error;
            int id;
            if (row.Tag == null)
            {
                id = -1;
            }
            else
            {
                id = (int) row.Tag;
            }
            using (TzQuery query = new TzQuery(TzCommand.SaveAutoText))
            {
                DataTable table = query.DS.Tables.Add("AutoText");
                table.Columns.Add("autoTextID", typeof(int));
                table.Columns.Add("name", typeof(string));
                table.Columns.Add("text", typeof(string));
                table.Rows.Add(new object[] { id, name, text });
                using (TzQuery query2 = TzClient.Manager.ProcessQuery(query))
                {
                    error = query2.Result;
                    // Tag is changed only on success, so a failed first save leaves it null and
                    // the row is still treated as new.
                    if (error == TzCommandError.None)
                    {
                        id = (int) query2.DS.Tables["AutoText"].Rows[0]["autoTextID"];
                        row.Tag = id;
                    }
                }
            }
            return (error == TzCommandError.None);
        }
    }
}
