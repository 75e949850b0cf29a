/*
 * Numeric editor for grid cells that also gives the grid filter parsing, value normalisation and
 * cell text. InputType selects the numeric kind. It sets the default value, decides whether Value
 * reads IntValue, DecimalValue or Text, and drives both the rounding in CheckValue and the
 * formatting in TextValue. DefaultValue and TextValue convert values through IsCorrectValue and
 * CheckValue, so every accepted value comes back as a decimal. Inside a TzGrid, a Ctrl+right click
 * shows the grid's row context menu with this control's extra items, and any other click restores
 * the control's own menu.
 */
using IxtaVik;
using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PelriDor
{
    /// <summary>
    /// Applied in grids. 
    /// </summary>
    public class TzGridNumberEdit : TzTextBox, IControlsInfo
    {
        public string ToolTipText { get { return string.Empty; } }
        public bool IsBindingGrid { get { return false; } set { } }
        public bool EmulateMouseClick { get { return false; } }

        #region Filter

        /// <summary>
        /// Reads a filter of the form [!][=]body, where body is a number, "" for empty, &gt;n,
        /// &lt;n, &gt;=n, &lt;=n, or two numbers joined by TzTypesSettings.SeparatorFilterFromTo.
        /// The result goes into the ref arguments, and value, minValue or maxValue stay untouched
        /// when the form does not use them. Numbers are parsed with decimal.TryParse under the
        /// current culture. For example, "!&gt;10" sets isInvert true, isEqual false and minValue
        /// 10, and "&gt;= 5" sets minValue 5 and isEqual true. Text that fits no form shows a
        /// message box and returns false.
        /// </summary>
        public bool ParseFilter(string text, ref object value, ref object minValue, ref object maxValue, 
            ref bool isEqual, ref bool isInvert, ref bool isEmpty)
        {
            decimal l_value = default(decimal);
            decimal l_minValue = default(decimal);
            decimal l_maxValue = default(decimal);

            text = text.Trim();
            // Blank input returns true without changing any ref argument.
            if (text.Length == 0)
            {
                return true;
            }

            if (text[0] == '!')
            {
                isInvert = true;
                text = text.Remove(0, 1).Trim();
            }
            else
            {
                isInvert = false;
            }

            // A lone "!" counts as an inverted empty filter, and "=" or "!=" with nothing after it
            // is handled the same way below.
            if (text.Length == 0)
            {
                isEmpty = true;
                return true;
            }

            if (text[0] == '=')
            {
                isEqual = true;
                text = text.Remove(0, 1).Trim();
            }
            else
            {
                isEqual = false;
            }

            if (text.Length == 0)
            {
                isEmpty = true;
                return true;
            }

            // Two double quotes, with or without spaces between them, also mark an empty filter.
            // isEmpty is assigned on every path that reaches this point, so it ends false for the
            // numeric forms below.
            isEmpty = text.Replace(" ", string.Empty) == "\"\"";

            if (isEmpty)
            {
                isEmpty = true;
                return true;
            }

            // A plain number, including a signed one such as "-5", is taken as value before any
            // operator is checked.
            if (decimal.TryParse(text, out l_value)) 
            { 
                value = l_value; 
                return true; 
            }

            if (text[0] == '>')
            {
                // For ">=n" this parse sees "=n" and fails, then falls through to the ">=" branch
                // below; this branch order keeps ">" and ">=" apart. A bare ">" keeps whatever
                // isEqual a leading "=" set.
                if (decimal.TryParse(text.Substring(1).Trim(), out l_minValue)) 
                { 
                    minValue = l_minValue; 
                    return true; 
                }
            }

            if (text[0] == '<')
            {
                if (decimal.TryParse(text.Substring(1).Trim(), out l_maxValue)) 
                {
                    maxValue = l_maxValue;
                    return true; 
                }
            }

            // The two-character operators set isEqual as well as the bound.
            if (text[0] == '>' && text.Length > 1 && text[1] == '=')
            {
                if (decimal.TryParse(text.Substring(2).Trim(), out l_minValue)) 
                { 
                    minValue = l_minValue; 
                    isEqual = true; 
                    return true; 
                }
            }

            if (text[0] == '<' && text.Length > 1 && text[1] == '=')
            {
                if (decimal.TryParse(text.Substring(2).Trim(), out l_maxValue)) 
                { 
                    maxValue = l_maxValue; 
                    isEqual = true; 
                    return true; 
                }
            }

            // A range needs the separator before the last character and a number on each side. A
            // separator at position 0 leaves an empty left part, which fails to parse. A valid
            // range fills both bounds and sets isEqual.
            int ind = text.IndexOf(TzTypesSettings.SeparatorFilterFromTo);
            if (ind != -1 && ind < text.Length - 1)
            {
                if (decimal.TryParse(text.Substring(0, ind).Trim(), out l_minValue) 
                    && decimal.TryParse(text.Substring(ind + 1).Trim(), out l_maxValue))
                {
                    minValue = l_minValue; 
                    maxValue = l_maxValue; 
                    isEqual = true; 
                    return true; 
                }
            }

            System.Windows.Forms.MessageBox.Show(TzLocalization.CreateText(520037, "Can't interprete this string!"));
            return false;
        }

        /// <summary>
        /// Created on first use and cached. Int editors get a TzIntFilter, and every other
        /// InputType, Long included, gets a TzDecimalFilter. DoneControl disposes both.
        /// </summary>
        public TzFilterControl FilterControl
        {
            get 
            {
                if (InputType == TzInputType.Int)
                {
                    if (intFilter == null) intFilter = new TzIntFilter();
                    return intFilter;
                }
                else
                {
                    if (decimalFilter == null) decimalFilter = new TzDecimalFilter();
                    return decimalFilter;
                }
            }
        }

        #endregion

        #region Settings

        /// <summary>
        /// When false, TextValue shows zero as an empty string.
        /// </summary>
        bool m_IsShowZero = true;
        public bool IsShowZero
        {
            get { return m_IsShowZero; }
            set { m_IsShowZero = value; }
        }

        /// <summary>
        /// Also resets the stored default by writing the field directly, bypassing IsCorrectValue.
        /// Int and Long get a boxed int 0, the four listed decimal kinds get decimal 0, and any
        /// other kind gets an empty string.
        /// </summary>
        public override TzInputType InputType
        {
            get => base.InputType;
            set
            {
                base.InputType = value;

                switch (value)
                {
                    case TzInputType.Long:
                    case TzInputType.Int:
                        defaultValue = 0;
                        break;
                    case TzInputType.Double:
                    case TzInputType.Decimal:
                    case TzInputType.Currency:
                    case TzInputType.Rate:
                        defaultValue = 0m;
                        break;
                    default:
                        defaultValue = string.Empty;
                        break;
                }
            }
        }

        #endregion

        #region Constructor & destructor

        /// <summary>
        /// Nearest TzGrid ancestor, found in OnParentChanged. While it is null the Ctrl+right-click
        /// grid menu is not offered.
        /// </summary>
        private TzGrid grid;

        public TzGridNumberEdit()
        {
            InitControl();
        }

        private void InitControl()
        {
            InputType = TzInputType.Decimal; // need for formatting

            AllowPaste = true;

            BorderStyle = BorderStyle.Fixed3D;

            // Keeps the menu present at construction so OnMouseDown can put it back after a grid
            // menu was shown.
            _defContextMenu = ContextMenu;
        }

        /// <summary>
        /// Clears ContextMenu, then disposes and forgets both cached filter controls.
        /// </summary>
        private void DoneControl()
        {
            ContextMenu = null;

            if (intFilter != null)
            {
                intFilter.Dispose();
                intFilter = null;
            }

            if (decimalFilter != null)
            {
                decimalFilter.Dispose();
                decimalFilter = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // This cleanup runs only on explicit disposal, not from a finalizer.
            if (disposing) DoneControl();
            base.Dispose(disposing);
        }

        #endregion

        #region IControlsInfo Members

        public bool GenerateValueChangedOnLeaving { get { return true; } }

        public event EventHandler ValueChanged;

        private object defaultValue;
        /// <summary>
        /// The setter normalises through IsCorrectValue, so null throws and, for example, 1.005 on
        /// a Currency editor is stored as 1.00.
        /// </summary>
        public object DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = IsCorrectValue(value); }
        }

        public bool IsDefaultDrawing { get { return true; } }

        /// <summary>
        /// Int reads IntValue, the decimal kinds and DateTime read DecimalValue, and every other
        /// kind, Long included, reads Text. The setter writes value.ToString() into Text, so a null
        /// value throws.
        /// </summary>
        public object Value
        {
            get
            {
                switch (InputType)
                {
                    case TzInputType.Int: return IntValue;
                    case TzInputType.Double:
                    case TzInputType.Decimal:
                    case TzInputType.Currency:
                    case TzInputType.Rate:
                    case TzInputType.VatRate:
                    case TzInputType.DateTime:
                        return DecimalValue;
                    default: return Text;
                }
            }
            set { Text = value.ToString(); }
        }

        /// <summary>
        /// Null is rejected with an exception, and anything else is converted and rounded by
        /// CheckValue.
        /// </summary>
        public object IsCorrectValue(object value)
        {
            if (value == null)
            {
                throw new Exception("Value can not be null");
            }

            return CheckValue(value);
        }

        /// <summary>
        /// Null gives an empty string and DBNull the localised "hidden" text. Other values are
        /// normalised first. Zero then becomes empty for DateTime, or when IsShowZero is false.
        /// Currency and DateTime use the currency format, Rate and VatRate their own formats, Int a
        /// plain integer, and the rest the decimal format.
        /// </summary>
        public string TextValue(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (value is DBNull)
            {
                return TzLocalization.CreateText(520077, "hidden");
            }

            decimal val = (decimal)IsCorrectValue(value);
            if (val == 0)
            {
                if (InputType == TzInputType.DateTime) return string.Empty;
                if (!IsShowZero) return string.Empty;
            }

            if (InputType == TzInputType.Currency || InputType == TzInputType.DateTime) return TzFormat.ConvertCurrencyToString(val);
            if (InputType == TzInputType.Rate) return TzFormat.ConvertRateToString(val);
            if (InputType == TzInputType.VatRate) return TzFormat.ConvertVatRateToString(val);

            // The value is already rounded to a whole number, so this conversion only changes the
            // type. It throws OverflowException outside the Int32 range.
            if (InputType == TzInputType.Int) return Convert.ToInt32(val).ToString();
            return TzFormat.ConvertDecimalToString(val);
        }

        public void Draw(Graphics g, Rectangle DisplayRectangle, object value, Font font, Color foreColor, Color backColor, bool editable)
        {
        }

        public void Filtering(TzGrid grid, TzColumn column)
        {
        }
        #endregion

        #region ImportFromTable

        public void ImportFromTable(DataTable dt)
        {
        }
        #endregion

        #region Override OnMouseDown for ContextMenu
        private ContextMenu _defContextMenu;


        /// <summary>
        /// Walks up the parent chain on every reparenting and keeps the nearest TzGrid. Resetting
        /// to null first means moving the control out of a grid drops the old reference.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            grid = null;
            Control ctrl = Parent;
            while (ctrl != null)
            {
                if (ctrl is TzGrid)
                {
                    grid = ctrl as TzGrid;
                    break;
                }
                ctrl = ctrl.Parent;
            }
        }

        /// <summary>
        /// Only a single right click with Ctrl held, inside a grid whose menu for the selected row
        /// has items, takes the grid path. That path shows the menu itself and returns without
        /// calling the base handler.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.Clicks == 1 && grid != null && ModifierKeys == Keys.Control)
            {
                TzContextMenuStrip contextMenu = grid.GetContextMenu(grid.SelectedRow, true);
                if (contextMenu != null && contextMenu.Items.Count > 0)
                {
                    // Both handler variables are declared before either is created so each lambda
                    // can detach the other. Each handler detaches both before doing its work.
                    EventHandler opened = null;
                    ToolStripDropDownClosedEventHandler closed = null;
                    // Inserts the extra items at the top of the menu, keeping their list order.
                    opened = new EventHandler(delegate {
                        contextMenu.Opened -= opened;
                        contextMenu.Closed -= closed;
                        int i = 0;
                        foreach (ToolStripItem item in this._additionalMenuItems)
                        {
                            contextMenu.Items.Insert(i++, item);
                        }
                    });
                    // Removes each extra item from the grid's menu.
                    closed = new ToolStripDropDownClosedEventHandler(delegate {
                        contextMenu.Opened -= opened;
                        contextMenu.Closed -= closed;
                        foreach (ToolStripItem item in this._additionalMenuItems)
                        {
                            contextMenu.Items.Remove(item);
                        }
                    });
                    contextMenu.Opened += opened;
                    contextMenu.Closed += closed;

                    ContextMenuStrip = contextMenu;
                    ContextMenuStrip.Show(this, new Point(e.X, e.Y));
                    return;
                }
            }
            // Any other click restores the control's own menu and clears the strip left by an
            // earlier grid menu, so the base handling shows the normal menu.
            ContextMenu = _defContextMenu;
            ContextMenuStrip = null;
            base.OnMouseDown(e);
        }
        #endregion

        #region Private variables & methods
        private TzIntFilter intFilter;
        private TzDecimalFilter decimalFilter;

        /// <summary>
        /// Items that derived controls can fill. They are placed at the top of the grid menu shown
        /// on Ctrl+right click.
        /// </summary>
        protected List<ToolStripItem> _additionalMenuItems = new List<ToolStripItem>();

        /// <summary>
        /// Converts through the value's string form, treating an empty string as 0, using
        /// Convert.ToDecimal under the current culture. It then rounds by kind with Math.Round's
        /// round-half-to-even default: Currency to 2 places, Rate 6, VatRate 4, Int 0, and others
        /// unrounded. For example, 2.345 as Currency gives 2.34, and 12.5 as Int gives 12. Any
        /// conversion failure is rethrown as an Exception naming the value's type.
        /// </summary>
        private object CheckValue(object value)
        {
            string strValue = value.ToString();
            if (strValue == "") strValue = "0";

            decimal newValue = 0;
            try
            {
                newValue = Convert.ToDecimal(strValue);

                if (InputType == TzInputType.Currency) return Math.Round(newValue, 2);
                if (InputType == TzInputType.Rate) return Math.Round(newValue, 6);
                if (InputType == TzInputType.VatRate) return Math.Round(newValue, 4);
                if (InputType == TzInputType.Int) return Math.Round(newValue, 0);

                return newValue;
            }
            catch
            {
                string str = value.GetType().ToString();
                throw new Exception("value can not be of Type:" + str);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning false keeps Delete from being consumed as a command key, so it reaches the
            // text box's normal key handling.
            if (keyData == Keys.Delete) return false;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Selecting everything before the base call means typing right after focusing replaces
            // the whole number.
            SelectAll();
            base.OnGotFocus(e);        
        }

        /// <summary>
        /// Counts digit characters, for example "-12.50" gives 4.
        /// </summary>
        int number(string value)
        {
            int cnt = 0;
            foreach (char ch in value)
            {
                if (char.IsDigit(ch)) 
                    ++cnt;
            }
            return cnt;
        }
        #endregion
    }
}
