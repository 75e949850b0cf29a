using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	/// <summary>
	/// Eingabefeld für Text und Zahlen: nimmt je nach InputType nur passende Zeichen an und
	/// formatiert Beträge, Kurse und MWST-Sätze beim Verlassen (TzFormat).
	/// </summary>
	public class TzTextBox : System.Windows.Forms.TextBox
	{
		#region Fields

		private const int WM_PASTE = 0x0302;
		private TzInputType m_InputType = TzInputType.Text;
		private bool m_AllowPaste = true;
		private bool m_WithTooltip;
		private ToolTip tooltip;

		#endregion
		#region Properties

		/// <summary>Art der Eingabe; bestimmt erlaubte Zeichen und Format.</summary>
		[DefaultValue(TzInputType.Text)]
		public virtual TzInputType InputType
		{
			get { return m_InputType; }
			set
			{
				m_InputType = value;
				if (IsNumberControl)
				{
					this.TextAlign = HorizontalAlignment.Right;
					FormatText();
				}
			}
		}
		/// <summary>Einfügen aus der Zwischenablage zulassen.</summary>
		[DefaultValue(true)]
		public bool AllowPaste
		{
			get { return m_AllowPaste; }
			set { m_AllowPaste = value; }
		}
		/// <summary>Den ganzen Text als Tooltip zeigen, wenn er nicht ins Feld passt.</summary>
		[DefaultValue(false)]
		public bool WithTooltip
		{
			get { return m_WithTooltip; }
			set { m_WithTooltip = value; }
		}
		/// <summary>Die Eingabe ist eine Zahl.</summary>
		[Browsable(false)]
		public bool IsNumberControl
		{
			get
			{
				switch (m_InputType)
				{
					case TzInputType.Text:
					case TzInputType.SpecialText:
					case TzInputType.UID:
						return false;
					default:
						return true;
				}
			}
		}
		/// <summary>Zahlenwert des Textes (leer oder ungültig: 0); setzen formatiert nach InputType.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public decimal DecimalValue
		{
			get { return ParseDecimal(this.Text); }
			set { this.Text = FormatValue(value); }
		}
		/// <summary>Ganzzahliger Wert des Textes (leer oder ungültig: 0).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int IntValue
		{
			get { return (int)decimal.Truncate(ParseDecimal(this.Text)); }
			set { this.Text = value.ToString(CultureInfo.CurrentCulture); }
		}

		#endregion
		#region Methods

		/// <summary>Bringt einen Wert in die Form des InputType: Zahl als decimal, sonst Text.</summary>
		public object CheckValue(object value)
		{
			if (!IsNumberControl)
				return value == null ? String.Empty : value.ToString();
			if (value == null || value is DBNull)
				return 0m;
			if (value is string)
				return ParseDecimal((string)value);
			return Convert.ToDecimal(value, CultureInfo.CurrentCulture);
		}
		/// <summary>Formatiert eine Zahl nach dem InputType.</summary>
		public string FormatValue(decimal value)
		{
			switch (m_InputType)
			{
				case TzInputType.Integer:
				case TzInputType.Long:
					return decimal.Truncate(value).ToString(CultureInfo.CurrentCulture);
				case TzInputType.Amount:
				case TzInputType.NoZeroAmount:
				case TzInputType.DateTime:
					if (m_InputType == TzInputType.NoZeroAmount && value == 0)
						return String.Empty;
					return TzFormat.ConvertCurrencyToString(value);
				case TzInputType.Rate:
					return TzFormat.ConvertRateToString(value);
				case TzInputType.VatRate:
					return TzFormat.ConvertVatRateToString(value);
				case TzInputType.Percent:
					return value.ToString("N02", CultureInfo.CurrentCulture);
				default:
					return TzFormat.ConvertDecimalToString(value);
			}
		}
		private static decimal ParseDecimal(string text)
		{
			decimal value;
			if (String.IsNullOrEmpty(text))
				return 0m;
			text = text.Replace("'", String.Empty).Replace("’", String.Empty).Trim();
			if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
				return value;
			if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
				return value;
			return 0m;
		}
		private void FormatText()
		{
			if (IsNumberControl && this.Text.Length > 0)
				this.Text = FormatValue(ParseDecimal(this.Text));
		}

		#endregion
		#region Overrides

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (IsNumberControl && !Char.IsControl(e.KeyChar))
			{
				NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
				string s = e.KeyChar.ToString();
				bool allowed = Char.IsDigit(e.KeyChar) || s == nfi.NegativeSign;
				if (m_InputType != TzInputType.Integer && m_InputType != TzInputType.Long)
					allowed |= s == nfi.NumberDecimalSeparator || s == nfi.NumberGroupSeparator || e.KeyChar == '.' || e.KeyChar == '\'';
				if (!allowed)
					e.Handled = true;
			}
			base.OnKeyPress(e);
		}
		protected override void OnLeave(EventArgs e)
		{
			FormatText();
			base.OnLeave(e);
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (m_WithTooltip && TextRenderer.MeasureText(this.Text, this.Font).Width > this.ClientSize.Width)
			{
				if (tooltip == null)
					tooltip = new ToolTip();
				tooltip.SetToolTip(this, this.Text);
			}
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (tooltip != null)
				tooltip.RemoveAll();
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (!m_AllowPaste && (keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert)))
				return true;
			return base.ProcessCmdKey(ref msg, keyData);
		}
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_PASTE && !m_AllowPaste)
				return;
			base.WndProc(ref m);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && tooltip != null)
			{
				tooltip.Dispose();
				tooltip = null;
			}
			base.Dispose(disposing);
		}

		#endregion
	}

	#region AutoExpandTextBox

	/// <summary>
	/// Mehrzeiliges Textfeld, das mit seinem Text bis MaxExpandHeight in die Höhe wächst.
	/// </summary>
	public class AutoExpandTextBox : TzTextBox
	{
		private int m_MinHeight;

		public AutoExpandTextBox()
		{
			this.Multiline = true;
			this.WordWrap = true;
			MaxExpandHeight = 200;
		}

		/// <summary>Höchste Höhe; darüber erscheint ein Bildlauf.</summary>
		[DefaultValue(200)]
		public int MaxExpandHeight { get; set; }

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Expand();
		}
		protected override void OnResize(EventArgs e)
		{
			if (m_MinHeight == 0)
				m_MinHeight = this.Height;
			base.OnResize(e);
		}
		private void Expand()
		{
			if (m_MinHeight == 0)
				m_MinHeight = this.Height;
			Size text = TextRenderer.MeasureText(this.Text + "\n", this.Font, new Size(Math.Max(1, this.ClientSize.Width), 0), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
			int height = Math.Max(m_MinHeight, Math.Min(MaxExpandHeight, text.Height + (this.Height - this.ClientSize.Height) + 2));
			this.ScrollBars = text.Height > MaxExpandHeight ? ScrollBars.Vertical : ScrollBars.None;
			if (height != this.Height)
				this.Height = height;
		}
	}

	#endregion
	#region CurrencyUnitControl

	/// <summary>
	/// Eingabe der Währungseinheit (Kurs pro 1, 100, 1000 Einheiten) für TzCurrencyCalculator.
	/// </summary>
	public class CurrencyUnitControl : TzTextBox
	{
		public CurrencyUnitControl()
		{
			this.InputType = TzInputType.Integer;
			this.DecimalValue = 1m;
		}

		/// <summary>Die Einheit; leer oder 0 gilt als 1.</summary>
		public decimal Unit
		{
			get { return DecimalValue <= 0 ? 1m : DecimalValue; }
			set { DecimalValue = value; }
		}
	}

	#endregion
}
