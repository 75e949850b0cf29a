/*
 * Validates and saves the auto-text rows of a grid on this form, and previews the selected row's
 * text after jokerManager resolves it. Before a row is created or edited, its trimmed name and
 * text must both be non-empty. They are then sent as a one-row "AutoText" table through the
 * client, and any result other than the default cancels the grid operation. The ID that comes back
 * is kept in the row's Tag, so later edits of that row send it again. Editing the text column
 * refreshes the preview.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public partial class TzFormDefaults : PelriDor.TzForm
    {
        public TzIsDefaultDataRow drDefault { get; private set; } = new TzIsDefaultDataRow();

        public TzPersonRole role { get; set; } = TzPersonRole.Anrede;
        private TzJokerFormType _jokerType = TzJokerFormType.Undefined;
        private System.Guid _taskId = Guid.Empty;
        Dictionary<TzJokerTypeRecord, TzTextBox> ht_Controls = new Dictionary<TzJokerTypeRecord, TzTextBox>();

        public TzFormDefaults()
        {
        }

        #region TAB 4

        #region EDIT AutoTexts TABLE

        /// <summary>
        /// Holds a row's trimmed name and text together with the row itself, so createAutoText can
        /// write the returned ID back into that row's Tag.
        /// </summary>
        struct _tuple
        {
            public string autoTextName;
            public string autoText;
            public TzRow row;
        }

        /// <summary>
        /// Checks the name before the text and stops at the first failing field, so at most one
        /// warning is shown per attempt.
        /// </summary>
        private bool validateAutoText(ref _tuple a)
        {
            if (TzIxtaVikHelper.IsEmpty(a.autoTextName) == true)
            {
                MessageBox.Show(this, TzLocalization.CreateText(118928, "Name cannot be empty!"), TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            if (TzIxtaVikHelper.IsEmpty(a.autoText) == true)
            {
                MessageBox.Show(this, TzLocalization.CreateText(118929, "Text cannot be empty!"), TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false and leaves the Tag unchanged when the result is not
        /// TzCommandError.Default; otherwise it reads autoTextID from the first row of the returned
        /// "AutoText" table.
        /// </summary>
        private bool createAutoText(int autoTextID, ref _tuple a)
        {
            using (TzQuery query = new TzQuery(TzCommand.CreateAutoText))
            {
                DataTable autoTextsTable = query.DS.Tables.Add("AutoText");
                autoTextsTable.Columns.Add("autoTextID", typeof(int));
                autoTextsTable.Columns.Add("name", typeof(string));
                autoTextsTable.Columns.Add("text", typeof(string));

                autoTextsTable.Rows.Add(
                    autoTextID,
                    a.autoTextName,
                    a.autoText);

                using (TzQuery processed = _client.ProcessQuery(query))
                {
                    if (processed.Result != TzCommandError.Default)
                    {
                        return false;
                    }

                    a.row.Tag = (int)processed.DS.Tables["AutoText"].Rows[0]["autoTextID"];

                    return true;
                }
            }
        }

        private void grid_AutoText_BeforeRowCreated(GridEventArgs args, TzRow row)
        {
            _tuple tuple = new _tuple
            {
                row = row,
                autoTextName = row["name"].StringTrimValue,
                autoText = row["text"].StringTrimValue
            };

            if (validateAutoText(ref tuple) == false)
            {
                args.Cancel = true;
                return;
            }

            // A row without a Tag sends -1 as its ID, while a row saved earlier sends its stored
            // ID, so one method serves both creation and editing.
            if (createAutoText((int)(row.Tag ?? -1), ref tuple) == false)
            {
                args.Cancel = true;
            }
        }

        private void grid_AutoText_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
        {
            // Every edit runs the same validation and save as creation, whichever column changed.
            grid_AutoText_BeforeRowCreated(args, row);
        }

        private void grid_AutoText_SelectedIndexChanged(TzRow row)
        {
            // The new-entry row has no saved text, so the preview is cleared rather than resolved.
            if (grid_AutoText.SelectedRow == null || row == grid_AutoText.RowNew)
            {
                tb_PreviewAutoText.Text = "";
                return;
            }

            string autotext = row["text"].StringTrimValue;
            tb_PreviewAutoText.Text = jokerManager.GetString(autotext);
        }

        private void grid_AutoText_AfterRowEdited(TzRow row, string columnName)
        {
            // Wenn der Name geändert wird, dann wird nichts aktualisiert.
            if (row != grid_AutoText.RowNew && columnName == "text")
            {
                // Re-runs the selection handler so the preview shows the edited text.
                grid_AutoText_SelectedIndexChanged(grid_AutoText.SelectedRow);
            }
        }

        #endregion EDIT AutoTexts TABLE

        #endregion TAB 4
    }
}
