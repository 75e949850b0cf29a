using System.Linq;

namespace TelbeNix
{
    public class FormBaseListCustomSettings : PelriDor.TzForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        BaseListCustomSettingsControl _settingsControl = null;
        private PelriDor.Panel3D panelBottom;
        private PelriDor.TzButton btn_OK;
        private PelriDor.TzButton btn_Cancel;
        private PelriDor.TzGroupBox gb_Top;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private PelriDor.TzGroupBox gb_Grid;
        private PelriDor.TzGrid gridFields;

        System.Collections.Generic.List<PelriDor.TzComboBox> _listMandatoryComboBox = new System.Collections.Generic.List<PelriDor.TzComboBox>();
        System.Collections.Generic.HashSet<string> _hashFields = null;

        System.Windows.Forms.ErrorProvider _errorProvider = new System.Windows.Forms.ErrorProvider();

        void CheckIsSaveEnabled()
        {
            btn_OK.Enabled = _listMandatoryComboBox.All(cmb => cmb.SelectedItem != null);
        }

        void CheckCmbForError(System.Windows.Forms.ComboBox cmb)
        {
            _errorProvider.SetError(cmb, cmb.SelectedItem == null ? IxtaVik.TzLocalization.CreateText(312083, "Set value for mandatory field") : string.Empty);
        }

        System.Collections.Generic.HashSet<string> GetHashMandatoryFieldsIDs => _settingsControl.MandatoryFields.Select(f => f.NewValue).ToHashSet();

        System.Collections.Generic.List<FieldValue> GetListFreeToUse(string valueException)
        {
            return _settingsControl.ListFields.Where(f =>
            {
                bool mandatory = GetHashMandatoryFieldsIDs.Contains(f.FieldID) && f.FieldID != valueException;
                bool alreadyExists = !mandatory && _hashFields.Contains(f.FieldID) && f.FieldID != valueException;
                return !mandatory && !alreadyExists && !f.ReadOnly;
            }).OrderBy(f => f.FieldName).ToList();
        }

        public FormBaseListCustomSettings(BaseListCustomSettingsControl settingsControl = null)
        {
            InitializeComponent();
            btn_OK.Enabled = false;
            _settingsControl = settingsControl;
            if (_settingsControl != null)
            {
                Init();
            }
        }

