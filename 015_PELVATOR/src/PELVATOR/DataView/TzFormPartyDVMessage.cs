using System.Drawing;
using System.Windows.Forms;
using PelriDor;

namespace PelvaTor
{
	/// <summary>
	/// Frage beim Export von Parteien in einen anderen Mandanten, wenn dort schon eine Partei mit derselben Nummer
	/// steht: Ersetzen (Yes), als neue Partei anlegen (No) oder Abbrechen (Cancel).
	/// </summary>
	public class TzFormPartyDVMessage : TzForm
	{
		#region Components

		private TzLabel lbl_Message;
		private TzButton btn_Replace;
		private TzButton btn_Add;
		private TzButton btn_Cancel;

		#endregion
		#region Initialization

		protected override void InitForm()
		{
			base.InitForm();
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			lbl_Message = new TzLabel();
			btn_Replace = new TzButton();
			btn_Add = new TzButton();
			btn_Cancel = new TzButton();
			SuspendLayout();

			lbl_Message.Location = new Point(12, 12);
			lbl_Message.Size = new Size(376, 60);
			lbl_Message.Name = "lbl_Message";

			btn_Replace.Location = new Point(72, 84);
			btn_Replace.Size = new Size(100, 24);
			btn_Replace.Name = "btn_Replace";
			btn_Replace.Text = "Replace";
			btn_Replace.DialogResult = DialogResult.Yes;

			btn_Add.Location = new Point(180, 84);
			btn_Add.Size = new Size(100, 24);
			btn_Add.Name = "btn_Add";
			btn_Add.Text = "Add new";
			btn_Add.DialogResult = DialogResult.No;

			btn_Cancel.Location = new Point(288, 84);
			btn_Cancel.Size = new Size(100, 24);
			btn_Cancel.Name = "btn_Cancel";
			btn_Cancel.TextID = 520001;
			btn_Cancel.DialogResult = DialogResult.Cancel;

			ClientSize = new Size(400, 120);
			Controls.Add(lbl_Message);
			Controls.Add(btn_Replace);
			Controls.Add(btn_Add);
			Controls.Add(btn_Cancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = btn_Replace;
			CancelButton = btn_Cancel;
			Name = "TzFormPartyDVMessage";
			ResumeLayout(false);
		}

		#endregion
		#region Show

		/// <summary>Zeigt die Frage mit Titel und Text; Yes = ersetzen, No = neu anlegen, Cancel = abbrechen.</summary>
		public DialogResult ShowDialog(IWin32Window owner, string caption, string text)
		{
			Text = caption;
			lbl_Message.Text = text;
			return ShowDialog(owner);
		}

		#endregion
	}
}
