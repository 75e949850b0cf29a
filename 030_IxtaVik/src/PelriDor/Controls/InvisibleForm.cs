using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IxtaVik
{
	#region InvisibleForm

	/// <summary>
	/// Meldungen ohne sichtbares Hauptfenster (Server, Dienst): die Meldung erscheint zuoberst.
	/// </summary>
	public class InvisibleForm : System.Windows.Forms.Form
	{
		private InvisibleForm()
		{
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Size = new Size(1, 1);
			this.Opacity = 0;
		}

		public static DialogResult ShowMessage(string text, string caption)
		{
			return ShowMessage(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		public static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return ShowMessage(null, text, caption, buttons, icon);
		}
		/// <summary>Zeigt die Meldung über owner oder, ohne owner, über einem unsichtbaren obersten Fenster.</summary>
		public static DialogResult ShowMessage(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			if (owner != null)
				return MessageBox.Show(owner, text, caption, buttons, icon);
			using (InvisibleForm form = new InvisibleForm())
			{
				form.Show();
				return MessageBox.Show(form, text, caption, buttons, icon);
			}
		}
	}

	#endregion
}
