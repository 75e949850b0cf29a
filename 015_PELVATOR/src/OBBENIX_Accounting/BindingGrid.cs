/*
 * Shows a DataTable, or a list of objects turned into one, in the TzGrid it extends. Setting
 * DataTable or calling SetSource stores the table and calls FillData. FillData clears the grid,
 * builds columns through InitColumns, then makes one grid row per DataRow. GetDataColumns,
 * DefineColumn, CanRemoveColumn, OnBeforeFillRow, OnAfterFillRow and FillCellValue are the virtual
 * hooks a derived grid overrides to pick columns, editors and cell values. When the table came
 * from SetSource, _sourceItems lines up with its rows by index, and each grid row's Tag gets the
 * matching object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PelriDor;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;

namespace AccountingSynchronization
{
    public class BindingGrid : TzGrid
    {
        protected DataTable _dataSource;
        // Objekte, aus denen SetSource die Tabelle gebaut hat (je Zeile der Tabelle eines); Tag der Zeilen
        private IList _sourceItems;

        public BindingGrid()
        {
            ConfigActive = false;
        }

        [
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
            Browsable(false)
        ]
        public DataTable DataTable
        {
            get
            {
                return _dataSource;
            }
            set
            {
                // Drops the objects of an earlier SetSource call, so rows of the new table get no
                // Tag from stale items.
                _sourceItems = null;
                _dataSource = value;
                FillData();
            }
        }

        /// <summary>
        /// Zeigt Objekte an: je öffentliche Eigenschaft eine Spalte (Nullable als ihr Grundtyp), je Objekt eine Zeile,
        /// deren Tag das Objekt ist.
        /// </summary>
        public void SetSource<T>(IEnumerable<T> items)
        {
            // Only readable, non-indexed properties become columns, because GetValue is called
            // below without index arguments.
            var properties = typeof(T).GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
            DataTable table = new DataTable(typeof(T).Name);
            foreach (var property in properties)
            {
                // DataColumn does not accept Nullable<T> as its type, so an int? property becomes
                // an Int32 column.
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            }
            // The items are materialized once, so a null or lazy sequence is read a single time
            // and list index i stays the object of table row i, which FillData relies on for Tag.
            List<T> list = (items ?? Enumerable.Empty<T>()).ToList();
            foreach (T item in list)
            {
                DataRow row = table.NewRow();
                foreach (var property in properties)
                {
                    // A null value, such as a decimal? Amount that is null, is stored as
                    // DBNull.Value, which FillCellValue later hides.
                    row[property.Name] = property.GetValue(item, null) ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            _sourceItems = list;
            _dataSource = table;
            FillData();
        }

        /// <summary>Die Spalten der Quelle, die das Gitter zeigt (Ableitungen blenden Spalten aus).</summary>
        protected virtual DataColumn[] GetDataColumns()
        {
            return _dataSource == null ? new DataColumn[0] : _dataSource.Columns.Cast<DataColumn>().ToArray();
        }

        public void Clear()
        {
            BeginUpdate();
            try
            {
                Rows.Clear();
                Columns.Clear();
            }
            finally
            {
                EndUpdate();
            }
        }

        public void AutoResizeColumns()
        {
            BeginUpdate();
            try
            {
                if (Columns.Count > 0)
                {
                    // Each column gets an equal share minus 3 pixels: Width 600 with 4 columns
                    // gives 147 each. The Count check avoids dividing by zero.
                    int width = this.Width / Columns.Count - 3;
                    foreach (TzColumn column in this.Columns)
                    {
                        column.Width = width;
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        public virtual void FillData()
        {
            // Clearing first removes all rows and columns, so InitColumns starts from an empty
            // column list.
            this.Clear();
            if (_dataSource == null)
            {
                // This return comes before BeginUpdate, so no EndUpdate is owed.
                return;
            }
            BeginUpdate();
            try
            {
                List<TzRow> rows = new List<TzRow>();
                if (_dataSource.Columns.Count == 0)
                {
                    // Leaving here still runs EndUpdate in finally, and the grid stays empty.
                    return;
                }

                InitColumns();

                for (int index = 0; index < _dataSource.Rows.Count; index++)
                {
                    DataRow dr = _dataSource.Rows[index];
                    TzRow row = this.NewRow();
                    // Tag is set only for tables built by SetSource, because a table set through
                    // DataTable leaves _sourceItems null. The index check covers rows added to the
                    // table after SetSource.
                    if (_sourceItems != null && index < _sourceItems.Count)
                    {
                        row.Tag = _sourceItems[index];
                    }
                    this.OnBeforeFillRow(row, dr);

                    foreach (TzColumn column in Columns)
                    {
                        // Each grid column's name is looked up in the DataRow, so every grid
                        // column must also be a column of the table.
                        this.FillCellValue(column, row, row[column.Name], dr[column.Name]);
                    }
                    this.OnAfterFillRow(row, dr);

                    rows.Add(row);
                }

                // Rows are added in one call after every row hook has run.
                Rows.AddRange(rows);
            }
            finally
            {
                EndUpdate();
            }
        }

        protected virtual void InitColumns(bool autoWidth = true)
        {
            DataColumn[] dataColumns = GetDataColumns();
            // Math.Max keeps an empty column set from dividing by zero; Width 500 with 3 columns
            // gives 163 each.
            int width = this.Width / Math.Max(1, dataColumns.Length) - 3;
            HashSet<string> columnNames = new HashSet<string>();

            foreach (DataColumn dc in dataColumns)
            {
                bool alreadyExists = false;
                TzColumn column = null;
                // A grid column with the same name is reused, not duplicated.
                if (this.Columns.Contains(dc.ColumnName))
                {
                    alreadyExists = true;
                    column = this.Columns[dc.ColumnName];
                }
                else
                {
                    column = new TzColumn(dc.ColumnName, dc.ColumnName);
                }
                if (autoWidth)
                {
                    column.Width = width;
                }
                // A false result drops the column: a new one is never added, and an existing one
                // is removed.
                if (DefineColumn(column, dc.DataType))
                {
                    if (!alreadyExists)
                    {
                        alreadyExists = true;
                        this.Columns.Add(column);
                    }
                }
                else
                {
                    if (alreadyExists)
                    {
                        alreadyExists = false;
                        this.Columns.Remove(column);
                    }
                }

                // Only columns that stay in the grid are recorded for the cleanup pass below.
                if (alreadyExists)
                {
                    columnNames.Add(dc.ColumnName);
                }

            }

            // This pass removes grid columns with no kept data column, unless CanRemoveColumn
            // keeps them. i advances only when nothing was removed, since RemoveAt shifts later
            // columns down.
            int i = 0;
            while (i < this.Columns.Count)
            {
                var columnName = Columns[i].Name;
                if (!columnNames.Contains(columnName) && this.CanRemoveColumn(columnName))
                {
                    this.Columns.RemoveAt(i);
                }
                else i++;
            }
        }

        protected virtual bool CanRemoveColumn(string columnName)
        {
            return true;
        }

        /// <summary>
        /// Picks an editor by data type, and other types keep the column's current EditControl. The
        /// base always returns true, so a derived grid returns false to hide a column.
        /// </summary>
        protected virtual bool DefineColumn(TzColumn column, Type type)
        {
            if (type == typeof(bool))
            {
                column.EditControl = new TzGridCheckBox();
            }
            else if (type == typeof(decimal))
            {
                column.EditControl = new TzGridNumberEdit();
            }
            else if (type == typeof(DateTime))
            {
                column.EditControl = new TzGridDatePicker();
            }
            return true;
        }

        protected virtual void OnBeforeFillRow(TzRow row, DataRow dr)
        {

        }

        protected virtual void OnAfterFillRow(TzRow row, DataRow dr)
        {

        }

        protected virtual void FillCellValue(TzColumn column, TzRow row, TzCell cell, object value)
        {
            cell.Value = value;
            // The value is stored even when the cell is hidden. Null, DBNull, and
            // DateTime.MinValue in a date picker column show as empty cells.
            if ((value == null) || (value == DBNull.Value))
            {
                cell.Visible = false;
            }
            else if((column.EditControl is TzGridDatePicker) && (value is DateTime) && ((DateTime)value == DateTime.MinValue))
            {
                cell.Visible = false;
            }
        }
    }

}
