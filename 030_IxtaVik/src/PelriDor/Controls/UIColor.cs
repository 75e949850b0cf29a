using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace PelriDor
{
	#region UIColor

	/// <summary>
	/// Farbe des UI-Schemas mit zwischengespeichertem Stift und Pinsel.
	/// </summary>
	[TypeConverter(typeof(UIColorConverter))]
	public class UIColor : IDisposable
	{
		private Color m_Color;
		private Pen m_Pen;
		private SolidBrush m_Brush;

		public UIColor(Color color)
		{
			m_Color = color;
		}
		public UIColor(int r, int g, int b) : this(Color.FromArgb(r, g, b))
		{
		}

		public Color Color
		{
			get { return m_Color; }
			set
			{
				m_Color = value;
				Dispose();
			}
		}
		public Pen Pen
		{
			get { return m_Pen ?? (m_Pen = new Pen(m_Color)); }
		}
		public Brush Brush
		{
			get { return m_Brush ?? (m_Brush = new SolidBrush(m_Color)); }
		}

		/// <summary>Horizontaler Verlauf von dieser Farbe zur Endfarbe.</summary>
		public LinearGradientBrush GetHGBrush(UIColor endColor, Rectangle rect)
		{
			return GetBrush(endColor, rect, LinearGradientMode.Horizontal);
		}
		/// <summary>Vertikaler Verlauf von dieser Farbe zur Endfarbe.</summary>
		public LinearGradientBrush GetVGBrush(UIColor endColor, Rectangle rect)
		{
			return GetBrush(endColor, rect, LinearGradientMode.Vertical);
		}
		private LinearGradientBrush GetBrush(UIColor endColor, Rectangle rect, LinearGradientMode mode)
		{
			if (rect.Width <= 0) rect.Width = 1;
			if (rect.Height <= 0) rect.Height = 1;
			return new LinearGradientBrush(rect, m_Color, endColor == null ? m_Color : endColor.Color, mode);
		}

		public void Dispose()
		{
			if (m_Pen != null) { m_Pen.Dispose(); m_Pen = null; }
			if (m_Brush != null) { m_Brush.Dispose(); m_Brush = null; }
		}

		public static implicit operator Color(UIColor color)
		{
			return color == null ? Color.Empty : color.Color;
		}
		public static implicit operator UIColor(Color color)
		{
			return new UIColor(color);
		}
		public override string ToString()
		{
			return UIColorConverter.ToText(m_Color);
		}
	}

	#endregion
	#region UIColorConverter

	/// <summary>
	/// Wandelt UIColor in Text ("R; G; B" oder Farbname) und zurück.
	/// </summary>
	public class UIColorConverter : TypeConverter
	{
		private static readonly ColorConverter m_ColorConverter = new ColorConverter();

		internal static string ToText(Color color)
		{
			return m_ColorConverter.ConvertToString(null, CultureInfo.InvariantCulture, color);
		}
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || sourceType == typeof(Color) || base.CanConvertFrom(context, sourceType);
		}
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || destinationType == typeof(Color) || base.CanConvertTo(context, destinationType);
		}
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is Color)
				return new UIColor((Color)value);
			if (value is string)
				return new UIColor((Color)m_ColorConverter.ConvertFrom(context, CultureInfo.InvariantCulture, value));
			return base.ConvertFrom(context, culture, value);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			UIColor color = value as UIColor;
			if (color != null && destinationType == typeof(string))
				return ToText(color.Color);
			if (color != null && destinationType == typeof(Color))
				return color.Color;
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	#endregion
	#region UIFontConverter

	/// <summary>
	/// Schriftkonverter der Schema-Eigenschaften (Text wie "Tahoma; 8pt").
	/// </summary>
	public class UIFontConverter : FontConverter
	{
	}

	#endregion
}
