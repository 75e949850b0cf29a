/*
 * Shows a read-only preview of a data table whose new-entry row becomes a header of combo boxes.
 * Through these, the user assigns a synchronization column type to each source column. An edit in
 * that row is turned into TemplateColumn entries and passed to SyncManager.RemapColumns. The row
 * is then refilled from SyncManager.Template. Two dictionaries convert between localized type
 * names and ColumnType values in both directions. Each combo box offers only types not yet used by
 * another column, so the UI lets each type go to at most one column.
 */
using System.Collections.Generic;
using System.Linq;
using PelvaTor.Controls;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using PelriDor;
using IxtaVik;
using System;

namespace AccountingSynchronization
{
    public class MappingGrid : BindingGrid
    {
        private readonly SyncManager _syncManager;
        private readonly Dictionary<string, ColumnType> _dictNameType =
            new Dictionary<string, ColumnType>();
        private readonly Dictionary<ColumnType, string> _dictTypeName =
            new Dictionary<ColumnType, string>();
        private readonly string ID_MappingGrid_column = TzLocalization.LocalizeDef("ID_MappingGrid_column", "Column");

        /// <summary>
        /// The syncManager must not be null. FillColumnTypes and OnCellEndEdit read and update its
        /// Template.
        /// </summary>
        public MappingGrid(SyncManager syncManager)
            : this()
        {
            _syncManager = syncManager ?? throw new ArgumentNullException(nameof(syncManager));
        }

        protected MappingGrid()
        {
            CanSearch = false;
            CanAddNewRow = true;
            DoNotShowCaptionCreateNewRow = true;

            // Builds the name-to-type and type-to-name lookups from every enum value. Two values
            // with the same localized name would make Add throw here.
            foreach (var syncColumnType in Enum.GetValues(typeof(AccountingSynchronizationColumnType)).OfType<AccountingSynchronizationColumnType>())
            {
                var name = syncColumnType.Localize();
                // gleiche Werte: ColumnType der Vorlage hat die Werte dieser Spaltenarten
                ColumnType type = (ColumnType)syncColumnType;
                _dictNameType.Add(name, type);
                _dictTypeName.Add(type, name);
            }
        }

        public override void FillData()
        {
            base.FillData();

            foreach (TzColumn column in Columns)
                column.AllowSort = false;
            FillColumnTypes();
        }

        protected override bool DefineColumn(TzColumn column, Type type)
        {
            column.Caption = column.Caption.Replace("Column", ID_MappingGrid_column);
            // This text editor is replaced by a combo box in FillColumnTypes.
            column.EditControl = new TzGridEdit();
            return true;
        }

        protected override void FillCellValue(TzColumn column, TzRow row, TzCell cell, object value)
        {
            base.FillCellValue(column, row, cell, value);
            // Data cells stay read-only; only the new row is edited.
            cell.Editable = false;
        }

        protected override void OnBeforeRowCreated(ref GridEventArgs args, TzRow row)
        {
            // Cancelling here stops the new row from ever becoming a data row, so it acts only as
            // the mapping header.
            args.Cancel = true;
            base.OnBeforeRowCreated(ref args, row);
        }

        protected override void OnCellEndEdit(TzRow row, string columnName)
        {
            base.OnCellEndEdit(row, columnName);

            if (!ReferenceEquals(row, RowNew))
                return; // ignore data rows

            // new row modified
            var templateColumns = new List<TemplateColumn>();
            for (var i = 0; i < Columns.Count; i++)
            {
                // Cells left empty mean unmapped and are skipped. A filled cell's position i
                // becomes the TemplateColumn Index.
                var name = RowNew[i].StringValue;
                if (!string.IsNullOrEmpty(name))
                {
                    templateColumns.Add(new TemplateColumn { Index = i, Type = _dictNameType[name] });
                }
            }

            _syncManager.RemapColumns(templateColumns.ToArray());

            // Fill all
            FillColumnTypes();
        }

        private void FillColumnTypes()
        {
            // The template is applied only if every index fits. With 3 grid columns, an Index of 3
            // fails the check (3 + 1 > 3), so nothing is written and the template's columns are
            // cleared below.
            if (_syncManager.Template != null && _syncManager.Template.TemplateColumns != null)
            {
                var isOK = true;
                try
                {
                    foreach (var templateColumn in _syncManager.Template.TemplateColumns)
                    {
                        if (templateColumn.Index + 1 > Columns.Count)
                        {
                            isOK = false;
                            break;
                        }
                    }
                    if (isOK)
                    {
                        foreach (var templateColumn in _syncManager.Template.TemplateColumns)
                        {
                            RowNew[templateColumn.Index].Value = _dictTypeName[templateColumn.Type];
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Outside debug mode the exception is rethrown; in debug mode it is swallowed
                    // and isOK keeps its last value.
                    if (!TzTypesSettings.isDebugMode)
                    {
                        throw ex;
                    }
                }

                if (!isOK)
                {
                    _syncManager.Template.TemplateColumns = new TemplateColumn[0];
                }
            }

            var row = RowNew;
            var usedTypes = new HashSet<string>();
            // Starts with every non-empty type name, then removes the names already chosen in any
            // column, leaving the unused types.
            foreach (var name in _dictNameType.Keys.Where(i => !string.IsNullOrEmpty(i)))
            {
                usedTypes.Add(name);
            }
            foreach (TzColumn column in Columns)
            {
                var name = RowNew[column].StringValue;
                if (!string.IsNullOrEmpty(name) && usedTypes.Contains(name))
                {
                    usedTypes.Remove(name);
                }
            }

            var itemNames = usedTypes.OrderBy(i => i).ToList();

            itemNames.Insert(0, string.Empty);

            // Each column's list holds the empty entry, all unused names and its own current
            // value. For example, with types A, B and C and B chosen in column 0, column 0 offers
            // "", A, B, C and an empty column offers "", A, C.
            foreach (TzColumn column in Columns)
            {
                var value = RowNew[column].StringValue;
                var columnItemNames = new List<string>(itemNames);
                if (!string.IsNullOrEmpty(value))
                {
                    columnItemNames.Add(value);
                }
                columnItemNames.Sort();

                var comboBox = new TzGridComboBox();
                foreach (var name in columnItemNames)
                {
                    comboBox.Items.Add(name);
                }
                column.EditControl = comboBox;
                // The value is set again after the editor is swapped, so the chosen name still
                // shows in the new combo box.
                row[column].Value = value;
            }

            SelectedRow = row;
        }
    }
}
