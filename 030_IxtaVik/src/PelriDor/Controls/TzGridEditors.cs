using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using IxtaVik;

namespace PelriDor
{
	#region TzGridEdit

	/// <summary>
	/// Texteditor einer Gitterspalte (Standardeditor von TzColumn).
	/// </summary>
	public class TzGridEdit : TzTextBox, IControlsInfo
	{
		private TzFilterControl filterControl;
		private object defaultValue = String.Empty;

		public TzGridEdit()
		{
			this.BorderStyle = BorderStyle.FixedSingle;
			this.AllowPaste = true;
		}
		public TzGridEdit(TzGrid grid) : this()
		{
		}

		protected virtual TzFilterControl OnCreateFilterControl()
		{
			return new TzFilterControl();
		}

		#region IControlsInfo

		public event EventHandler ValueChanged;
		public string ToolTipText { get { return String.Empty; } }
		public bool IsBindingGrid { get; set; }
		public bool EmulateMouseClick { get { return false; } }
		public bool GenerateValueChangedOnLeaving { get { return true; } }
		public bool IsDefaultDrawing { get { return true; } }
		public TzFilterControl FilterControl
		{
			get { return filterControl ?? (filterControl = OnCreateFilterControl()); }
		}
		public object DefaultValue
		{
			get { return defaultValue; }
			set { defaultValue = IsCorrectValue(value); }
		}
		public object Value
		{
			get { return IsNumberControl ? (object)DecimalValue : this.Text; }
			set { this.Text = TextValue(value); }
		}
		public string TextValue(object value)
		{
			if (value == null || value is DBNull)
				return String.Empty;
			if (IsNumberControl && !(value is string))
				return FormatValue(Convert.ToDecimal(value, CultureInfo.CurrentCulture));
			return value.ToString();
		}
		public object IsCorrectValue(object value)
		{
			if (value is DBNull)
				return value;
			return CheckValue(value);
		}
		/// <summary>Text der Suchzeile: "!" verneint, "=" verlangt Gleichheit, "leer" ist "=\"\"", sonst enthält.</summary>
		public bool ParseFilter(string text, ref object value, ref object minValue, ref object maxValue, ref bool isEqual, ref bool isInvert, ref bool isEmpty)
		{
			text = (text ?? String.Empty).Trim();
			isInvert = text.StartsWith("!");
			if (isInvert)
				text = text.Substring(1).Trim();
			isEqual = text.StartsWith("=");
			if (isEqual)
				text = text.Substring(1).Trim();
			isEmpty = text == "\"\"";
			if (isEmpty)
				return true;
			value = IsNumberControl ? IsCorrectValue(text) : text;
			return text.Length > 0;
		}
		public void Draw(Graphics g, Rectangle DisplayRectangle, object value, Font font, Color foreColor, Color backColor, bool editable)
		{
		}

