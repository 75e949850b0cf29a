using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using TelbeNix;

namespace PelvaTor.Classes.DMSDocuments
{
    /// <summary>
    /// Filter der Dokumentenliste des DMS (FormDMSDocuments): je Zeile ein Indexfeld des DMS, die Bedingung und der Wert.
    /// Die Felder liefert die Anmeldung an das DMS (DocumentRetreiver.GetFilterFields); GetFilterFields gibt die
    /// ausgefüllten Zeilen als Feldwerte für die Suche (Settings.FieldValues) zurück.
    /// </summary>
    public class DMSFilterControl : UserControl
    {
        #region Felder

        private readonly TzPanel pnl_Rows;
        private readonly TzPanel pnl_Buttons;
        private readonly TzButton btn_Add;
        private readonly TzButton btn_Search;
        private List<FieldValue> _fields;

        private static readonly FilterEnum[] Conditions =
        {
            FilterEnum.equal, FilterEnum.notEqual, FilterEnum.greaterOrEqual, FilterEnum.lessOrEqual, FilterEnum.contains, FilterEnum.beginsWith
        };

        #endregion

        #region Konstruktor

        public DMSFilterControl()
        {
            pnl_Rows = new TzPanel { Dock = DockStyle.Top, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            pnl_Buttons = new TzPanel { Dock = DockStyle.Top, Height = 28 };
            btn_Add = new TzButton { Text = "+", Location = new Point(4, 2), Size = new Size(24, 24) };
            btn_Add.Click += (s, e) => AddFilter();
            btn_Search = new TzButton { Location = new Point(32, 2), Size = new Size(100, 24) };
            TzLocalization.Localize(btn_Search, "ID_SEARCH");
            if (string.IsNullOrEmpty(btn_Search.Text))
                btn_Search.Text = "Search";
            btn_Search.Click += (s, e) => Search?.Invoke(this, EventArgs.Empty);
            pnl_Buttons.Controls.Add(btn_Add);
            pnl_Buttons.Controls.Add(btn_Search);
            Controls.Add(pnl_Buttons);
            Controls.Add(pnl_Rows);
            Padding = new Padding(4);
        }

        #endregion

        #region Eigenschaften und Ereignisse

        /// <summary>
        /// Suche mit den Filtern
        /// </summary>
        public event EventHandler Search;

        /// <summary>
        /// Indexfelder des DMS, nach denen gefiltert werden kann (null: keine); setzt die Filterzeilen zurück
        /// </summary>
        public List<FieldValue> Fields
        {
            get { return _fields; }
            set
            {
                _fields = value;
                pnl_Rows.Controls.Clear();
            }
        }

        #endregion

        #region Filter

        /// <summary>
        /// Neue Filterzeile (erstes Feld gewählt)
        /// </summary>
        public void AddFilter()
        {
            if (_fields == null || _fields.Count == 0)
                return;

            var row = new TzPanel { Dock = DockStyle.Top, Height = 26 };
            var cmb_Field = new TzComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(0, 2), Width = 180 };
            cmb_Field.Items.AddRange(_fields.Select(f => (object)new FieldItem(f)).ToArray());
            cmb_Field.SelectedIndex = 0;
            var cmb_Condition = new TzComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(184, 2), Width = 110 };
            cmb_Condition.Items.AddRange(Conditions.Cast<object>().ToArray());
            cmb_Condition.SelectedIndex = 0;
            var tb_Value = new TzTextBox { Location = new Point(298, 2), Width = 200, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
            tb_Value.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    Search?.Invoke(this, EventArgs.Empty);
            };
            var btn_Remove = new TzButton { Text = "-", Location = new Point(502, 2), Size = new Size(24, 22) };
            btn_Remove.Click += (s, e) =>
            {
                pnl_Rows.Controls.Remove(row);
                row.Dispose();
            };
            row.Controls.AddRange(new Control[] { cmb_Field, cmb_Condition, tb_Value, btn_Remove });
            row.Tag = new Control[] { cmb_Field, cmb_Condition, tb_Value };
            pnl_Rows.Controls.Add(row);
            row.BringToFront();
        }

        /// <summary>
        /// Die ausgefüllten Filterzeilen als Feldwerte (Feld, Bedingung, Wert)
        /// </summary>
        public IEnumerable<FieldValue> GetFilterFields()
        {
            var result = new List<FieldValue>();
            foreach (Control row in pnl_Rows.Controls)
            {
                var controls = row.Tag as Control[];
                if (controls == null)
                    continue;
                var field = ((ComboBox)controls[0]).SelectedItem as FieldItem;
                string value = controls[2].Text.Trim();
                if (field == null || value.Length == 0)
                    continue;
                var filter = (FieldValue)field.Field.Clone();
                filter.Value = value;
                filter.FilterCondition = (FilterEnum)((ComboBox)controls[1]).SelectedItem;
                result.Add(filter);
            }
            return result;
        }

        #endregion

        #region Eintrag der Feldauswahl

        private class FieldItem
        {
            public FieldItem(FieldValue field)
            {
                Field = field;
            }

            public FieldValue Field { get; }

            public override string ToString()
            {
                return string.IsNullOrEmpty(Field.FieldName) ? Field.FieldID : Field.FieldName;
            }
        }

        #endregion
    }
}
