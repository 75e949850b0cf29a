/*
 * A modal filter dialog for one grid column. The filter type passed to the constructor picks which
 * of five input panels fills the form, and a two-tab strip switches between a single value and a
 * min/max range. The SearchType setter docks the chosen panel, removes the range tab for Boolean
 * and Combo, and then calls the tab handler so the matching single or range controls are shown.
 * Callers read isSingle to decide whether to use Value or MinValue and MaxValue, and they read
 * Filtered together with the DialogResult to tell apply, disable and cancel apart.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using PelriDor;

namespace PelvaTor
{
	public class TzFormGridSearch : PelriDor.TzForm
	{
		private TzButton btn_OK;
		private TzButton btn_Cancel;
		private TzButton btn_Disable;
		private TzLabel lbl_TextMin;
		private TzLabel lbl_TextMax;
		private TzLabel lbl_TextValue;
		private TzLabel lbl_DecimalValue;
		private TzLabel lbl_DecimalMinValue;
		private TzLabel lbl_DecimalMaxValue;
		private TzLabel lbl_DateValue;
		private TzLabel lbl_DateMaxValue;
		private TzLabel lbl_DateMinValue;
		private TzLabel lbl_ComboValue;
		private TzCheckBox chb_Value;
		private TzTabControl tab_Control;
		private TzTabPage tp_Single;
		private TzTabPage tp_FromTo;
		private ComboEditBox ce_Value;
		private TzTextBox de_Value;
		private TzTextBox de_MaxValue;
		private TzTextBox de_MinValue;
		private TzDateTimePicker dtp_Value;
		private TzDateTimePicker dtp_MaxValue;
		private TzDateTimePicker dtp_MinValue;
		private TzTextBox tb_Max;
		private TzTextBox tb_MIn;
		private TzTextBox tb_Value;
		private Panel pbl_Bottom;
		private Panel pnl_Text;
		private Panel pnl_Bool;
		private Panel pnl_Decimal;
		private Panel pnl_Combo;
		private Panel pnl_DateTime;

        /// <summary>
        /// True while the first, single-value tab is selected. For Boolean and Combo only that tab
        /// is left, so it stays true.
        /// </summary>
        public bool isSingle => tab_Control.SelectedIndex == 0;

        private TzFilterType searchType;
        /// <summary>
        /// The setter only shows and docks the panel for the new type and never hides another one,
        /// so it relies on every panel starting hidden, as the designer sets them. It is assigned
        /// once, from the constructor.
        /// </summary>
        private TzFilterType SearchType
        {
            get { return searchType; }
            set
            { 
                searchType = value;
                switch (searchType)
                {
                    case TzFilterType.Text:
                        pnl_Text.Dock = DockStyle.Fill;
                        pnl_Text.Visible = true;
                        pnl_Text.BringToFront();
                        break;
                    case TzFilterType.Boolean:
                        pnl_Bool.Dock = DockStyle.Fill;
                        pnl_Bool.Visible = true;
                        pnl_Bool.BringToFront();
                        // Boolean and Combo have no range controls, so the From-To tab is dropped.
                        // MinValue and MaxValue would throw for these types anyway.
                        tab_Control.TabPages.Remove(tp_FromTo);
                        break;
                    case TzFilterType.Combo:
                        pnl_Combo.Dock = DockStyle.Fill;
                        pnl_Combo.Visible = true;
                        pnl_Combo.BringToFront();
                        tab_Control.TabPages.Remove(tp_FromTo);
                        break;
                    case TzFilterType.Decimal:
                        pnl_Decimal.Dock = DockStyle.Fill;
                        pnl_Decimal.Visible = true;
                        pnl_Decimal.BringToFront();
                        break;
                    case TzFilterType.DateTime:
                        pnl_DateTime.Dock = DockStyle.Fill;
                        pnl_DateTime.Visible = true;
                        pnl_DateTime.BringToFront();
                        break;
                }
                // The handler is called directly because setting the type does not raise
                // SelectedIndexChanged. Without this call, a Text panel would still show the
                // hidden range boxes and labels as they were initially set.
                tab_Control_SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads the single-value control of the current type, whichever tab is selected. Callers
        /// check isSingle first. For Combo it can be null when nothing is selected.
        /// </summary>
        public object Value
        {
            get
            {
                switch (SearchType)
                {
                    case TzFilterType.DateTime:
                        return dtp_Value.Value;
                    case TzFilterType.Decimal:
                        return de_Value.DecimalValue;
                    case TzFilterType.Boolean:
                        return chb_Value.Checked;
                    case TzFilterType.Combo:
                        return ce_Value.SelectedItem;
                    default:
                        // Text falls through to default, and the text is trimmed: " abc " gives
                        // "abc".
                        return tb_Value.Text.Trim();
                }
            }
            // The value is cast to the type the control needs, so callers must pass a string,
            // DateTime, decimal or bool that matches SearchType, or an item for Combo. A
            // mismatched boxed value throws on the cast.
            set
            {
                switch (SearchType)
                {
                    case TzFilterType.DateTime:
                        dtp_Value.Value = (DateTime)value;
                        break;
                    case TzFilterType.Decimal:
                        de_Value.DecimalValue = (decimal)value;
                        break;
                    case TzFilterType.Boolean:
                        chb_Value.Checked = (bool)value;
                        break;
                    case TzFilterType.Combo:
                        ce_Value.SelectedItem = value;
                        break;
                    default:
                        tb_Value.Text = (string)value;
                        break;
                }
            }
        }

        /// <summary>
        /// Only Text, DateTime and Decimal have range controls. Any other type throws, in both the
        /// getter and the setter.
        /// </summary>
        public object MinValue
        {
            get
            {
                switch (SearchType)
                {
                    case TzFilterType.Text:
                        return tb_MIn.Text.Trim();
                    case TzFilterType.DateTime:
                        return dtp_MinValue.Value;
                    case TzFilterType.Decimal:
                        return de_MinValue.DecimalValue;

                    default: throw new Exception("Wrong type with Min Value!");
                }
            }
            set
            {
                switch (SearchType)
                {
                    case TzFilterType.Text:
                        tb_MIn.Text = (string)value;
                        break;
                    case TzFilterType.DateTime:
                        dtp_MinValue.Value = (DateTime)value;
                        break;
                    case TzFilterType.Decimal:
                        de_MinValue.DecimalValue = (decimal)value;
                        break;

                    default: throw new Exception("Wrong type with Min Value!");
                }
            }
        }

        /// <summary>
        /// Mirrors MinValue, reading and writing the upper-bound control of each type.
        /// </summary>
        public object MaxValue
        {
            get
            {
                switch (SearchType)
                {
                    case TzFilterType.Text:
                        return tb_Max.Text.Trim();
                    case TzFilterType.DateTime:
                        return dtp_MaxValue.Value;
                    case TzFilterType.Decimal:
                        return de_MaxValue.DecimalValue;

                    default: throw new Exception("Wrong type with Min Value!");
                }
            }
            set
            {
                switch (SearchType)
                {
                    case TzFilterType.Text:
                        tb_Max.Text = (string)value;
                        break;
                    case TzFilterType.DateTime:
                        dtp_MaxValue.Value = (DateTime)value;
                        break;
                    case TzFilterType.Decimal:
                        de_MaxValue.DecimalValue = (decimal)value;
                        break;

                    default: throw new Exception("Wrong type with Min Value!");
                }
            }
        }

        /// <summary>
        /// Starts true and becomes false only through Disable. Cancel leaves it unchanged, so a
        /// cancelled dialog still reports true, and callers must check DialogResult.Cancel before
        /// using it.
        /// </summary>
        public bool Filtered => isOKClicked;
        private bool isOKClicked = true;

        /// <summary>
        /// The SearchType setter touches the panels and the tab control, so these must already
        /// exist when the constructor body runs.
        /// </summary>
        public TzFormGridSearch(TzFilterType searchType)
        {
            this.SearchType = searchType;
        }

        protected override void InitForm()
        {
            base.InitForm();

            // Initalisierung der Controls auf der Form
            InitializeComponent();
        }

        protected override void DoneForm()
        {
            base.DoneForm();
        }

        // --------------
        // diverse Events
        // --------------

        protected override void Localization()
        {
            // Set Language to Controls
            base.Localization();

            // The form and every captioned control get the same TextID.
            base.TextID = 999;
            btn_OK.TextID = 999;
            btn_Cancel.TextID = 999;
            btn_Disable.TextID = 999;

            lbl_TextMin.TextID = 999;
            lbl_TextMax.TextID = 999;
            lbl_TextValue.TextID = 999;

            lbl_DecimalValue.TextID = 999;
            lbl_DecimalMinValue.TextID = 999;
            lbl_DecimalMaxValue.TextID = 999;

            lbl_DateValue.TextID = 999;
            lbl_DateMaxValue.TextID = 999;
            lbl_DateMinValue.TextID = 999;

            lbl_ComboValue.TextID = 999;
            chb_Value.TextID = 999;
            tp_Single.TextID = 999;
            tp_FromTo.TextID = 999;
        }

        /// <summary>
        /// Replaces the combo's items with a copy of the list, in order. Duplicates are kept. An
        /// empty list leaves the combo empty, and a null list fails in the foreach.
        /// </summary>
        public void SetItems(IList items)
        {
            this.ce_Value.Items.Clear();
            foreach (object o in items)
            {
                ce_Value.Items.Add(o);
            }
        }
        
        /// <summary>
        /// Closes the dialog with DialogResult.OK but with Filtered false, which tells the caller
        /// to remove the filter rather than apply values.
        /// </summary>
        private void btn_Disable_Click(object sender, EventArgs e)
        {
            this.isOKClicked = false;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The OK button closes the dialog through its designer DialogResult. This handler only
        /// restores the flag to true, in case an earlier Disable on the same instance cleared it.
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            this.isOKClicked = true;
        }

        /// <summary>
        /// Keeps the range ordered: choosing a minimum date raises the lower bound of the max
        /// picker to that date, so the maximum cannot be set before it.
        /// </summary>
        private void dtp_MinValue_ValueChanged(object sender, EventArgs e)
        {
			this.dtp_MaxValue.MinValue = this.dtp_MinValue.Value;
        }

        /// <summary>
        /// The symmetric bound: a chosen maximum date becomes the upper limit of the min picker.
        /// </summary>
        private void dtp_MaxValue_ValueChanged(object sender, EventArgs e)
        {
			this.dtp_MinValue.MaxValue = this.dtp_MaxValue.Value;
        }

        /// <summary>
        /// Tab 0 shows the single-value box and its label, and tab 1 shows both range boxes and
        /// both labels. Each statement sets one box and one label together. Boolean and Combo have
        /// no case because they keep only their single control.
        /// </summary>
        private void tab_Control_SelectedIndexChanged(object sender, EventArgs e)
        {
            var isSingle = tab_Control.SelectedIndex == 0;
            switch (SearchType)
            {
                case TzFilterType.Text:
                    tb_MIn.Visible = lbl_TextMax.Visible = !isSingle;
                    tb_Max.Visible = lbl_TextMin.Visible = !isSingle;

                    tb_Value.Visible =lbl_TextValue.Visible = isSingle;
                    break;

                case TzFilterType.DateTime:
                    dtp_MinValue.Visible = lbl_DateMaxValue.Visible = !isSingle;
                    dtp_MaxValue.Visible = lbl_DateMinValue.Visible = !isSingle;

                    dtp_Value.Visible = lbl_DateValue.Visible = isSingle;
                    break;

                case TzFilterType.Decimal:
                    de_MinValue.Visible = lbl_DecimalMaxValue.Visible = !isSingle;
                    de_MaxValue.Visible = lbl_DecimalMinValue.Visible = !isSingle;

                    de_Value.Visible = lbl_DecimalValue.Visible = isSingle;
                    break;
            }
        }

        /// <summary>
        /// Creates and lays out all controls with hidden panels at arbitrary positions until
        /// SearchType docks one. It also makes OK and Cancel the accept and cancel buttons and
        /// wires the tab, OK, Disable and date-picker handlers. Cancel has no click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_OK = new TzButton();
            this.btn_Cancel = new TzButton();
            this.btn_Disable = new TzButton();
            this.lbl_TextMin = new TzLabel();
            this.lbl_TextMax = new TzLabel();
            this.tb_Max = new TzTextBox();
            this.tb_MIn = new TzTextBox();
            this.pbl_Bottom = new Panel();
            this.pnl_Bool = new Panel();
            this.chb_Value = new TzCheckBox();
            this.pnl_Decimal = new Panel();
            this.de_MinValue = new TzTextBox();
            this.de_MaxValue = new TzTextBox();
            this.de_Value = new TzTextBox();
            this.lbl_DecimalMaxValue = new TzLabel();
            this.lbl_DecimalMinValue = new TzLabel();
            this.lbl_DecimalValue = new TzLabel();
            this.pnl_Text = new Panel();
            this.tb_Value = new TzTextBox();
            this.lbl_TextValue = new TzLabel();
            this.pnl_DateTime = new Panel();
            this.dtp_MinValue = new TzDateTimePicker();
            this.dtp_MaxValue = new TzDateTimePicker();
            this.dtp_Value = new TzDateTimePicker();
            this.lbl_DateMinValue = new TzLabel();
            this.lbl_DateMaxValue = new TzLabel();
            this.lbl_DateValue = new TzLabel();
            this.pnl_Combo = new Panel();
            this.lbl_ComboValue = new TzLabel();
            this.ce_Value = new ComboEditBox();
            this.tab_Control = new TzTabControl();
            this.tp_Single = new TzTabPage();
            this.tp_FromTo = new TzTabPage();
            this.pbl_Bottom.SuspendLayout();
            this.pnl_Bool.SuspendLayout();
            this.pnl_Decimal.SuspendLayout();
            this.pnl_Text.SuspendLayout();
            this.pnl_DateTime.SuspendLayout();
            this.pnl_Combo.SuspendLayout();
            this.tab_Control.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(152, 16);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = false;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(240, 16);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 0;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // btn_Disable
            // 
            this.btn_Disable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Disable.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Disable.Location = new System.Drawing.Point(32, 16);
            this.btn_Disable.Name = "btn_Disable";
            this.btn_Disable.Size = new System.Drawing.Size(88, 23);
            this.btn_Disable.TabIndex = 2;
            this.btn_Disable.Text = "Disable Filter";
            this.btn_Disable.TextID = 0;
            this.btn_Disable.TooltipText = "";
            this.btn_Disable.UseVisualStyleBackColor = false;
            this.btn_Disable.Click += new System.EventHandler(this.btn_Disable_Click);
            // 
            // lbl_TextMin
            // 
            this.lbl_TextMin.AutoEllipsis = false;
            this.lbl_TextMin.Location = new System.Drawing.Point(16, 24);
            this.lbl_TextMin.Name = "lbl_TextMin";
            this.lbl_TextMin.Size = new System.Drawing.Size(80, 23);
            this.lbl_TextMin.TabIndex = 0;
            this.lbl_TextMin.Text = "Min Value";
            this.lbl_TextMin.TextID = 0;
            this.lbl_TextMin.TooltipText = "";
            this.lbl_TextMin.Visible = false;
            // 
            // lbl_TextMax
            // 
            this.lbl_TextMax.AutoEllipsis = false;
            this.lbl_TextMax.Location = new System.Drawing.Point(16, 56);
            this.lbl_TextMax.Name = "lbl_TextMax";
            this.lbl_TextMax.Size = new System.Drawing.Size(64, 23);
            this.lbl_TextMax.TabIndex = 2;
            this.lbl_TextMax.Text = "Max Value";
            this.lbl_TextMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_TextMax.TextID = 0;
            this.lbl_TextMax.TooltipText = "";
            this.lbl_TextMax.Visible = false;
            // 
            // tb_Max
            // 
            this.tb_Max.AllowPaste = true;
            this.tb_Max.Location = new System.Drawing.Point(96, 56);
            this.tb_Max.Name = "tb_Max";
            this.tb_Max.Size = new System.Drawing.Size(176, 20);
            this.tb_Max.TabIndex = 3;
            this.tb_Max.Visible = false;
            // 
            // tb_MIn
            // 
            this.tb_MIn.AllowPaste = true;
            this.tb_MIn.Location = new System.Drawing.Point(96, 16);
            this.tb_MIn.Name = "tb_MIn";
            this.tb_MIn.Size = new System.Drawing.Size(176, 20);
            this.tb_MIn.TabIndex = 1;
            this.tb_MIn.Visible = false;
            // 
            // pbl_Bottom
            // 
            this.pbl_Bottom.Controls.Add(this.btn_Disable);
            this.pbl_Bottom.Controls.Add(this.btn_OK);
            this.pbl_Bottom.Controls.Add(this.btn_Cancel);
            this.pbl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pbl_Bottom.Location = new System.Drawing.Point(0, 112);
            this.pbl_Bottom.Name = "pbl_Bottom";
            this.pbl_Bottom.Size = new System.Drawing.Size(322, 56);
            this.pbl_Bottom.TabIndex = 4;
            // 
            // pnl_Bool
            // 
            this.pnl_Bool.Controls.Add(this.chb_Value);
            this.pnl_Bool.Location = new System.Drawing.Point(288, 40);
            this.pnl_Bool.Name = "pnl_Bool";
            this.pnl_Bool.Size = new System.Drawing.Size(200, 64);
            this.pnl_Bool.TabIndex = 3;
            this.pnl_Bool.Visible = false;
            // 
            // chb_Value
            // 
            this.chb_Value.Location = new System.Drawing.Point(8, 24);
            this.chb_Value.Name = "chb_Value";
            this.chb_Value.Size = new System.Drawing.Size(176, 24);
            this.chb_Value.TabIndex = 0;
            this.chb_Value.TabStop = false;
            this.chb_Value.Text = "Value";
            this.chb_Value.TextID = 0;
            // 
            // pnl_Decimal
            // 
            this.pnl_Decimal.Controls.Add(this.de_MinValue);
            this.pnl_Decimal.Controls.Add(this.de_MaxValue);
            this.pnl_Decimal.Controls.Add(this.de_Value);
            this.pnl_Decimal.Controls.Add(this.lbl_DecimalMaxValue);
            this.pnl_Decimal.Controls.Add(this.lbl_DecimalMinValue);
            this.pnl_Decimal.Controls.Add(this.lbl_DecimalValue);
            this.pnl_Decimal.Location = new System.Drawing.Point(272, 56);
            this.pnl_Decimal.Name = "pnl_Decimal";
            this.pnl_Decimal.Size = new System.Drawing.Size(256, 96);
            this.pnl_Decimal.TabIndex = 2;
            this.pnl_Decimal.Visible = false;
            // 
            // de_MinValue
            // 
            this.de_MinValue.AllowPaste = true;
            this.de_MinValue.InputType = TzInputType.Numeric;
            this.de_MinValue.Location = new System.Drawing.Point(128, 16);
            this.de_MinValue.Name = "de_MinValue";
            this.de_MinValue.Size = new System.Drawing.Size(88, 20);
            this.de_MinValue.TabIndex = 66;
            this.de_MinValue.Text = "0,00";
            this.de_MinValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // de_MaxValue
            // 
            this.de_MaxValue.AllowPaste = true;
            this.de_MaxValue.InputType = TzInputType.Numeric;
            this.de_MaxValue.Location = new System.Drawing.Point(128, 48);
            this.de_MaxValue.Name = "de_MaxValue";
            this.de_MaxValue.Size = new System.Drawing.Size(88, 20);
            this.de_MaxValue.TabIndex = 65;
            this.de_MaxValue.Text = "0,00";
            this.de_MaxValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // de_Value
            // 
            this.de_Value.AllowPaste = true;
            this.de_Value.InputType = TzInputType.Numeric;
            this.de_Value.Location = new System.Drawing.Point(128, 16);
            this.de_Value.Name = "de_Value";
            this.de_Value.Size = new System.Drawing.Size(88, 20);
            this.de_Value.TabIndex = 64;
            this.de_Value.Text = "0,00";
            this.de_Value.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbl_DecimalMaxValue
            // 
            this.lbl_DecimalMaxValue.AutoEllipsis = false;
            this.lbl_DecimalMaxValue.Location = new System.Drawing.Point(8, 56);
            this.lbl_DecimalMaxValue.Name = "lbl_DecimalMaxValue";
            this.lbl_DecimalMaxValue.Size = new System.Drawing.Size(100, 23);
            this.lbl_DecimalMaxValue.TabIndex = 1;
            this.lbl_DecimalMaxValue.Text = "Max Value";
            this.lbl_DecimalMaxValue.TextID = 0;
            this.lbl_DecimalMaxValue.TooltipText = "";
            // 
            // lbl_DecimalMinValue
            // 
            this.lbl_DecimalMinValue.AutoEllipsis = false;
            this.lbl_DecimalMinValue.Location = new System.Drawing.Point(8, 24);
            this.lbl_DecimalMinValue.Name = "lbl_DecimalMinValue";
            this.lbl_DecimalMinValue.Size = new System.Drawing.Size(100, 23);
            this.lbl_DecimalMinValue.TabIndex = 0;
            this.lbl_DecimalMinValue.Text = "Min Value";
            this.lbl_DecimalMinValue.TextID = 0;
            this.lbl_DecimalMinValue.TooltipText = "";
            // 
            // lbl_DecimalValue
            // 
            this.lbl_DecimalValue.AutoEllipsis = false;
            this.lbl_DecimalValue.Location = new System.Drawing.Point(8, 24);
            this.lbl_DecimalValue.Name = "lbl_DecimalValue";
            this.lbl_DecimalValue.Size = new System.Drawing.Size(100, 23);
            this.lbl_DecimalValue.TabIndex = 0;
            this.lbl_DecimalValue.Text = "Value";
            this.lbl_DecimalValue.TextID = 0;
            this.lbl_DecimalValue.TooltipText = "";
            // 
            // pnl_Text
            // 
            this.pnl_Text.Controls.Add(this.tb_Max);
            this.pnl_Text.Controls.Add(this.lbl_TextMax);
            this.pnl_Text.Controls.Add(this.lbl_TextMin);
            this.pnl_Text.Controls.Add(this.tb_MIn);
            this.pnl_Text.Controls.Add(this.tb_Value);
            this.pnl_Text.Controls.Add(this.lbl_TextValue);
            this.pnl_Text.Location = new System.Drawing.Point(40, 48);
            this.pnl_Text.Name = "pnl_Text";
            this.pnl_Text.Size = new System.Drawing.Size(240, 96);
            this.pnl_Text.TabIndex = 1;
            this.pnl_Text.Visible = false;
            // 
            // tb_Value
            // 
            this.tb_Value.AllowPaste = true;
            this.tb_Value.Location = new System.Drawing.Point(96, 16);
            this.tb_Value.Name = "tb_Value";
            this.tb_Value.Size = new System.Drawing.Size(176, 20);
            this.tb_Value.TabIndex = 5;
            // 
            // lbl_TextValue
            // 
            this.lbl_TextValue.AutoEllipsis = false;
            this.lbl_TextValue.Location = new System.Drawing.Point(16, 24);
            this.lbl_TextValue.Name = "lbl_TextValue";
            this.lbl_TextValue.Size = new System.Drawing.Size(72, 23);
            this.lbl_TextValue.TabIndex = 1;
            this.lbl_TextValue.Text = "Value";
            this.lbl_TextValue.TextID = 0;
            this.lbl_TextValue.TooltipText = "";
            // 
            // pnl_DateTime
            // 
            this.pnl_DateTime.Controls.Add(this.dtp_MinValue);
            this.pnl_DateTime.Controls.Add(this.dtp_MaxValue);
            this.pnl_DateTime.Controls.Add(this.dtp_Value);
            this.pnl_DateTime.Controls.Add(this.lbl_DateMinValue);
            this.pnl_DateTime.Controls.Add(this.lbl_DateMaxValue);
            this.pnl_DateTime.Controls.Add(this.lbl_DateValue);
            this.pnl_DateTime.Location = new System.Drawing.Point(304, -24);
            this.pnl_DateTime.Name = "pnl_DateTime";
            this.pnl_DateTime.Size = new System.Drawing.Size(224, 88);
            this.pnl_DateTime.TabIndex = 6;
            this.pnl_DateTime.Visible = false;
            // 
            // dtp_MinValue
            // 
            this.dtp_MinValue.Location = new System.Drawing.Point(144, 16);
            this.dtp_MinValue.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_MinValue.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_MinValue.Name = "dtp_MinValue";
            this.dtp_MinValue.ReadOnly = false;
            this.dtp_MinValue.Size = new System.Drawing.Size(96, 20);
            this.dtp_MinValue.TabIndex = 73;
            this.dtp_MinValue.Value = new System.DateTime(2004, 10, 15, 0, 0, 0, 0);
            this.dtp_MinValue.ValueChanged += new System.EventHandler(this.dtp_MinValue_ValueChanged);
            // 
            // dtp_MaxValue
            // 
            this.dtp_MaxValue.Location = new System.Drawing.Point(144, 48);
            this.dtp_MaxValue.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_MaxValue.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_MaxValue.Name = "dtp_MaxValue";
            this.dtp_MaxValue.ReadOnly = false;
            this.dtp_MaxValue.Size = new System.Drawing.Size(96, 20);
            this.dtp_MaxValue.TabIndex = 72;
            this.dtp_MaxValue.Value = new System.DateTime(2004, 10, 15, 0, 0, 0, 0);
            this.dtp_MaxValue.ValueChanged += new System.EventHandler(this.dtp_MaxValue_ValueChanged);
            // 
            // dtp_Value
            // 
            this.dtp_Value.Location = new System.Drawing.Point(144, 16);
            this.dtp_Value.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_Value.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_Value.Name = "dtp_Value";
            this.dtp_Value.ReadOnly = false;
            this.dtp_Value.Size = new System.Drawing.Size(96, 20);
            this.dtp_Value.TabIndex = 71;
            this.dtp_Value.Value = new System.DateTime(2004, 10, 15, 0, 0, 0, 0);
            // 
            // lbl_DateMinValue
            // 
            this.lbl_DateMinValue.AutoEllipsis = false;
            this.lbl_DateMinValue.Location = new System.Drawing.Point(24, 16);
            this.lbl_DateMinValue.Name = "lbl_DateMinValue";
            this.lbl_DateMinValue.Size = new System.Drawing.Size(100, 23);
            this.lbl_DateMinValue.TabIndex = 2;
            this.lbl_DateMinValue.Text = "Min Value";
            this.lbl_DateMinValue.TextID = 0;
            this.lbl_DateMinValue.TooltipText = "";
            // 
            // lbl_DateMaxValue
            // 
            this.lbl_DateMaxValue.AutoEllipsis = false;
            this.lbl_DateMaxValue.Location = new System.Drawing.Point(24, 48);
            this.lbl_DateMaxValue.Name = "lbl_DateMaxValue";
            this.lbl_DateMaxValue.Size = new System.Drawing.Size(100, 23);
            this.lbl_DateMaxValue.TabIndex = 1;
            this.lbl_DateMaxValue.Text = "Max Value";
            this.lbl_DateMaxValue.TextID = 0;
            this.lbl_DateMaxValue.TooltipText = "";
            // 
            // lbl_DateValue
            // 
            this.lbl_DateValue.AutoEllipsis = false;
            this.lbl_DateValue.Location = new System.Drawing.Point(24, 16);
            this.lbl_DateValue.Name = "lbl_DateValue";
            this.lbl_DateValue.Size = new System.Drawing.Size(100, 23);
            this.lbl_DateValue.TabIndex = 0;
            this.lbl_DateValue.Text = "Value";
            this.lbl_DateValue.TextID = 0;
            this.lbl_DateValue.TooltipText = "";
            // 
            // pnl_Combo
            // 
            this.pnl_Combo.Controls.Add(this.lbl_ComboValue);
            this.pnl_Combo.Controls.Add(this.ce_Value);
            this.pnl_Combo.Location = new System.Drawing.Point(-176, 32);
            this.pnl_Combo.Name = "pnl_Combo";
            this.pnl_Combo.Size = new System.Drawing.Size(200, 56);
            this.pnl_Combo.TabIndex = 16;
            this.pnl_Combo.Visible = false;
            // 
            // lbl_ComboValue
            // 
            this.lbl_ComboValue.AutoEllipsis = false;
            this.lbl_ComboValue.Location = new System.Drawing.Point(8, 24);
            this.lbl_ComboValue.Name = "lbl_ComboValue";
            this.lbl_ComboValue.Size = new System.Drawing.Size(100, 23);
            this.lbl_ComboValue.TabIndex = 82;
            this.lbl_ComboValue.Text = "Value";
            this.lbl_ComboValue.TextID = 0;
            this.lbl_ComboValue.TooltipText = "";
            // 
            // ce_Value
            // 
            this.ce_Value.Location = new System.Drawing.Point(112, 16);
            this.ce_Value.Name = "ce_Value";
            this.ce_Value.ReadOnly = false;
            this.ce_Value.SelectedIndex = -1;
            this.ce_Value.SelectedItem = null;
            this.ce_Value.Size = new System.Drawing.Size(112, 24);
            this.ce_Value.TabIndex = 81;
            this.ce_Value.TabStop = false;
            // 
            // tab_Control
            // 
            this.tab_Control.Controls.Add(this.tp_Single);
            this.tab_Control.Controls.Add(this.tp_FromTo);
            this.tab_Control.Dock = System.Windows.Forms.DockStyle.Top;
            this.tab_Control.ItemSize = new System.Drawing.Size(20, 20);
            this.tab_Control.Location = new System.Drawing.Point(0, 0);
            this.tab_Control.Name = "tab_Control";
            this.tab_Control.SelectedIndex = 0;
            this.tab_Control.Size = new System.Drawing.Size(322, 24);
            this.tab_Control.TabIndex = 5;
            this.tab_Control.SelectedIndexChanged += new System.EventHandler(this.tab_Control_SelectedIndexChanged);
            // 
            // tp_Single
            // 
            this.tp_Single.AccessArea = IxtaVik.TzAccessArea.None;
            this.tp_Single.BackColor = System.Drawing.Color.Transparent;
            this.tp_Single.Location = new System.Drawing.Point(4, 24);
            this.tp_Single.Name = "tp_Single";
            this.tp_Single.Size = new System.Drawing.Size(314, 0);
            this.tp_Single.TabIndex = 0;
            this.tp_Single.Text = "Single";
            this.tp_Single.TooltipText = "";
            // 
            // tp_FromTo
            // 
            this.tp_FromTo.AccessArea = IxtaVik.TzAccessArea.None;
            this.tp_FromTo.BackColor = System.Drawing.Color.Transparent;
            this.tp_FromTo.Location = new System.Drawing.Point(4, 24);
            this.tp_FromTo.Name = "tp_FromTo";
            this.tp_FromTo.Size = new System.Drawing.Size(314, 0);
            this.tp_FromTo.TabIndex = 1;
            this.tp_FromTo.Text = "From - To";
            this.tp_FromTo.TooltipText = "";
            // 
            // TzFormGridSearch
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(322, 168);
            this.Controls.Add(this.tab_Control);
            this.Controls.Add(this.pnl_Combo);
            this.Controls.Add(this.pnl_DateTime);
            this.Controls.Add(this.pnl_Text);
            this.Controls.Add(this.pnl_Bool);
            this.Controls.Add(this.pbl_Bottom);
            this.Controls.Add(this.pnl_Decimal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "TzFormGridSearch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Set View Filter:";
            this.pbl_Bottom.ResumeLayout(false);
            this.pnl_Bool.ResumeLayout(false);
            this.pnl_Decimal.ResumeLayout(false);
            this.pnl_Decimal.PerformLayout();
            this.pnl_Text.ResumeLayout(false);
            this.pnl_Text.PerformLayout();
            this.pnl_DateTime.ResumeLayout(false);
            this.pnl_Combo.ResumeLayout(false);
            this.tab_Control.ResumeLayout(false);
            this.ResumeLayout(false);

        }
	}
}
