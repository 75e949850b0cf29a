/*
 * Shows a checkable grid of clients from a DataTable, fetches the bank table, and on Synchronize
 * builds DS from the bank table plus the checked client rows. Init must run first: it fills the
 * grid, tagging each grid row with its source DataRow, then awaits BankTableRetreiver.GetBankTable
 * and enables Synchronize only if that fetch succeeds. The Synchronize button carries
 * DialogResult.OK, and its click handler turns the checked rows into DS, which is null when no row
 * is checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelriDor;

namespace IxtaVik
{
    /// <summary>
    /// Lets the user choose the clients whose data is to be synchronized with the bank list.
    /// </summary>
    [TzCustomConfigClass]
    public class TzBankSyncWizardControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The bank list table and the table of the selected clients; null if no client is selected.
        /// </summary>
        public DataSet                          DS { get; private set; }
        /// <summary>
        /// Bank list from GetBankTable; it stays null until Init's fetch completes, and
        /// CreateDataSet then adds no bank table.
        /// </summary>
        private DataTable                       m_bankTable;
        private TzURLForm                       m_urlForm;
        /// <summary>
        /// Source client table given to Init; its schema is cloned for the selected rows, and while
        /// it is null CreateDataSet leaves DS unchanged.
        /// </summary>
        private DataTable                       dt_Client;
        private System.ComponentModel.IContainer components;
        private TzGrid                          gridClients;
        private TzPanel                         tzPanel1;
        public TzButton                         btn_Synchronize;
        public TzButton                         btn_Cancel;

        /// <inheritdoc />
        public TzBankSyncWizardControl()
        {
            InitializeComponent();

            // Stays disabled until Init has fetched the bank table.
            btn_Synchronize.Enabled = false;

            // Editable checkbox column; CreateDataSet reads its BoolValue to pick rows, and the
            // select-all handlers set it.
            var checkCol = new TzColumn
                                   {
                                       Name = "process",
                                       AllowEdit = true,
                                       Width = 40,
                                       EditControl = new TzGridCheckBox()
                                   };
            gridClients.Columns.Add(checkCol);

            var codeCol = new TzColumn
                                  {
                                      Name = "code",
                                      Caption  = "Client#",
                                      CaptionID = 282012,
                                      AllowEdit = false,
                                      Width = 45,
                                  };
            gridClients.Columns.Add(codeCol);

            var nameCol = new TzColumn
                                  {
                                      Name = "name",
                                      Caption = "Client Name",
                                      CaptionID = 282013,
                                      AllowEdit = false,
                                      Width = 150
                                  };
            gridClients.Columns.Add(nameCol);

            gridClients.CanSearch       = true;
            gridClients.AllowFiltering  = true;

            // Ties the grid's select-all toggle to the process checkbox column.
            gridClients.SelectAllColumn = (TzColumn)gridClients.Columns["process"];

            Localization();
        }

        private void Localization()
        {
            TzLocalization.Localize(btn_Synchronize, "ID_SYNCHRONIZE");
            btn_Cancel.TextID = 520001;
        }

        private void CreateDataSet()
        {
            if (dt_Client != null)
            {
                // Clone copies the columns but no rows, so the checked DataRows can be imported
                // with the same schema; 3 checked out of 10 gives a 3-row table.
                var newTable = dt_Client.Clone();

                foreach (TzRow row in gridClients.Rows)
                {
                    if (row["process"].BoolValue)
                    {
                        // The Tag holds the source DataRow set in Init, so the whole row is
                        // copied, not just the code and name shown in the grid.
                        newTable.ImportRow((DataRow)row.Tag);
                    }
                }

                // With no checked row DS becomes null, so callers must check it before use.
                if (newTable.Rows.Count > 0)
                {
                    DS = new DataSet();

                    if (m_bankTable != null)
                    {
                        // Added first, the bank table is Tables[0] and the client table follows
                        // it.
                        DS.Tables.Add(m_bankTable);
                    }

                    DS.Tables.Add(newTable);
                }
                else
                    DS = null;
            }
        }

        /// <summary>
        /// Fill the user controller using client specific data.
        /// </summary>
        /// <param name="dtClient"><see cref="DataTable"/> containing every client data.</param>
        public async Task<bool> Init(DataTable dtClient)
        {
            dt_Client = dtClient;
            // A null table returns false before the grid is touched or the bank table fetched.
            if (dt_Client == null)
                return false;

            m_urlForm               = new TzURLForm();

            // BeginUpdate and EndUpdate in try/finally avoid a redraw per row and resume drawing
            // even if a row copy throws, as it would if the table lacked a code or name column.
            gridClients.BeginUpdate();
            try
            {
                gridClients.Rows.Clear();

                var rows = new List<TzRow>();

                foreach (DataRow row in dt_Client.Rows)
                {
                    var r = gridClients.NewRow();
                    r.Tag           = row;
                    r["code"].Value = row["code"];
                    r["name"].Value = row["name"];
                    rows.Add(r);
                }

                // Rows are collected first and added in one batch.
                gridClients.Rows.AddRange(rows);
            }
            finally
            {
                gridClients.EndUpdate();
            }

            try
            {
                // Awaiting keeps the UI responsive during the fetch; CancellationToken.None means
                // the fetch cannot be cancelled.
                m_bankTable = await BankTableRetreiver.GetBankTable(CancellationToken.None);
                btn_Synchronize.Enabled = true;
                return true;
            }
            catch (Exception e)
            {
                // Any fetch failure is shown in an error box owned by the parent form, and Init
                // returns false with Synchronize still disabled.
                var form = FindForm();
                var title = "Exception";
                MessageBox.Show(form, e.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void btn_SelectAll_Click(object sender, EventArgs e)
        {
            foreach (TzRow tzRow in gridClients.Rows)
            {
                // Checks the process box of each row in gridClients.Rows.
                tzRow["process"].Value = true;
            }
        }

        private void btn_deSelectAll_Click(object sender, EventArgs e)
        {
            foreach (TzRow tzRow in gridClients.Rows)
            {
                tzRow["process"].Value = false;
            }
        }

        private void btn_Synchronize_Click(object sender, EventArgs e)
        {
            // Builds DS from the current checks; the button's DialogResult.OK lets a hosting
            // dialog close with OK after this handler.
            CreateDataSet();
        }

        #region InitializeComponents

        /// <summary>
        /// Designer layout; it sets CanSearch to false, which the constructor then overrides to
        /// true.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridClients = new PelriDor.TzGrid();
            this.tzPanel1 = new PelriDor.TzPanel();
            this.btn_Synchronize = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.tzPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridClients
            // 
            this.gridClients.ActivateFirstCellOnEnter = true;
            this.gridClients.AllowDelete = false;
            this.gridClients.AllowDrop = true;
            this.gridClients.AllowFiltering = true;
            this.gridClients.AllowMultiSelect = false;
            this.gridClients.BackColor = System.Drawing.Color.White;
            this.gridClients.CanAddNewRow = false;
            this.gridClients.CanSearch = false;
            this.gridClients.ColumnBackColor = System.Drawing.Color.LightGray;
            this.gridClients.ConfigActive = true;
            this.gridClients.ConfirmDelete = false;
            this.gridClients.CopyCellVisibleWhenCreateNewRow = false;
            this.gridClients.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridClients.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridClients.DoNotShowCaptionCreateNewRow = false;
            this.gridClients.FirstVisibleRowNumber = 0;
            this.gridClients.LineColor = System.Drawing.Color.LightGray;
            this.gridClients.Location = new System.Drawing.Point(0, 0);
            this.gridClients.Name = "gridClients";
            this.gridClients.ReadOnly = false;
            this.gridClients.RowsCount = 0;
            this.gridClients.RowsCountToSendRequest = 5;
            this.gridClients.ShowExportExcel = true;
            this.gridClients.Size = new System.Drawing.Size(799, 329);
            this.gridClients.Sortable = true;
            this.gridClients.TabIndex = 4;
            this.gridClients.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.gridClients.VirtualSorting = false;
            // 
            // tzPanel1
            // 
            this.tzPanel1.Controls.Add(this.btn_Synchronize);
            this.tzPanel1.Controls.Add(this.btn_Cancel);
            this.tzPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tzPanel1.Location = new System.Drawing.Point(0, 329);
            this.tzPanel1.Name = "tzPanel1";
            this.tzPanel1.Size = new System.Drawing.Size(799, 34);
            this.tzPanel1.TabIndex = 5;
            // 
            // btn_Synchronize
            // 
            this.btn_Synchronize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Synchronize.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Synchronize.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Synchronize.Enabled = false;
            this.btn_Synchronize.Location = new System.Drawing.Point(590, 6);
            this.btn_Synchronize.Name = "btn_Synchronize";
            this.btn_Synchronize.Size = new System.Drawing.Size(100, 23);
            this.btn_Synchronize.TabIndex = 3;
            this.btn_Synchronize.Text = "Synchronize";
            this.btn_Synchronize.TextID = 0;
            this.btn_Synchronize.TooltipText = "";
            this.btn_Synchronize.UseVisualStyleBackColor = true;
            this.btn_Synchronize.Click += new System.EventHandler(this.btn_Synchronize_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(696, 6);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(100, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // TzBankSyncWizardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridClients);
            this.Controls.Add(this.tzPanel1);
            this.MinimumSize = new System.Drawing.Size(690, 225);
            this.Name = "TzBankSyncWizardControl";
            this.Size = new System.Drawing.Size(799, 363);
            this.tzPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
