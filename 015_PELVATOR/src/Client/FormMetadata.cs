using System.Drawing;
using System.Windows.Forms;
using PelriDor;

namespace PelvaTor
{
	/// <summary>
	/// Zeigt die erkannten Daten eines gescannten Belegs (015 FormPayslipOCR: Codierzeile, QR-Inhalt) zum Lesen und Kopieren.
	/// </summary>
	public class FormMetadata : TzForm
	{
		private TextBox tb_Metadata;

		protected override void InitForm()
		{
			base.InitForm();

			tb_Metadata = new TextBox();
			tb_Metadata.Name = "tb_Metadata";
			tb_Metadata.Multiline = true;
			tb_Metadata.ReadOnly = true;
			tb_Metadata.ScrollBars = ScrollBars.Both;
			tb_Metadata.WordWrap = false;
			tb_Metadata.Font = new Font(FontFamily.GenericMonospace, 9F);
			tb_Metadata.Dock = DockStyle.Fill;

			ClientSize = new Size(600, 400);
			Controls.Add(tb_Metadata);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>Setzt den gezeigten Text; Zeilenenden werden zu Windows-Zeilenenden.</summary>
		public void SetMetadata(string metadata)
		{
			tb_Metadata.Text = (metadata ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\r\n");
		}
	}
}
