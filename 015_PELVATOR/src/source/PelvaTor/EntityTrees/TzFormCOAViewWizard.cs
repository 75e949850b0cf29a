using System;
using System.Data;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Dialog "Neue Kontenplan-Ansicht" des Kontenplan-Baums (TzCOATree.NewCOAView): der Name der Ansicht; OK speichert
	/// die Ansicht (CMD_COA_VIEW_SAVE) und hält die Antwort mit der Tabelle COAView in Query.
	/// </summary>
	public class TzFormCOAViewWizard : TzForm
	{
		#region controls

		private TzLabel lbl_Name;
		private TzTextBox tb_Name;
		private TzButton btn_OK;
		private TzButton btn_Cancel;

		#endregion

		/// <summary>Die Ansicht (Kontenplan coaFID), die der Dialog anlegt.</summary>
		private readonly TzCOAViewInfo coaView;

		/// <summary>Antwort des Servers auf das Speichern (nach OK); der Aufrufer gibt sie frei.</summary>
		public TzQuery Query { get; private set; }

		public override TzHelpTopic HelpTopic
		{
			get { return TzHelpTopic.Kontenplan_new_view; }
		}

		public TzFormCOAViewWizard(TzCOAViewInfo coaView) : base()
		{
			this.coaView = coaView;
			tb_Name.Text = coaView["name"].StringTrimValue;
		}

		protected override void InitForm()
		{
			base.InitForm();
			InitializeComponent();
		}

		private void tb_Name_TextChanged(object sender, EventArgs e)
		{
			btn_OK.Enabled = tb_Name.Text.Trim().Length > 0;
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			coaView["name"].Value = tb_Name.Text.Trim();

			using (TzQuery query = new TzQuery(this, TzCommand.CMD_COA_VIEW_SAVE))
			{
				DataTable dt = coaView.CreateDataTable("COAView");
				dt.Rows.Add(coaView.Export(dt));
				query.DS.Tables.Add(dt);

				TzQuery answer = TzClient.Manager.ProcessQuery(query);
				if (answer.Result != TzCommandError.NONE || answer.DS == null || !answer.DS.Tables.Contains("COAView")
					|| answer.DS.Tables["COAView"].Rows.Count == 0)
				{
					answer.ShowMessage(this);
					answer.Dispose();
					DialogResult = DialogResult.None;
					return;
				}
				Query = answer;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		#region Designer Generated Code

		private void InitializeComponent()
		{
			this.lbl_Name = new TzLabel();
			this.tb_Name = new TzTextBox();
			this.btn_OK = new TzButton();
			this.btn_Cancel = new TzButton();
			this.SuspendLayout();
			// 
			// lbl_Name
			// 
			this.lbl_Name.AutoSize = true;
			this.lbl_Name.Location = new System.Drawing.Point(12, 16);
			this.lbl_Name.Name = "lbl_Name";
			this.lbl_Name.Text = "Name";
			// 
			// tb_Name
			// 
			this.tb_Name.Location = new System.Drawing.Point(100, 12);
			this.tb_Name.MaxLength = 64;
			this.tb_Name.Name = "tb_Name";
			this.tb_Name.Size = new System.Drawing.Size(220, 20);
			this.tb_Name.TabIndex = 0;
			this.tb_Name.TextChanged += new EventHandler(this.tb_Name_TextChanged);
			// 
			// btn_OK
			// 
			this.btn_OK.Enabled = false;
			this.btn_OK.Location = new System.Drawing.Point(138, 48);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(88, 24);
			this.btn_OK.TabIndex = 1;
			this.btn_OK.Text = "OK";
			this.btn_OK.TextID = 520000;
			this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(232, 48);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(88, 24);
			this.btn_Cancel.TabIndex = 2;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 520001;
			// 
			// TzFormCOAViewWizard
			// 
			this.AcceptButton = this.btn_OK;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(334, 84);
			this.Controls.Add(this.lbl_Name);
			this.Controls.Add(this.tb_Name);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.btn_Cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TzFormCOAViewWizard";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "New COA view";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
