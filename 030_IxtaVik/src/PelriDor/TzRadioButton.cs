using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	/// <summary>
	/// RadioButton obs³uguj¹cy dynamiczne t³umaczenie jêzyka.
	/// </summary>
	public class TzRadioButton: System.Windows.Forms.RadioButton
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ToolTip tooltip;
		private TzLocalizationString m_Text;
		/// <summary>
		/// W³¹czenie w³¹czenia stylu kontrolki widocznego zawsze.
		/// </summary>
		public new FlatStyle FlatStyle
		{
			get
			{
				return base.FlatStyle;
			}
			set
			{
				base.FlatStyle = FlatStyle.Standard;
			}
		}
		/// <summary>
		/// Pobranie lub ustawienie zasobu t³umaczonego przez kontrolkê.
		/// </summary>
		public int TextID
		{
			get
			{
				return m_Text.LocalizationID;
			}
			set
			{
				m_Text.LocalizationID = value;
			}
		}

		#region Constructors and destructors
		public TzRadioButton()
		{
			InitializeComponent();
			InitControl();
		}
		#endregion
		#region Control's members
		//
		// Init control
		// 
		private void InitControl()
		{
			InitializeComponent();
			AutoEllipsis = false;
			tooltip = new ToolTip();
			FlatStyle = FlatStyle.System;
			TabStop = false;
			SetStyle(ControlStyles.UserMouse, true);
			UpdateStyles();
			m_Text = new TzLocalizationString(0, Text, this);
			m_Text.LocalizeString += Text_LocalizeString;
			m_Text.UpdateBoundsRequired += Text_UpdateBoundsRequired;

		}
		//
		// Zwalnia zasoby kontrolki.
		//
		private void DoneControl()
		{
			if(tooltip != null)
			{
				tooltip.Dispose();
				tooltip = null;
			}
			if(m_Text != null)
			{
				m_Text.LocalizeString -= Text_LocalizeString;
				m_Text.UpdateBoundsRequired -= Text_UpdateBoundsRequired;
				m_Text.Dispose();
				m_Text = null;
			}
			if(components != null)
			{
				components.Dispose();
				components = null;
			}
		}
		/// <summary>
		/// Ustawia tekst wyœwietlany w tooltip.
		/// </summary>
		/// <param name="text">Tekst wyœwietlany w tooltip.</param>
		public void SetTooltip(string text)
		{
			tooltip.SetToolTip(this, text);
		}
		/// <summary>
		/// Usuwa tooltip.
		/// </summary>
		public void DelTooltip()
		{
			tooltip.RemoveAll();
		}
		#endregion
		#region Control's events
		/// <summary>
		/// Zdarzenie, mysz wchodzi na obszar klienta.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if(!AutoEllipsis)
			{
				SetTooltip(m_Text.ToolTipText);
			}
		}
		/// <summary>
		/// Zdarzenie, mysz opuszcza obszar klienta.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if(!AutoEllipsis)
			{
				DelTooltip();
			}
		}
		/// <summary>
		/// Przechwycenie zdarzenia MouseDown, celem ustawienia wartoœci kontrolki
		/// jako w³¹czona.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			// Jezeli kontrolka jest wlaczona
			// i widoczna
			if(Enabled && Visible)
			{
				Checked = true;
			}
		}
		/// <summary>
		/// Obsluga zdarzenia CheckedChache.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged (e);
			if(Checked)
			{
				TabStop = false;
			}
		}
		/// <summary>
		/// Obs³uga destruktora.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if(disposing == true)
			{
				DoneControl();
			}
			base.Dispose(disposing);
		}
		private void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
		{
				if (InvokeRequired)
				{
					BeginInvoke(new MethodInvoker(delegate { Text = args.Text; }));
				}
				else
				{
					Text = args.Text;
				}
		}

		private void Text_UpdateBoundsRequired(object sender, TzLocalizeEventArgs args)
		{
			args.Bounds = new Rectangle(PointToScreen(Point.Empty), Size);
		}
		#endregion
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
