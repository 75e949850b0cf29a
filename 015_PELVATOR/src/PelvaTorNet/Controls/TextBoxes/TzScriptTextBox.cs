/*
 * Adds a Ctrl+Space completion popup to a text box. The key press places an inner combo box of
 * zero width at the caret in the parent container. It fills the combo from Items when the caret is
 * outside square brackets, or from Variables when inside, selects the partial name before the
 * caret and drops the list down. Typed letters and digits go to the combo, which mirrors them into
 * that selected text and selects the first item starting with them. Closing the list returns
 * focus, which removes the combo, and a chosen item replaces the selection, with "[]" appended for
 * Items or quotes around string Variables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using IxtaVik;
namespace PelvaTor.Controls
{
    public class TzScriptTextBox : TextBox
    {
        /// <summary>
        /// Source for the list when the caret is outside brackets; a chosen entry is inserted with
        /// "[]" after it.
        /// </summary>
        public List<Object> Items { get { return items; } set { items = value; } }

        /// <summary>
        /// Source for the list when the caret is inside an open '['; entries whose type is string
        /// are inserted in double quotes.
        /// </summary>
        public List<Object> Variables { get { return variables; } set { variables = value; } }

        /// <summary>
        /// True while the inner combo has focus, which it takes when Ctrl+Space opens the list.
        /// </summary>
        public bool IsComboActive { get { return comboBox.Focused; } }

        /// <summary>
        /// Characters that end a name when GetPrevVariableName walks backwards from the caret.
        /// </summary>
        readonly List<Char> separateChars = new List<Char> { '-', '+', '/', '*', ' ', '[', ']', '(', ')' };
        List<Object> items = new List<Object>();
        List<Object> variables = new List<Object>();

        /// <summary>
        /// Typed text is kept in CurrentTempText rather than in the combo's own text, and selection
        /// events are held back while lockItems is locked.
        /// </summary>
        internal class _ComboBox : ComboBox
        {
            private TzScriptTextBox parent;
            readonly TzEventLocker lockItems = new TzEventLocker(true, null);
            int index = -1;
            private string currentTempText = "";
            /// <summary>
            /// Setting a different value pushes it into the parent's text through
            /// OnCommboTextChange; an equal value does nothing.
            /// </summary>
            public string CurrentTempText
            {
                get
                {
                    return currentTempText;
                }
                set
                {
                    if (value != currentTempText)
                    {
                        currentTempText = value;
                        parent.OnCommboTextChange();
                    }
                }
            }

            public _ComboBox(TzScriptTextBox textBox)
                : base()
            {
                Init();
                parent = textBox;
            }

            private void Init()
            {
                DropDownStyle = ComboBoxStyle.DropDownList;
            }

            /// <summary>
            /// Disposes the component's event handler list along with the control.
            /// </summary>
            private void Done()
            {
                Events.Dispose();
            }

            /// <summary>
            /// Selects the first item whose text starts with CurrentTempText, ignoring case. With
            /// no match, a normal keystroke is undone by dropping its character, which also
            /// rewrites the parent's text; after Backspace the text is kept. Either way the
            /// selection is cleared.
            /// </summary>
            private void FindItem(Boolean afterBackSpace)
            {
                bool finded = false;
                foreach (Object item in this.Items)
                    if (item.ToString().StartsWith(CurrentTempText, StringComparison.InvariantCultureIgnoreCase))
                    {
                        SelectedItem = item;
                        finded = true;
                        break;
                    }

                if (!finded)
                {
                    if ((!afterBackSpace) && CurrentTempText.Length > 0)
                        CurrentTempText = CurrentTempText.Remove(CurrentTempText.Length - 1, 1);

                    SelectedIndex = -1;
                }

            }

            /// <summary>
            /// Only appended letters and digits count as handled; Escape, Backspace and every other
            /// key also go on to the base combo.
            /// </summary>
            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                lockItems.Lock();
                bool unj = true;
                if (keyData == Keys.Escape)
                {
                    DroppedDown = false;
                    SelectedIndex = -1;
                } else if ((keyData == Keys.Back) && (CurrentTempText.Length > 0))
                {
                    CurrentTempText = CurrentTempText.Remove(CurrentTempText.Length - 1);
                    if (CurrentTempText == "")
                        SelectedIndex = -1;
                    else FindItem(true);

                } else
                {
                    // Key codes are compared as characters: Keys.A is 65, 'A', and D0 to D9 are
                    // '0' to '9'. Codes at F12 and above, including any with Shift, Control or
                    // Alt, are ignored.
                    char item = (char)(int)keyData;
                    if ((int)keyData >= (int)Keys.F12)
                    {
                    }
                    else
                    {
                        // Codes 106 to 111 ('j' to 'o') are the numeric keypad operator keys such
                        // as Multiply and Divide, so they are not taken as letters.
                        if ((item >= 'j') && (item <= 'o'))
                        {
                        }
                        else
                        {
                            // Keypad digits 96 to 105 move down by 48 to the digit characters,
                            // e.g. NumPad5 = 101 becomes 53, '5'.
                            if (((int)keyData >= (int)Keys.NumPad0) && ((int)keyData <= (int)Keys.NumPad9))
                                item = (char)(item - '0');
                            if (char.IsLetterOrDigit(item))
                            {

                                CurrentTempText += item.ToString().ToLower();
                                FindItem(false);

                                unj = false;
                            } //try to find this item in DropDownControl
                        }

                    }

                }
                lockItems.Unlock();
                return !unj || base.ProcessCmdKey(ref msg, keyData);
            }

            /// <summary>
            /// While locked, the change is only recorded; unlocked, it is raised only for a real
            /// selection, so a cleared selection never inserts text.
            /// </summary>
            protected override void OnSelectedIndexChanged(EventArgs e)
            {

                if (lockItems.Locked)
                {
                    index = SelectedIndex;
                    return;
                }

                if (SelectedIndex != -1)
                    base.OnSelectedIndexChanged(e);
            }

            protected override void OnDropDown(EventArgs e)
            {
                // Keeps selection events locked while the list is open, so browsing doesn't insert
                // anything before it closes.
                lockItems.Lock();
                if (CurrentTempText == "")
                    index = this.SelectedIndex = -1;
                index = SelectedIndex;
                base.OnDropDown(e);
            }

            protected override void OnDropDownClosed(EventArgs e)
            {
                lockItems.Unlock();
                base.OnDropDownClosed(e);
                // Raises the held-back selection change after the close event; the parent then
                // inserts the item.
                OnSelectedIndexChanged(EventArgs.Empty);
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    this.Done();
                }
                base.Dispose(disposing);
            }

        }

        private _ComboBox comboBox;
        /// <summary>
        /// True from the end of FillComboItems until one item is inserted; while false, combo text
        /// and selection changes leave the text box alone.
        /// </summary>
        private Boolean cmbProcessed = false;
        private System.ComponentModel.IContainer components;

        public TzScriptTextBox()
            : base()
        {
            InitializeComponent();
            
            comboBox = new _ComboBox(this);
            // With zero width only the drop-down list shows; the combo has no parent until
            // Ctrl+Space adds it.
            comboBox.Width = 0;
            comboBox.SelectedIndexChanged += cmb_SelectedItemChanged;
            comboBox.DropDownClosed += cmb_DropDownClosed;
        }

        private void cmb_DropDownClosed(object sender, EventArgs e)
        {
            // Taking focus back runs OnEnter, which removes the combo from the parent.
            this.Focus();
        }

        /// <summary>
        /// True when the list shows Items (caret outside brackets), false when it shows Variables.
        /// </summary>
        private Boolean isItemsDroppedDownNow = false;
        private void cmb_SelectedItemChanged(object sender, EventArgs e)
        {
            if (cmbProcessed)
            {
                string value = comboBox.Text;

                if (isItemsDroppedDownNow)
                    value = value + "[]";
                else
                    if ((comboBox.SelectedIndex != -1) && (comboBox.SelectedItem.GetType() == typeof(string)))
                        value = "\"" + value + "\"";

                // Example: "x + fo" with "fo" selected and "foo" chosen from Items gives "x +
                // foo[]"; pos is 9 minus 0, less 1, putting the caret between the brackets. For
                // Variables, a following ']' is stepped over.
                string s1 = this.Text.Substring(0, SelectionStart);
                string s2 = this.Text.Substring(SelectionStart + SelectionLength);
                this.Text = s1 + value + s2;
                SelectionLength = 0;
                int pos = this.Text.Length - s2.Length;
                if (isItemsDroppedDownNow)
                    pos = pos - 1;
                else
                    if (pos < this.Text.Length)
                    if (Text[pos] == ']')
                        pos = pos + 1;
                SelectionStart = pos;
                ScrollToCaret();

                // Clearing the flag limits each popup to one insertion.
                cmbProcessed = false;
            }
        }

        /// <summary>
        /// For "a+(cnt" with the caret at the end this returns "cnt"; it returns "" at position 0
        /// or right after a separator.
        /// </summary>
        private String GetPrevVariableName()
        {
            string result = "";

            if (SelectionStart == 0)
                return result;
            for (int i = SelectionStart - 1; (i >= 0) && (!(separateChars.Contains(Text[i]))); i--)
                result = Text[i].ToString() + result;

            return result;
        }

        private void FillComboItems()
        {
            // Clearing first keeps the CurrentTempText and SelectedItem assignments below from
            // rewriting the text or inserting an item.
            cmbProcessed = false;
            string pattern = GetPrevVariableName();
            comboBox.CurrentTempText = "";
            isItemsDroppedDownNow = false;

            // "arr[i" gives Variables, since scanning back meets '[' first; "arr[i]+" gives Items,
            // since ']' comes first.
            isItemsDroppedDownNow = (SelectionStart <= 0) ||
                                  ((Text[SelectionStart - 1] != '['));
            if (isItemsDroppedDownNow)
                for (int i = SelectionStart - 1; i >= 0; i--)
                    if (Text[i] == ']')
                        break;
                    else if (Text[i] == '[')
                        {
                            isItemsDroppedDownNow = false;
                            break;
                        }
            if (pattern != "")
            {
                // Selecting the partial name lets typed text or the chosen item replace it.
                SelectionStart -= pattern.Length;
                SelectionLength = pattern.Length;
            }
            comboBox.Items.Clear();
            if (isItemsDroppedDownNow)
            {
                comboBox.DropDownWidth = 80;
                comboBox.Items.AddRange(this.Items.ToArray());
            }
            else
            {
                comboBox.DropDownWidth = 200;
                comboBox.Items.AddRange(this.Variables.ToArray());
            }
            // Seeds CurrentTempText with the partial name so further typing extends it.
            if (pattern != "")
                foreach (object item in comboBox.Items)
                    if (item.ToString().StartsWith(pattern, StringComparison.InvariantCultureIgnoreCase))
                    {
                        comboBox.CurrentTempText = pattern;
                        comboBox.SelectedItem = item;
                        break;
                    }
            cmbProcessed = true;
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // Removes the combo whenever the box regains focus, ending any open session.
            if (this.Parent.Controls.Contains(comboBox))
                Parent.Controls.Remove(comboBox);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {

            if (keyData == (Keys.Control | Keys.Space))
            {
                cmbProcessed = true;
                // The caret's client position plus the box's Location gives coordinates in the
                // parent, where the combo is placed.
                Point point = GetPositionFromCharIndex(this.SelectionStart - 1);
                comboBox.Location = new Point(Location.X + point.X, Location.Y + point.Y);
                comboBox.SelectedIndex = -1;
                Parent.Controls.Add(comboBox);
                FillComboItems();
                comboBox.DroppedDown = true;
                comboBox.Focus();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Keeps the typed text selected so the next keystroke replaces it again; e.g. selected
        /// "fo" and CurrentTempText "foo" leave "foo" selected in place.
        /// </summary>
        internal void OnCommboTextChange()
        {
            if (!cmbProcessed)
                return;
            string value = comboBox.CurrentTempText;
            string s1 = this.Text.Substring(0, SelectionStart);
            string s2 = this.Text.Substring(SelectionStart + SelectionLength);
            this.Text = s1 + value + s2;
            SelectionStart = s1.Length;
            SelectionLength = value.Length;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
