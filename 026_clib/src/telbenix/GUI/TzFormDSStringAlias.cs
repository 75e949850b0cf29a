/*
 * Shows a dialog listing a report string builder's public aliases in a sortable, filterable grid
 * with an Aliases and a Description column. Each row keeps its alias attribute in Tag, and
 * SelectedAlias reads it from the selected row. OK is enabled only while a row with a Tag is
 * selected, and a double click then acts as OK.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using PelriDor;
using IxtaVik;

namespace TelbeNix
{
    public class TzFormDSStringAlias : TzForm
    {
        private TzDSStringBuilder builder;

        private TzButton btn_Cancel;
        private TzButton btn_OK;
        private TzGrid grid;
        private TzPanel pnl_Bottom;
        
        public TzDSStringAliasAttribute SelectedAlias
        {
            get
            {
                // Null when no row is selected or the selected row's Tag is not an alias
                // attribute.
                if (this.grid.SelectedRow == null)
                {
                    return null;
                }
                else
                {
                    return grid.SelectedRow.Tag as TzDSStringAliasAttribute;
                }
            }
        }
        
        public TzFormDSStringAlias(TzReportType reportType)
            : this(TzReportUtils.GetReportStringBuilder(reportType))
        {
        }
        
        public TzFormDSStringAlias(TzDSStringBuilder builder)
            : base(false, true)
        {
            // builder must be set before InitForm runs, because InitForm enumerates its public
            // aliases.
            this.builder = builder;
            this.InitForm();
        }

        protected override void InitForm()
        {
            base.InitForm();
            this.InitializeComponent();
            List<TzRow> gridRows = new List<TzRow>();
            // Set after InitializeComponent, which turns filtering off.
            this.grid.AllowFiltering = true; 
            this.grid.BeginUpdate();
            
            try
            {
                var column0 = new TzColumn { Name = "Aliases", CaptionID = 95514, Width = 100 , AllowEdit = false};
                this.grid.Columns.Add(column0);
                var column1 = new TzColumn { Name = "Description", CaptionID = 95517, Width = 200, AllowEdit = false };
                this.grid.Columns.Add(column1);

                foreach (var alias in this.builder.GetPublicAliases())
                {
                    var row = this.grid.NewRow();
                    string names = "";
                    int num = 0;

                    // A non-empty localised name wins; otherwise the names are joined by comma and
                    // space, so {a, b, c} becomes a, b, c with no trailing comma.
                    if (alias.LocName != string.Empty)
                    {
                        names = alias.LocName;
                    }
                    else
                    {
                        foreach (var item in alias.Aliases)
                        {
                            if (num != 0)
                            {
                                names += " ";
                            }

                            names += item;
                            if (alias.Aliases.Length != num + 1)
                            {
                                names += ",";
                            }

                            num++;
                        }
                    }

                    row["Aliases"].Value = names;
                    row["Description"].Value = alias.Description;
                    gridRows.Add(row);
                    row.Tag = alias;
                    var tableName = alias.TableName;
                }

                // Rows go in as one batch and are sorted by alias text while updates are
                // suspended; EndUpdate in finally runs even if setup throws.
                this.grid.Rows.AddRange(gridRows);
                grid.Sort("Aliases");

                // OK starts disabled in the designer and follows the selection from here on.
                grid.SelectedIndexChanged += r =>
                {
                    this.btn_OK.Enabled = this.grid.SelectedRow != null && this.grid.SelectedRow.Tag != null;
                };

                grid.MouseDoubleClick += (s, e) =>
                {
                    if (this.btn_OK.Enabled)
                    {
                        this.btn_OK.PerformClick();
                    }
                };
            }
            
            finally
            {
                this.grid.EndUpdate();
            }
        }
        
        protected override void Localization()
        {
            base.Localization();
            base.TextID = 96814;
            this.btn_OK.TextID = 520000;
            this.btn_Cancel.TextID = 520001;
        }

        void InitializeComponent()
        {
            this.pnl_Bottom = new TzPanel();
            this.btn_Cancel = new TzButton();
            this.btn_OK = new TzButton();
            this.grid = new TzGrid();
            this.pnl_Bottom.SuspendLayout();
            this.SuspendLayout();
            this.pnl_Bottom.Controls.Add(this.btn_Cancel);
            this.pnl_Bottom.Controls.Add(this.btn_OK);
            this.pnl_Bottom.Dock = DockStyle.Bottom;
            this.pnl_Bottom.Location = new Point(4, 286);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Size = new Size(378, 37);
            this.pnl_Bottom.TabIndex = 0;
            this.btn_Cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_Cancel.BackColor = SystemColors.Control;
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new Point(273, 6);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(100, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_OK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_OK.BackColor = SystemColors.Control;
            this.btn_OK.DialogResult = DialogResult.OK;
            this.btn_OK.Enabled = false;
            this.btn_OK.Location = new Point(171, 6);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new Size(100, 23);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.grid.ActivateFirstCellOnEnter = true;
            this.grid.AllowDelete = false;
            this.grid.AllowDrop = true;
            this.grid.AllowFiltering = false;
            this.grid.AllowMultiSelect = false;
            this.grid.BackColor = Color.White;
            this.grid.BorderStyle = BorderStyle.FixedSingle;
            this.grid.CanAddNewRow = false;
            this.grid.CanSearch = false;
            this.grid.ColumnBackColor = Color.LightGray;
            this.grid.ConfigActive = true;
            this.grid.ConfirmDelete = true;
            this.grid.CopyCellVisibleWhenCreateNewRow = false;
            this.grid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid.Dock = DockStyle.Fill;
            this.grid.DoNotShowCaptionCreateNewRow = false;
            this.grid.FirstVisibleRowNumber = 0;
            this.grid.LineColor = Color.LightGray;
            this.grid.Location = new Point(4, 4);
            this.grid.Name = "grid";
            this.grid.ReadOnly = false;
            this.grid.RowsCount = 0;
            this.grid.RowsCountToSendRequest = 5;
            this.grid.ShowExportExcel = true;
            this.grid.Size = new Size(378, 282);
            this.grid.Sortable = true;
            this.grid.TabIndex = 1;
            this.grid.UnFocusedSelectedColor = Color.Gray;
            this.grid.VirtualSorting = false;
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new Size(386, 327);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.pnl_Bottom);
            this.Name = "TzFormButtonEdit";
            this.Padding = new Padding(4);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.pnl_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
