using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	#region Panels

	/// <summary>
	/// Panel der Formulare (doppelt gepuffert).
	/// </summary>
	public class TzPanel : System.Windows.Forms.Panel
	{
		public TzPanel()
		{
			this.DoubleBuffered = true;
		}
	}

	/// <summary>
	/// Panel mit eingelassenem 3D-Rahmen.
	/// </summary>
	public class Panel3D : TzPanel
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			ControlPaint.DrawBorder3D(e.Graphics, this.ClientRectangle, Border3DStyle.Etched);
		}
	}

	#endregion
	#region TzListBox

	public class TzListBox : System.Windows.Forms.ListBox
	{
	}

	#endregion
	#region TzContextMenuStrip, TzToolStripProgressBar

	/// <summary>
	/// Kontextmenü der Controls im Stil der Werkzeugleisten.
	/// </summary>
	public class TzContextMenuStrip : System.Windows.Forms.ContextMenuStrip
	{
		public TzContextMenuStrip()
		{
		}
		public TzContextMenuStrip(IContainer container) : base(container)
		{
		}
	}

	public class TzToolStripProgressBar : System.Windows.Forms.ToolStripProgressBar
	{
	}

	#endregion
	#region TzHelpProvider

	/// <summary>
	/// Hilfe der Formulare: Themen (TzHelpTopic) als TopicId im Hilfedokument.
	/// </summary>
	public class TzHelpProvider : System.Windows.Forms.HelpProvider
	{
		private static TzHelpProvider m_HelpProvider;

		/// <summary>Gemeinsamer Hilfeanbieter der Anwendung.</summary>
		public static TzHelpProvider HelpProvider
		{
			get { return m_HelpProvider ?? (m_HelpProvider = new TzHelpProvider()); }
		}

		public void SetHelpKeyword(Control ctl, TzHelpTopic topic)
		{
			SetHelpNavigator(ctl, HelpNavigator.TopicId);
			SetHelpKeyword(ctl, ((int)topic).ToString());
			SetShowHelp(ctl, true);
		}
		/// <summary>Zeigt die Hilfe zum Control, wenn ein Hilfedokument gesetzt ist.</summary>
		public bool ShowHelp(Control ctl)
		{
			if (String.IsNullOrEmpty(HelpNamespace) || ctl == null)
				return false;
			string keyword = GetHelpKeyword(ctl);
			if (String.IsNullOrEmpty(keyword))
				Help.ShowHelp(ctl, HelpNamespace);
			else
				Help.ShowHelp(ctl, HelpNamespace, GetHelpNavigator(ctl), keyword);
			return true;
		}
		/// <summary>Zeigt die Startseite des Hilfedokuments.</summary>
		public void ShowHelp()
		{
			if (!String.IsNullOrEmpty(HelpNamespace))
				Help.ShowHelp(null, HelpNamespace);
		}
	}

	#endregion
	#region TzPanelItemEventArgs

	public class TzPanelItemEventArgs : EventArgs
	{
	}

	#endregion
}
