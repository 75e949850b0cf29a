/*
 * A grid for mapping source VAT codes that have no mapping yet to template VAT rates, picked
 * through a button-edit lookup. FillData must run first: it builds the lookup table from the
 * template rates, adds one row per unmapped code and reports "not ready" through the enable
 * callback. After each edit of the code column, the row's description and rate are refilled from
 * the lookup, and the callback is told whether every row now has a code. GetMappingResult reads
 * the rows back as a dictionary from source code to Vat.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Vats;
using PelriDor;
using IxtaVik;

namespace PelvaTor.Features.Migration
{
    public class VatConversionGrid : TzGrid
    {
        /// <summary>
        /// The same names key both the grid columns and the lookup DataTable columns, so FindRow
        /// and FillByDataRow line up. Only COL_SAGE_CODE is grid-only.
        /// </summary>
        private const string COL_SAGE_CODE = "sageCode";
        private const string COL_CODE = "code";
        private const string COL_RATE = "rate";
        private const string COL_DESCRIPTION = "description";

        /// <summary>
        /// Edit control of the code column; its lookup DataTable is only set by FillData.
        /// </summary>
        private VATButtonEdit beVat;
        /// <summary>
        /// Template rates wrapped with their 1-based ids. GetMappingResult uses them to turn a
        /// chosen code back into a Vat.
        /// </summary>
        private GridVat[] _vatItems;
        /// <summary>
        /// Set by FillData. Until then it is null, and row edits report nothing.
        /// </summary>
        private System.Action<bool> EnableHandler;

        [TzConfigItem]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override TzColumnCollection Columns => base.Columns;

        /// <summary>
        /// Of the four columns, only the code column can be edited. Rows can only come from
        /// FillData, because adding new rows is switched off.
        /// </summary>
        protected override void InitControl()
        {
            base.InitControl();
            beVat = new VATButtonEdit
            {
                IDColumn = COL_CODE,
                SortedColumn = COL_CODE,
                AllowRefresh = false,
                EditStyle = TableButtonEditStyle.Buttons,
                ButtonWidth = 20,
                ButtonText = "...",
                ButtonTextID = -1,
                FixedButton = true,
                ShowUpDown = false,
                FlatStyle = FlatStyle.Flat
            };
            beVat.RemoveMenuItems();
            TzColumn tzColumn = new TzColumn(COL_SAGE_CODE, TzLocalization.Localize("ID_SAGE_VAT"));
            tzColumn.Width = 80;
            tzColumn.AllowEdit = false;
            Columns.Add(tzColumn);
            tzColumn = new TzColumn(COL_CODE, TzLocalization.Localize("ID_OBBENIX_VAT"));
            tzColumn.Width = 100;
            tzColumn.EditControl = beVat;
            Columns.Add(tzColumn);
            tzColumn = new TzColumn(COL_RATE, "Rate");
            tzColumn.CaptionID = 10203;
            tzColumn.Width = 50;
            tzColumn.AllowEdit = false;
            Columns.Add(tzColumn);
            tzColumn = new TzColumn(COL_DESCRIPTION, "Description");
            tzColumn.CaptionID = 10206;
            tzColumn.Width = 200;
            tzColumn.AllowEdit = false;
            Columns.Add(tzColumn);
            base.CanAddNewRow = false;
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            // Skipped while the width is zero or the control is disposed, so the description width
            // is not computed from an empty size.
            if (!IsDisposed && base.Width > 0)
            {
                ResizeGrid();
            }
        }

        protected override void OnAfterRowEdited(TzRow row, string columnName)
        {
            base.OnAfterRowEdited(row, columnName);
            bool isValid = true;
            if (columnName == COL_CODE)
            {
                string str = row[COL_CODE].StringValue;
                // Blank text skips the lookup. Blank or unknown codes clear code, description and
                // rate. A found row is also kept in Tag, but an earlier Tag is not cleared when
                // the lookup fails.
                DataRow dataRow = TzIxtaVikHelper.IsEmpty(str) ? null : beVat.FindRow(COL_CODE, str);
                FillByDataRow(row, dataRow);
                if (dataRow != null)
                {
                    row.Tag = dataRow;
                }
            }

            // Any row whose trimmed code is empty makes the result false. A grid with no rows
            // counts as valid.
            foreach (TzRow item in (System.Collections.CollectionBase)base.Rows)
            {
                if (string.IsNullOrEmpty(item[COL_CODE].StringTrimValue))
                {
                    isValid = false;
                    break;
                }
            }
            EnableHandler?.Invoke(isValid);
        }

        public void FillData(string[] notMappedCodes, TemplateVatRate[] templateVats, System.Action<bool> enableHandler)
        {
            EnableHandler = enableHandler;

            // The captured counter advances as ToList enumerates, so three template rates get ids
            // 1, 2 and 3.
            int numAdd = 1;
            var templateVatList = templateVats.Select(v => new GridVat(numAdd++, v)).ToList();
            _vatItems = templateVatList.ToArray();
            DataTable dataTable = new DataTable("VAT");
            dataTable.Columns.Add("vatID", typeof(int));
            dataTable.Columns.Add(COL_CODE, typeof(string));
            dataTable.Columns.Add(COL_DESCRIPTION, typeof(string));
            dataTable.Columns.Add(COL_RATE, typeof(decimal));
            GridVat[] vatItems = _vatItems;
            foreach (GridVat gridVat in vatItems)
            {
                DataRow dataRow = dataTable.NewRow();
                dataRow["vatID"] = gridVat.Id;
                if (gridVat.VatRate == null)
                {
                    dataRow[COL_CODE] = gridVat.ToString();
                    dataRow[COL_DESCRIPTION] = string.Empty;
                    dataRow[COL_RATE] = System.DBNull.Value;
                }
                else
                {
                    dataRow[COL_CODE] = gridVat.VatRate.Vat.Code;
                    dataRow[COL_DESCRIPTION] = gridVat.VatRate.Vat.Description;
                    dataRow[COL_RATE] = gridVat.VatRate.Rate;
                }
                dataTable.Rows.Add(dataRow);
            }
            beVat.DataTable = dataTable;
            // EndUpdate sits in finally, so the update block closes even if adding rows throws.
            BeginUpdate();
            ClearRows();
            try
            {
                foreach (string priorVatCode in notMappedCodes)
                {
                    TzRow row = NewRow();
                    row[COL_SAGE_CODE].Value = priorVatCode;
                    base.Rows.Add(row);
                }
                ResizeGrid();
            }
            finally
            {
                EndUpdate();
            }
            // Starts disabled, since every new row has an empty code.
            EnableHandler(false);
        }

        /// <summary>
        /// Rows are left out when their code is blank, missing from the lookup, or has a DBNull
        /// rate. Keys are the trimmed source codes, and two rows with the same trimmed code would
        /// make Add throw.
        /// </summary>
        public IDictionary<string, Vat> GetMappingResult()
        {
            Dictionary<string, Vat> dictionary = new Dictionary<string, Vat>();
            foreach (TzRow item in (System.Collections.CollectionBase)base.Rows)
            {
                DataRow dataRow = null;
                string str = item[COL_CODE].StringValue;
                if (!TzIxtaVikHelper.IsEmpty(str))
                {
                    dataRow = beVat.FindRow(COL_CODE, str);
                    if (dataRow != null && dataRow[COL_RATE] != System.DBNull.Value)
                    {
                        // Matches on ToString against the lookup code. First takes the earliest
                        // template entry when several share a code.
                        GridVat gridVat = _vatItems.Where((GridVat i) => ((object)i).ToString() == dataRow[COL_CODE].ToString()).First();
                        dictionary.Add(item[COL_SAGE_CODE].StringTrimValue, gridVat.VatRate.Vat);
                    }
                }
            }
            return dictionary;
        }

        private void ResizeGrid()
        {
            // The description column takes whatever width is left. Example: width 600 minus the
            // fixed 230 (80+100+50), minus 2 per column for four columns (8), minus a 17-pixel
            // scrollbar gives 345.
            if (((System.Collections.CollectionBase)Columns).Count > 0)
            {
                int num = 0;
                foreach (TzColumn item in (System.Collections.CollectionBase)Columns)
                {
                    if (item.Name != COL_DESCRIPTION)
                    {
                        num += item.Width;
                    }
                }
                Columns[COL_DESCRIPTION].Width = base.Width - num - ((System.Collections.CollectionBase)Columns).Count * 2 - base.vScrollBar.Width;
            }
        }

        /// <summary>
        /// A null lookup row blanks all three cells. A DBNull rate shows as empty, and any other
        /// rate is formatted by TzFormat.
        /// </summary>
        private void FillByDataRow(TzRow row, DataRow gridVat)
        {
            if (gridVat == null)
            {
                row[COL_CODE].Value = string.Empty;
                row[COL_DESCRIPTION].Value = string.Empty;
                row[COL_RATE].Value = string.Empty;
            }
            else
            {
                row[COL_CODE].Value = gridVat[COL_CODE];
                row[COL_DESCRIPTION].Value = gridVat[COL_DESCRIPTION];
                row[COL_RATE].Value = (gridVat[COL_RATE] == System.DBNull.Value ? string.Empty : TzFormat.ConvertVatRateToString((decimal)gridVat[COL_RATE]));
            }
        }

        /// <summary>
        /// Pairs a 1-based id with a template rate; the optional Text overrides the code that
        /// ToString returns.
        /// </summary>
        private class GridVat
        {
            public GridVat(int id, TemplateVatRate vatRate, string text = null)
            {
                Id = id;
                VatRate = vatRate;
                Text = text;
            }

            public int Id { get; }
            public TemplateVatRate VatRate { get; }
            private string Text { get; }

            /// <summary>
            /// The returned string is used as the lookup code in FillData and as the match key in
            /// GetMappingResult.
            /// </summary>
            public override string ToString()
            {
                if (!TzIxtaVikHelper.IsEmpty(Text))
                {
                    return Text;
                }

                return VatRate.Vat.Code;
            }
        }
    }
}