        void Init()
        {
            //mandatory fields
            tableLayoutPanel.ColumnCount = 4;
            tableLayoutPanel.ColumnStyles.Clear();
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize, 25));
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize, 25));
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize, 25));
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize, 25));
            tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel.RowCount = _settingsControl.MandatoryFields.Count;

            foreach (var mandatoryField in _settingsControl.MandatoryFields)
            {
                mandatoryField.NewValue = _settingsControl.GetPropertyValue(mandatoryField.Property);
                if (mandatoryField.PropertyValueProperty != null)
                {
                    mandatoryField.PropertyValueNewValue = _settingsControl.GetPropertyValue(mandatoryField.PropertyValueProperty);
                }
            }

            _hashFields = _settingsControl.FieldValues.Select(f => f.FieldName).ToHashSet();

            var rowIndex = -1;
            foreach (var mandatoryField in _settingsControl.MandatoryFields)
            {
                tableLayoutPanel.Controls.Add(
                    new PelriDor.TzLabel()
                    {
                        Text = mandatoryField.Caption,
                        Anchor = System.Windows.Forms.AnchorStyles.Left
                    }, 0, ++rowIndex);
                var cmb = new PelriDor.TzComboBox()
                {
                    DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList,
                    DisplayMember = "FieldName",
                    Anchor = System.Windows.Forms.AnchorStyles.Left,
                    Tag = mandatoryField,
                };

                foreach (var fieldValue in GetListFreeToUse(mandatoryField.NewValue))
                {
                    cmb.Items.Add(fieldValue);
                    if (fieldValue.FieldID == mandatoryField.NewValue)
                    {
                        cmb.SelectedItem = fieldValue;
                    }
                }

                if (mandatoryField.PropertyValueProperty != null)
                {
                    var valuePropertyValue = _settingsControl.GetPropertyValue(mandatoryField.PropertyValueProperty);
                    if (string.IsNullOrWhiteSpace(valuePropertyValue))
                    {
                        valuePropertyValue = mandatoryField.PropertyValueDefaultValue;
                    }

                    var tb = new PelriDor.TzTextBox()
                    {
                        Anchor = System.Windows.Forms.AnchorStyles.Left,
                        Tag = mandatoryField,
                    };
                    tb.TextChanged += (sender, e) =>
                    {
                        var valueProperty = (tb.Tag as BaseListMandatoryField);
                        valueProperty.PropertyValueNewValue = tb.Enabled ? tb.Text : string.Empty;
                    };
                    tb.Text = valuePropertyValue;
                    tableLayoutPanel.Controls.Add(tb, 3, rowIndex);
                    tableLayoutPanel.Controls.Add(
                        new PelriDor.TzLabel()
                        {
                            Text = IxtaVik.TzLocalization.CreateText(312081, "Field Value"),
                            Anchor = System.Windows.Forms.AnchorStyles.Left,
                            AutoSize = true,
                        }, 2, rowIndex);
                }

                CheckCmbForError(cmb);
                cmb.SelectedIndexChanged += cmb_SelectedIndexChanged;
                tableLayoutPanel.Controls.Add(cmb, 1, rowIndex);
                _listMandatoryComboBox.Add(cmb);
            }

            //custom fields
            var columnAliases = new PelriDor.TzGridButton();
            columnAliases.Text = "...";
            columnAliases.Click += (sender, e) =>
            {
                if (gridFields.SelectedRow == null)
                {
                    return;
                }

                using (TzFormDSStringAlias formDSAliases = new TzFormDSStringAlias(_settingsControl.StringBuilder))
                {
                    if (formDSAliases.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    {
                        return;
                    }
                    var alias = formDSAliases.SelectedAlias;
                    var textAlias = "";
                    if (alias.LocName != string.Empty)
                    {
                        textAlias = "[" + alias.LocName + "]";
                    }
                    else if (alias.Aliases.Length != 0)
                    {
                        textAlias = "[" + ((string)alias.Aliases.GetValue(0)) + "]";
                    }
                    gridFields.SelectedRow["value"].Value = gridFields.SelectedRow["value"].StringTrimValue + textAlias;
                    UpdateEnabledFields();
                }
            };

            var columnDataType = new PelriDor.TzGridComboBox();

            gridFields.Columns.AddRange(new PelriDor.TzColumn[] {
                new PelriDor.TzColumn("field", "Field"){AllowEdit = false, CaptionID = 307009 /*ID_FIELD*/, Width = 160},
                new PelriDor.TzColumn("value", "Value"){CaptionID = 307010, Width = 220 /*ID_FIELD_VALUE*/},
                new PelriDor.TzColumn("filter", "Filter"){CaptionID = 307067/*ID_FIELD_FILTER*/, Width = 220 },
                new PelriDor.TzColumn("aliases", "..."){EditControl = columnAliases, Width = 20},
                new PelriDor.TzColumn("dataType", IxtaVik.TzLocalization.Localize("ID_DATA_TYPE")){Width = 100 /*ID_DATA_TYPE*/, EditControl = columnDataType },
            });

            gridFields.BeginUpdate();
            try
            {
                gridFields.AllowFiltering = true;
                gridFields.CanSearch = true;
                var hashDataTypes = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
                var rows = new System.Collections.Generic.List<PelriDor.TzRow>();
                foreach (var field in _settingsControl.ListFields.Where(f => !f.ReadOnly).OrderBy(f => f.FieldName))
                {
                    var dataType = (field.DataType == null ? string.Empty : field.DataType);
                    if (!hashDataTypes.Contains(dataType))
                    {
                        hashDataTypes.Add(dataType);
                    }
                    var row = gridFields.NewRow();
                    row.Tag = field;

                    row["field"].Value = field.FieldName;
                    string value = _settingsControl.FieldValues.Where(fv => fv.FieldName == field.FieldID).Select(fv => fv.Value).FirstOrDefault();
                    string filter = _settingsControl.FieldValues.Where(fv => fv.FieldName == field.FieldID).Select(fv => fv.StaticFilter).FirstOrDefault();

                    bool hasAlias = !string.IsNullOrEmpty(value);
                    bool hasSqlFilter = !string.IsNullOrEmpty(filter);

                    bool valueIsEditable = !GetHashMandatoryFieldsIDs.Contains(field.FieldID);
                    row["value"].Editable = valueIsEditable;
                    row["filter"].Editable = valueIsEditable && hasAlias;
                    row["dataType"].Value = dataType;
                    row["dataType"].Editable = false;
                    row["filter"].Value = filter;

                    if (valueIsEditable && hasAlias)
                    {
                        row["value"].Value = value;
                        row["value"].ForeColor = GetTextColor(row["value"]);
                    }
                    else if (!valueIsEditable)
                    {
                        row["field"].ForeColor = System.Drawing.Color.DarkGray;
                        row["aliases"].Visible = false;
                    }
                    else if (!hasAlias)
                    {
                        row["value"].Editable = !hasSqlFilter;
                    }
                    rows.Add(row);
                }
                columnDataType.Items.AddRange(hashDataTypes.OrderBy(c => c).ToArray());
                gridFields.Columns["dataType"].Visible = hashDataTypes.Count > 1;
                gridFields.Rows.AddRange(rows);
                gridFields.Sort("field");
            }
            finally
            {
                gridFields.EndUpdate();
            }

            gridFields.AfterRowEdited += new PelriDor.RowAfterEditedEventHandler(delegate (PelriDor.TzRow row, string columnName)
            {
                switch (columnName)
                {
                    case "value":
                        {
                            row[columnName].ForeColor = GetTextColor(row[columnName]);
                            if (string.IsNullOrEmpty(row["value"].StringTrimValue))
                            {
                                row["filter"].Value = string.Empty;
                            }

                            break;
                        }
                }
                UpdateEnabledFields();
                UpdateEnablesRow(row);
            });
            CheckIsSaveEnabled();
        }

        protected override void Localization()
        {
            base.Localization();
            TextID = 312037;
            gb_Top.TextID = 312038; //Mandatory Fields
            gb_Grid.TextID = 312039; //Custom Fields
            btn_OK.TextID = 520000;
            btn_Cancel.TextID = 520001;
        }

        void UpdateEnabledFields()
        {
            foreach (var cmb in _listMandatoryComboBox)
            {
                string selectedValue = string.Empty;
                if (cmb.SelectedIndex != -1)
                {
                    selectedValue = (cmb.SelectedItem as FieldValue).FieldID;
                }
                var list = GetListFreeToUse(selectedValue);
                cmb.SelectedIndexChanged -= cmb_SelectedIndexChanged;
                cmb.Items.Clear();
                foreach (var fieldValue in list)
                {
                    cmb.Items.Add(fieldValue);
                    if (fieldValue.FieldID == selectedValue)
                    {
                        cmb.SelectedItem = fieldValue;
                    }
                }
                cmb.SelectedIndexChanged += cmb_SelectedIndexChanged;
            }

            gridFields.BeginUpdate();
            try
            {
                foreach (var row in gridFields.Rows)
                {
                    UpdateEnablesRow(row);
                }
            }
            finally
            {
                gridFields.EndUpdate();
            }
        }

        void UpdateEnablesRow(PelriDor.TzRow row)
        {
            if (row.Tag == null)
            {
                return;
            }
            FieldValue value = (FieldValue)row.Tag;
            var mandatory = GetHashMandatoryFieldsIDs.Contains(value.FieldID);
            row["field"].ForeColor = mandatory ? System.Drawing.Color.DarkGray : System.Drawing.Color.Black;
            row["value"].Editable = !mandatory;
            row["filter"].Editable = !mandatory;
            if (!mandatory)
            {
                row["filter"].Editable = !string.IsNullOrWhiteSpace(row["value"].StringTrimValue);
            }
        }

        private void cmb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var cmb = sender as PelriDor.TzComboBox;
            string mandatoryField = string.Empty;
            if (cmb.SelectedIndex != -1)
            {
                mandatoryField = (cmb.SelectedItem as FieldValue).FieldID;
            }
            (cmb.Tag as BaseListMandatoryField).NewValue = mandatoryField;
            UpdateEnabledFields();
            CheckCmbForError(cmb);
            CheckIsSaveEnabled();
        }

        System.Drawing.Color GetTextColor(PelriDor.TzCell cell)
        {
            var publicAliases = _settingsControl.StringBuilder.GetPublicAliases();
            var regex = new System.Text.RegularExpressions.Regex(@"\[(?<alias>[^\[]+)\]");
            var matches = regex.Matches(cell.StringTrimValue);
            foreach (System.Text.RegularExpressions.Match match in matches)
            {
                if (match.Groups["alias"].Value != null)
                {
                    var text = match.Groups["alias"].Value;
                    var p = publicAliases.Where(a => a.LocName == text || a.Aliases.Count(aa => aa == text) > 0).SingleOrDefault();
                    if (p == null)
                    {
                        return System.Drawing.Color.Red;
                    }
                }
            }
            return System.Drawing.SystemColors.ControlText;
        }

        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void btn_OK_Click(object sender, System.EventArgs e)
        {
            foreach (var mandatoryField in _settingsControl.MandatoryFields)
            {
                _settingsControl.SetPropertyValue(mandatoryField.Property, mandatoryField.NewValue);
                if (mandatoryField.PropertyValueProperty != null)
                {
                    _settingsControl.SetPropertyValue(mandatoryField.PropertyValueProperty, mandatoryField.PropertyValueNewValue);
                }
            }
            _settingsControl.FieldValues.Clear();
            foreach (var row in gridFields.Rows)
            {
                FieldValue fieldValue = (FieldValue)row.Tag;
                string value = row["value"].Value == null ? string.Empty : row["value"].StringTrimValue;
                string filter = row["filter"].Value == null ? string.Empty : row["filter"].StringTrimValue;
                if (value != string.Empty)
                {
                    FieldValue fv = new FieldValue(fieldValue.FieldID, value, null, null)
                    {
                        StaticFilter = filter
                    };
                    _settingsControl.FieldValues.Add(fv);
                }
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelBottom = new PelriDor.Panel3D();
            this.btn_OK = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.gb_Top = new PelriDor.TzGroupBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.gb_Grid = new PelriDor.TzGroupBox();
            this.gridFields = new PelriDor.TzGrid();
            this.panelBottom.SuspendLayout();
            this.gb_Top.SuspendLayout();
            this.gb_Grid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFields)).BeginInit();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.btn_OK);
            this.panelBottom.Controls.Add(this.btn_Cancel);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 526);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(784, 35);
            this.panelBottom.TabIndex = 1;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.Location = new System.Drawing.Point(556, 6);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(100, 23);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = false;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(662, 6);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(100, 23);
            this.btn_Cancel.TabIndex = 0;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // gb_Top
            // 
            this.gb_Top.AutoSize = true;
            this.gb_Top.Controls.Add(this.tableLayoutPanel);
            this.gb_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Top.Location = new System.Drawing.Point(0, 4);
            this.gb_Top.Name = "gb_Top";
            this.gb_Top.Padding = new System.Windows.Forms.Padding(4);
            this.gb_Top.Size = new System.Drawing.Size(784, 21);
            this.gb_Top.TabIndex = 2;
            this.gb_Top.TabStop = false;
            this.gb_Top.Text = "Mandatory Fields:";
            this.gb_Top.TextID = 0;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.27823F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 69.72177F));
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(4, 17);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(776, 0);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // gb_Grid
            // 
            this.gb_Grid.Controls.Add(this.gridFields);
            this.gb_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_Grid.Location = new System.Drawing.Point(0, 25);
            this.gb_Grid.Name = "gb_Grid";
            this.gb_Grid.Padding = new System.Windows.Forms.Padding(4);
            this.gb_Grid.Size = new System.Drawing.Size(784, 501);
            this.gb_Grid.TabIndex = 3;
            this.gb_Grid.TabStop = false;
            this.gb_Grid.Text = "Custom Fields";
            this.gb_Grid.TextID = 0;
            // 
            // gridFields
            // 
            this.gridFields.ActivateFirstCellOnEnter = true;
            this.gridFields.AllowDelete = false;
            this.gridFields.AllowDrop = true;
            this.gridFields.AllowFiltering = true;
            this.gridFields.AllowMultiSelect = true;
            this.gridFields.BackColor = System.Drawing.Color.White;
            this.gridFields.BorderColor = System.Drawing.Color.Black;
            this.gridFields.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridFields.CanAddNewRow = false;
            this.gridFields.CanSearch = false;
            this.gridFields.ColumnBackColor = System.Drawing.Color.LightGray;
            this.gridFields.ConfigActive = true;
            this.gridFields.ConfirmDelete = true;
            this.gridFields.CopyCellVisibleWhenCreateNewRow = false;
            this.gridFields.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFields.DoNotShowCaptionCreateNewRow = false;
            this.gridFields.FirstVisibleRowNumber = 0;
            this.gridFields.LineColor = System.Drawing.Color.LightGray;
            this.gridFields.Location = new System.Drawing.Point(4, 17);
            this.gridFields.Name = "gridFields";
            this.gridFields.ReadOnly = false;
            this.gridFields.RowsCount = 0;
            this.gridFields.RowsCountToSendRequest = 5;
            this.gridFields.ShowExportExcel = true;
            this.gridFields.Size = new System.Drawing.Size(776, 480);
            this.gridFields.Sortable = true;
            this.gridFields.TabIndex = 9;
            this.gridFields.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.gridFields.VirtualSorting = false;
            // 
            // FormBaseListCustomSettings
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.gb_Grid);
            this.Controls.Add(this.gb_Top);
            this.Controls.Add(this.panelBottom);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "FormBaseListCustomSettings";
            this.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.Text = "FormBaseListCustomSettings";
            this.panelBottom.ResumeLayout(false);
            this.gb_Top.ResumeLayout(false);
            this.gb_Top.PerformLayout();
            this.gb_Grid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFields)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