		#endregion

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (ValueChanged != null)
				ValueChanged(this, e);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && filterControl != null)
			{
				filterControl.Dispose();
				filterControl = null;
			}
			base.Dispose(disposing);
		}
	}

	#endregion
	#region TzGridCheckBox, TzGridRadioButton, TzGridCheckBoxControl

	/// <summary>
	/// Kontrollkästchen einer Gitterspalte: ein Klick schaltet den Wert (bool) um.
	/// </summary>
	public class TzGridCheckBox : System.Windows.Forms.CheckBox, IControlsInfo
	{
		private object defaultValue = false;

		public event EventHandler ValueChanged;
		public string ToolTipText { get { return String.Empty; } }
		public bool IsBindingGrid { get; set; }
		public bool EmulateMouseClick { get { return true; } }
		public bool GenerateValueChangedOnLeaving { get { return false; } }
		public bool IsDefaultDrawing { get { return false; } }
		public TzFilterControl FilterControl { get { return null; } }
		/// <summary>Angehakte Zellen rot hinterlegen (Warnung, z.B. nicht verwendete MWST-Codes).</summary>
		public bool Red { get; set; }
		public object DefaultValue
		{
			get { return defaultValue; }
			set { defaultValue = IsCorrectValue(value); }
		}
		public object Value
		{
			get { return this.Checked; }
			set { this.Checked = (bool)IsCorrectValue(value); }
		}
		public string TextValue(object value)
		{
			return (bool)IsCorrectValue(value) ? "1" : "0";
		}
		public object IsCorrectValue(object value)
		{
			if (value is bool)
				return value;
			if (value is CheckState)
				return (CheckState)value == CheckState.Checked;
			if (value == null || value is DBNull)
				return false;
			bool result;
			if (Boolean.TryParse(value.ToString(), out result))
				return result;
			return value.ToString() == "1";
		}
		public bool ParseFilter(string text, ref object value, ref object minValue, ref object maxValue, ref bool isEqual, ref bool isInvert, ref bool isEmpty)
		{
			isEqual = true;
			value = IsCorrectValue(text);
			return !String.IsNullOrEmpty(text);
		}
		public void Draw(Graphics g, Rectangle DisplayRectangle, object value, Font font, Color foreColor, Color backColor, bool editable)
		{
			bool isChecked = (bool)IsCorrectValue(value);
			CheckBoxState state = editable
				? (isChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal)
				: (isChecked ? CheckBoxState.CheckedDisabled : CheckBoxState.UncheckedDisabled);
			if (Red && isChecked)
				using (Brush brush = new SolidBrush(Color.FromArgb(255, 200, 200)))
					g.FillRectangle(brush, DisplayRectangle);
			Size size = CheckBoxRenderer.GetGlyphSize(g, state);
			CheckBoxRenderer.DrawCheckBox(g, new Point(DisplayRectangle.X + (DisplayRectangle.Width - size.Width) / 2,
				DisplayRectangle.Y + (DisplayRectangle.Height - size.Height) / 2), state);
		}
		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			if (ValueChanged != null)
				ValueChanged(this, e);
		}
	}

	/// <summary>
	/// Optionsfeld einer Gitterspalte (bool, wie TzGridCheckBox, rund gezeichnet).
	/// </summary>
	public class TzGridRadioButton : TzGridCheckBox, IControlsInfo
	{
		public new void Draw(Graphics g, Rectangle DisplayRectangle, object value, Font font, Color foreColor, Color backColor, bool editable)
		{
			RadioButtonState state = (bool)IsCorrectValue(value) ? RadioButtonState.CheckedNormal : RadioButtonState.UncheckedNormal;
			Size size = RadioButtonRenderer.GetGlyphSize(g, state);
			RadioButtonRenderer.DrawRadioButton(g, new Point(DisplayRectangle.X + (DisplayRectangle.Width - size.Width) / 2,
				DisplayRectangle.Y + (DisplayRectangle.Height - size.Height) / 2), state);
		}
	}

	/// <summary>
	/// Kontrollkästchen der Suchzeile (ohne Rahmen und Text); auch Editor der Auswahlspalte eines Gitters
	/// (026 UserGroupsListControl), daher ein TzGridCheckBox (IControlsInfo).
	/// </summary>
	public class TzGridCheckBoxControl : TzGridCheckBox
	{
		public TzGridCheckBoxControl()
		{
			this.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ThreeState = true;
			this.CheckState = CheckState.Indeterminate;
		}
	}

	#endregion
	#region TzGridDatePicker

	/// <summary>
	/// Datumseditor einer Gitterspalte.
	/// </summary>
	public class TzGridDatePicker : TzDateTimePicker, IControlsInfo
	{
		private object defaultValue = DBNull.Value;

		public TzGridDatePicker()
		{
			this.Format = DateTimePickerFormat.Short;
		}

		/// <summary>Format der Anzeige im Gitter (Standard: kurzes Datum).</summary>
		public string DateFormat
		{
			get { return this.CustomFormat; }
			set
			{
				this.CustomFormat = value;
				this.Format = String.IsNullOrEmpty(value) ? DateTimePickerFormat.Short : DateTimePickerFormat.Custom;
			}
		}

		/// <summary>
		/// True: die Spalte nimmt auch Datums-Joker an (z.B. "[<D.M.Y]" oder "01.[M].[Y-1]"), aufgelöst im Geschäftsjahr
		/// des TzGUIDateJokerManager (die Datenansicht setzt es, wenn ihr Kriterium ein Joker-Kriterium ist).
		/// </summary>
		public bool IsJoker { get; set; }

		public event EventHandler ValueChanged;
		public string ToolTipText { get { return String.Empty; } }
		public bool IsBindingGrid { get; set; }
		public bool EmulateMouseClick { get { return false; } }
		public bool GenerateValueChangedOnLeaving { get { return true; } }
		public bool IsDefaultDrawing { get { return true; } }
		public TzFilterControl FilterControl { get { return null; } }
		public object DefaultValue
		{
			get { return defaultValue; }
			set { defaultValue = IsCorrectValue(value); }
		}
		object IControlsInfo.Value
		{
			get { return base.Value; }
			set
			{
				object date = IsCorrectValue(value);
				base.Value = date is DateTime ? (DateTime)date : DateTime.Today;
			}
		}
		public string TextValue(object value)
		{
			object date = IsCorrectValue(value);
			if (!(date is DateTime))
				return String.Empty;
			return String.IsNullOrEmpty(DateFormat) ? ((DateTime)date).ToShortDateString() : ((DateTime)date).ToString(DateFormat);
		}
		public object IsCorrectValue(object value)
		{
			if (value is DateTime)
				return value;
			DateTime date;
			if (value != null && !(value is DBNull) && DateTime.TryParse(value.ToString(), CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
				return date;
			// Joker-Text: Datum im Geschäftsjahr
			if (IsJoker && value != null && !(value is DBNull) && TzGUIDateJokerManager.GetDate(value.ToString().Trim(), out date))
				return date;
			return DBNull.Value;
		}
		public bool ParseFilter(string text, ref object value, ref object minValue, ref object maxValue, ref bool isEqual, ref bool isInvert, ref bool isEmpty)
		{
			text = (text ?? String.Empty).Trim();
			isInvert = text.StartsWith("!");
			if (isInvert) text = text.Substring(1).Trim();
			int range = text.IndexOf(TzTypesSettings.SeparatorFilterFromTo, StringComparison.Ordinal);
			if (range > 0)
			{
				minValue = IsCorrectValue(text.Substring(0, range));
				maxValue = IsCorrectValue(text.Substring(range + TzTypesSettings.SeparatorFilterFromTo.Length));
				isEqual = true;
				return minValue is DateTime && maxValue is DateTime;
			}
			isEqual = true;
			value = IsCorrectValue(text);
			return value is DateTime;
		}
		public void Draw(Graphics g, Rectangle DisplayRectangle, object value, Font font, Color foreColor, Color backColor, bool editable)
		{
		}
		protected override void OnValueChanged(EventArgs eventargs)
		{
			base.OnValueChanged(eventargs);
			if (ValueChanged != null)
				ValueChanged(this, eventargs);
		}
	}

	#endregion
	#region TzGridDateJokerPicker

	/// <summary>
	/// Datumseditor einer Gitterspalte, der Datums-Joker annimmt (IsJoker ist von Anfang an gesetzt).
	/// </summary>
	public class TzGridDateJokerPicker : TzGridDatePicker
	{
		public TzGridDateJokerPicker()
		{
			this.IsJoker = true;
		}
	}

	#endregion
	#region TzGridComboBox

	/// <summary>
	/// Auswahleditor einer Gitterspalte: der Zellwert ist der gewählte Eintrag (bei DropDown der Text).
	/// </summary>
	public class TzGridComboBox : System.Windows.Forms.ComboBox, IControlsInfo
	{
		private object defaultValue;

		public event EventHandler ValueChanged;
		public string ToolTipText { get { return String.Empty; } }
		public bool IsBindingGrid { get; set; }
		public bool EmulateMouseClick { get { return false; } }
		public bool GenerateValueChangedOnLeaving { get { return false; } }
		public bool IsDefaultDrawing { get { return true; } }
		public TzFilterControl FilterControl { get { return null; } }
		public object DefaultValue
		{
			get { return defaultValue; }
			set { defaultValue = value; }
		}
		public object Value
		{
			get
			{
				if (this.SelectedItem != null)
					return this.SelectedItem;
				return this.DropDownStyle == ComboBoxStyle.DropDownList ? null : this.Text;
			}
			set
			{
				if (value != null && this.Items.Contains(value))
					this.SelectedItem = value;
				else
				{
					this.SelectedIndex = -1;
					if (this.DropDownStyle != ComboBoxStyle.DropDownList)
						this.Text = TextValue(value);
				}
			}
		}
		/// <summary>Die Einträge sind Enum-Werte (ein int-Wert der Zelle ist dann der Index des Eintrags).</summary>
		public bool EnumValue
		{
			get { return this.Items.Count > 0 && this.Items[0] is Enum; }
		}
		public string TextValue(object value)
		{
			if (value == null || value is DBNull)
				return String.Empty;
			return value is Enum ? TzLocalization.GetEnumText((Enum)value) : value.ToString();
		}
		public object IsCorrectValue(object value)
		{
			return value;
		}
		public bool ParseFilter(string text, ref object value, ref object minValue, ref object maxValue, ref bool isEqual, ref bool isInvert, ref bool isEmpty)
		{
			value = text;
			return !String.IsNullOrEmpty(text);
		}
		public void Draw(Graphics g, Rectangle DisplayRectangle, object value, Font font, Color foreColor, Color backColor, bool editable)
		{
		}
		/// <summary>Sortiert die Einträge nach ihrem Text.</summary>
		public void Sort()
		{
			object[] items = new object[this.Items.Count];
			this.Items.CopyTo(items, 0);
			Array.Sort(items, (a, b) => String.Compare(TextValue(a), TextValue(b), StringComparison.CurrentCulture));
			this.Items.Clear();
			this.Items.AddRange(items);
		}
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (ValueChanged != null)
				ValueChanged(this, e);
		}
	}

	#endregion
	#region TzGridButton, TzGridTextButton

	/// <summary>
	/// Schaltfläche in jeder Zeile einer Gitterspalte; ein Klick löst Click aus (Zeile: TzGrid.SelectedRow).
	/// </summary>
	public class TzGridButton : System.Windows.Forms.Button, IControlsInfo
	{
		private TzLocalizationString m_Text;

		public TzGridButton()
		{
			m_Text = new TzLocalizationString(0, String.Empty);
			m_Text.LocalizeString += delegate (object sender, TzLocalizeEventArgs args) { this.Text = args.Text; };
			Alignment = StringAlignment.Center;
		}

		/// <summary>Übersetzungs-ID des Schaltflächentexts.</summary>
		public int LocalizationID
		{
			get { return m_Text.LocalizationID; }
			set { m_Text.LocalizationID = value; }
		}
		/// <summary>Ausrichtung des Texts in der Zelle.</summary>
		public StringAlignment Alignment { get; set; }

		public event EventHandler ValueChanged;
		public string ToolTipText { get { return String.Empty; } }
		public bool IsBindingGrid { get; set; }
		public bool EmulateMouseClick { get { return true; } }
		public bool GenerateValueChangedOnLeaving { get { return false; } }
		public bool IsDefaultDrawing { get { return false; } }
		public TzFilterControl FilterControl { get { return null; } }
		public object DefaultValue { get; set; }
		public object Value { get; set; }
		public string TextValue(object value)
		{
			return value != null && !(value is DBNull) ? value.ToString() : this.Text;
		}
		public object IsCorrectValue(object value)
		{
			return value;
		}
		public bool ParseFilter(string text, ref object value, ref object minValue, ref object maxValue, ref bool isEqual, ref bool isInvert, ref bool isEmpty)
		{
			return false;
		}
		public void Draw(Graphics g, Rectangle DisplayRectangle, object value, Font font, Color foreColor, Color backColor, bool editable)
		{
			Rectangle rect = Rectangle.Inflate(DisplayRectangle, -1, -1);
			ButtonRenderer.DrawButton(g, rect, false, editable ? PushButtonState.Normal : PushButtonState.Disabled);
			TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis
				| (Alignment == StringAlignment.Center ? TextFormatFlags.HorizontalCenter : Alignment == StringAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left);
			TextRenderer.DrawText(g, TextValue(value), font, rect, editable ? foreColor : SystemColors.GrayText, flags);
		}
		/// <summary>Klick aus dem Gitter (die Schaltfläche selbst ist unsichtbar).</summary>
		internal void EmulateClick()
		{
			OnClick(EventArgs.Empty);
			if (ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_Text != null)
			{
				m_Text.Dispose();
				m_Text = null;
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Texteditor mit Schaltfläche "..." (ButtonClicked), z.B. für die Auswahl eines Servers oder Pfads.
	/// </summary>
	public class TzGridTextButton : System.Windows.Forms.UserControl, IControlsInfo
	{
		private readonly TzGridEdit edit = new TzGridEdit();
		private readonly Button button = new Button();

		public event EventHandler ButtonClicked;

		public TzGridTextButton()
		{
			button.Text = "...";
			button.Dock = DockStyle.Right;
			button.Width = 22;
			button.Click += delegate { if (ButtonClicked != null) ButtonClicked(this, EventArgs.Empty); };
			edit.Dock = DockStyle.Fill;
			edit.TextChanged += delegate { if (ValueChanged != null) ValueChanged(this, EventArgs.Empty); };
			this.Controls.Add(edit);
			this.Controls.Add(button);
		}

		public override string Text
		{
			get { return edit.Text; }
			set { edit.Text = value; }
		}

		public event EventHandler ValueChanged;
		public string ToolTipText { get { return String.Empty; } }
		public bool IsBindingGrid { get; set; }
		public bool EmulateMouseClick { get { return false; } }
		public bool GenerateValueChangedOnLeaving { get { return true; } }
		public bool IsDefaultDrawing { get { return true; } }
		public TzFilterControl FilterControl { get { return edit.FilterControl; } }
		public object DefaultValue { get { return edit.DefaultValue; } set { edit.DefaultValue = value; } }
		public object Value { get { return edit.Value; } set { edit.Value = value; } }
		public string TextValue(object value) { return edit.TextValue(value); }
		public object IsCorrectValue(object value) { return edit.IsCorrectValue(value); }
		public bool ParseFilter(string text, ref object value, ref object minValue, ref object maxValue, ref bool isEqual, ref bool isInvert, ref bool isEmpty)
		{
			return edit.ParseFilter(text, ref value, ref minValue, ref maxValue, ref isEqual, ref isInvert, ref isEmpty);
		}
		public void Draw(Graphics g, Rectangle DisplayRectangle, object value, Font font, Color foreColor, Color backColor, bool editable)
		{
		}
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			edit.Focus();
		}
	}

	#endregion
}
