using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	/// <summary>
	/// Trennlinie der Formulare, waagrecht mit optionaler Überschrift (Caption, übersetzt über TextID) oder senkrecht.
	/// </summary>
	public class Line : System.Windows.Forms.Control
	{
		#region Fields

		private const int CaptionGap = 4;
		private const int MarginWidth = 8;
		private TzLocalizationString m_Text;
		private Color m_LineColor = SystemColors.ControlDark;
		private LineOrientation m_LineOrientation = LineOrientation.Horizontal;
		private DashStyle m_LineStyle = DashStyle.Solid;
		private int m_LineWidth = 1;
		private bool m_UseMargin;

		#endregion
		#region Constructor

		public Line()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			this.TabStop = false;
			m_Text = new TzLocalizationString(0, String.Empty, this);
			m_Text.LocalizeString += new TzLocalizeStringEventHandler(Text_LocalizeString);
		}

		#endregion
		#region Properties

		[DefaultValue(0)]
		public int TextID
		{
			get { return m_Text.LocalizationID; }
			set { m_Text.LocalizationID = value; }
		}
		/// <summary>Überschrift links auf der Linie.</summary>
		[DefaultValue("")]
		public string Caption
		{
			get { return this.Text; }
			set { this.Text = value; }
		}
		public Color LineColor
		{
			get { return m_LineColor; }
			set { m_LineColor = value; Invalidate(); }
		}
		[DefaultValue(LineOrientation.Horizontal)]
		public LineOrientation LineOrientation
		{
			get { return m_LineOrientation; }
			set { m_LineOrientation = value; Invalidate(); }
		}
		[DefaultValue(DashStyle.Solid)]
		public DashStyle LineStyle
		{
			get { return m_LineStyle; }
			set { m_LineStyle = value; Invalidate(); }
		}
		[DefaultValue(1)]
		public int LineWidth
		{
			get { return m_LineWidth; }
			set { m_LineWidth = Math.Max(1, value); Invalidate(); }
		}
		/// <summary>Die Überschrift rückt um einen Rand ein.</summary>
		[DefaultValue(false)]
		public bool UseMargin
		{
			get { return m_UseMargin; }
			set { m_UseMargin = value; Invalidate(); }
		}

		#endregion
		#region Painting

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Pen pen = new Pen(m_LineColor, m_LineWidth))
			{
				pen.DashStyle = m_LineStyle;
				if (m_LineOrientation == LineOrientation.Vertical)
				{
					int x = this.Width / 2;
					e.Graphics.DrawLine(pen, x, 0, x, this.Height);
					return;
				}
				int y = this.Height / 2;
				int left = m_UseMargin ? MarginWidth : 0;
				if (!String.IsNullOrEmpty(this.Text))
				{
					Size size = TextRenderer.MeasureText(e.Graphics, this.Text, this.Font);
					TextRenderer.DrawText(e.Graphics, this.Text, this.Font, new Point(left, (this.Height - size.Height) / 2), this.ForeColor);
					if (left > 0)
						e.Graphics.DrawLine(pen, 0, y, left - CaptionGap, y);
					left += size.Width + CaptionGap;
				}
				if (left < this.Width)
					e.Graphics.DrawLine(pen, left, y, this.Width, y);
			}
		}

		#endregion

		void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
		{
			this.Text = args.Text;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_Text != null)
			{
				m_Text.LocalizeString -= new TzLocalizeStringEventHandler(Text_LocalizeString);
				m_Text.Dispose();
				m_Text = null;
			}
			base.Dispose(disposing);
		}
	}
}
