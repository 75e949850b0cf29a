/*
 * Shows each table of a DataSet on its own tab, with a MappingGrid inside each tab that edits
 * column mappings through a shared SyncManager. All tabs are created first, and then each one is
 * filled with its grid. The first grid gets its new row selected and takes focus. On resize, each
 * grid's columns are re-fitted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace AccountingSynchronization
{
    public class DataControl : TabControl, IDataControl
    {
        public void Clear()
        {
            TabPages.Clear();
        }

        /// <summary>
        /// Tables with no columns get no tab. Creating every tab before building any grid lets the
        /// tab strip appear in full while the slower grid setup runs.
        /// </summary>
        public void FillData(SyncManager syncManager, DataSet ds)
        {
            Clear();

            if (ds == null)
            {
                return;
            }

            var first = true;
            var tabLookup = new Dictionary<string, TabPage>();
            foreach (DataTable dt in ds.Tables)
            {
                if (dt.Columns.Count > 0)
                {
                    var page = new TabPage(dt.TableName);
                    tabLookup.Add(dt.TableName, page);
                    TabPages.Add(page);
                }
            }

            foreach (DataTable dt in ds.Tables)
            {
                if (dt.Columns.Count > 0)
                {
                    // Pumps pending window messages between grids so the UI keeps repainting while
                    // many tables load.
                    Application.DoEvents();
                    var page = tabLookup[dt.TableName];
                    var bindingGrid = new MappingGrid(syncManager);
                    bindingGrid.Size = page.ClientSize;
                    bindingGrid.ForeColor = Color.Black;
                    bindingGrid.Dock = DockStyle.Fill;
                    bindingGrid.DataTable = dt;
                    bindingGrid.AutoResizeColumns();
                    page.SuspendLayout();
                    page.Controls.Add(bindingGrid);
                    page.ResumeLayout(false);

                    // Only the first grid that is built gets the selection and focus. Later grids
                    // leave them alone.
                    if (first)
                    {
                        first = false;
                        bindingGrid.SelectedRow = bindingGrid.RowNew;
                        bindingGrid.Focus();
                    }
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            foreach (var page in TabPages)
            {
                // Each page holds at most the one grid added in FillData, so the grid is
                // Controls[0].
                if (((TabPage)page).Controls.Count > 0)
                {
                    (((TabPage)page).Controls[0] as BindingGrid).AutoResizeColumns();
                }
            }
        }
    }
}
