using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using PelriDor;
using IxtaVik;
using ZALVILIX;

namespace PelvaTor
{
	/// <summary>
	/// Zeigt einen Bankauszug bzw. eine Meldung der Bank (camt, pain.002) als eingerückten XML-Text an (Abgleich:
	/// Auszug eines Ergebnisses anzeigen).
	/// </summary>
	public class FormOrderStatement : TzForm
	{
		#region Fields

		private readonly TextBox tb_Content;

		#endregion
		#region Construction

		public FormOrderStatement(DocumentManager document)
		{
			if (document == null)
				throw new ArgumentNullException(nameof(document));

			tb_Content = new TextBox();
			SuspendLayout();
			tb_Content.Dock = DockStyle.Fill;
			tb_Content.Multiline = true;
			tb_Content.ReadOnly = true;
			tb_Content.ScrollBars = ScrollBars.Both;
			tb_Content.WordWrap = false;
			tb_Content.Font = new Font(FontFamily.GenericMonospace, 9F);
			tb_Content.Text = FormatContent(document.Serialize());
			Controls.Add(tb_Content);
			ClientSize = new Size(800, 600);
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			Text = document.GetType().Name;
			ResumeLayout(false);
		}

		#endregion
		#region Methods

		protected override void Localization()
		{
			base.Localization();
			Text = TzLocalization.Localize("Statement");
		}

		/// <summary>Der Inhalt eingerückt, wenn er XML ist, sonst unverändert.</summary>
		private static string FormatContent(string content)
		{
			if (String.IsNullOrEmpty(content))
				return String.Empty;
			try
			{
				return XDocument.Parse(content).ToString().Replace("\n", Environment.NewLine).Replace("\r\r", "\r");
			}
			catch (System.Xml.XmlException)
			{
				return content;
			}
		}

		#endregion
	}
}
