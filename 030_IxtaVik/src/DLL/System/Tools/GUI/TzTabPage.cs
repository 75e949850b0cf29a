/*
 * Tab page with localizable text, a hover tooltip and an access area that TzTabControl checks to
 * decide whether the page is shown. A TzLocalizationString, created with ID 0 from the page's
 * current Text, pushes new text through LocalizeString and asks for the page's screen bounds
 * through UpdateBoundsRequired. DoneControl unhooks and disposes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;


using Microsoft.Win32;
using IxtaVik;

namespace PelriDor
{
	/// <summary>
	/// Summary description for TzTabPage.
	/// </summary>
	public class TzTabPage : TabPage, ITzAccessItem
	{
		private System.ComponentModel.Container components = null;

		public TzTabPage()
		{
			InitControl();
		}

		#region public members

		private void InitControl()
		{
			InitializeComponent();
			BackColor = Color.Transparent;
			tooltip = new ToolTip();
			m_Text = new TzLocalizationString(0, Text, this);
			m_Text.LocalizeString += new TzLocalizeStringEventHandler(Text_LocalizeString);
			m_Text.UpdateBoundsRequired += new TzLocalizeStringEventHandler(Text_UpdateBoundsRequired);
		}

		private void DoneControl()
		{
			if (tooltip != null)
			{
				tooltip.Dispose();
				tooltip = null;
			}
			if (m_Text != null)
			{
				m_Text.LocalizeString -= new TzLocalizeStringEventHandler(Text_LocalizeString);
				m_Text.UpdateBoundsRequired -= new TzLocalizeStringEventHandler(Text_UpdateBoundsRequired);
				m_Text.Dispose();
				m_Text = null;
			}
		}

		public void SetTooltip(string text)
		{
			tooltip.SetToolTip(this, text);
		}

		public void DelTooltip()
		{
			tooltip.RemoveAll();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			// While no localization ID is set, the inherited TabPage.ToolTipText is used;
			// otherwise the localized tooltip text is used.
			SetTooltip((m_Text.LocalizationID == 0) ? ToolTipText : m_Text.ToolTipText);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			DelTooltip();
		}

		#endregion

		#region protected members

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DoneControl();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region private members

		private TzLocalizationString m_Text;
		private TzAccessArea m_accessArea;

		private ToolTip tooltip;

		private void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
		{
			if (InvokeRequired)
			{
				// Text is always set on the control's thread, whichever thread raises the event.
				Invoke(new MethodInvoker(delegate { Text = args.Text; }));
			}
			else
			{
				Text = args.Text;
			}
		}

		private void Text_UpdateBoundsRequired(object sender, TzLocalizeEventArgs args)
		{
			// Bounds are in screen coordinates: the page's top-left corner mapped to the screen,
			// with the page's size.
			args.Bounds = new Rectangle(PointToScreen(Point.Empty), Size);
		}

		#endregion

		#region public properties

		/// <summary>
		/// Distinct from TabPage.ToolTipText, which is only used while the localization ID is 0.
		/// </summary>
		public string TooltipText
		{
			get { return m_Text.ToolTipText; }
			set { m_Text.ToolTipText = value; }
		}

		public int TextID
		{
			set { m_Text.LocalizationID = value; }
		}

		public TzAccessArea AccessArea
		{
			get { return m_accessArea; }
			set { m_accessArea = value; }
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region ITzAccessItem Members

		public Enum[] ItemEnums
		{
			get { return new Enum[] { m_accessArea }; }
		}

		public bool Accessed
		{
			// A page with the Undefined area is always accessible; for any other area
			// TzAccessManager decides.
			get { return m_accessArea == TzAccessArea.Undefined || TzAccessManager.Accessed(this); }
		}

		#endregion
	}
}
