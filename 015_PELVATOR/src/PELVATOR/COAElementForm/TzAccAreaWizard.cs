using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
	/// <summary>
	/// Neuer oder geänderter Kontenbereich des Kontenplans (Name, Bilanz- oder Erfolgsbereich); speichert ihn mit
	/// CMD_COA_ACCOUNTAREA_SAVE, die Antwort trägt der Baum über TzClient.OnCOASaveAccountArea als Reiter nach.
	/// </summary>
	public class TzAccAreaWizard : TzForm
	{
		#region Fields

		private TzAccountAreaDataRow accountAreaInfo = new TzAccountAreaDataRow();
		private TzLabel lbl_Name;
		private TzTextBox tb_Name;
		private TzCheckBox cb_BalanceOrNominal;
		private TzButton btn_OK;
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
			lbl_Name = new TzLabel();
			tb_Name = new TzTextBox();
			cb_BalanceOrNominal = new TzCheckBox();
			btn_OK = new TzButton();
			btn_Cancel = new TzButton();
			SuspendLayout();

			lbl_Name.Location = new Point(12, 15);
			lbl_Name.Size = new Size(80, 20);
			lbl_Name.Text = TzLocalization.CreateText(275701, "Name");
			tb_Name.Location = new Point(96, 12);
			tb_Name.Size = new Size(216, 20);
			tb_Name.MaxLength = 30;
			tb_Name.Name = "tb_Name";
			cb_BalanceOrNominal.Location = new Point(96, 40);
			cb_BalanceOrNominal.Size = new Size(216, 20);
			cb_BalanceOrNominal.Text = "Balance";
			cb_BalanceOrNominal.Name = "cb_BalanceOrNominal";

			btn_OK.Location = new Point(150, 72);
			btn_OK.Size = new Size(80, 24);
			btn_OK.TextID = 520000;
			btn_OK.Name = "btn_OK";
			btn_OK.Click += new EventHandler(btn_OK_Click);
			btn_Cancel.Location = new Point(232, 72);
			btn_Cancel.Size = new Size(80, 24);
			btn_Cancel.TextID = 520001;
			btn_Cancel.Name = "btn_Cancel";
			btn_Cancel.DialogResult = DialogResult.Cancel;

			ClientSize = new Size(324, 108);
			Controls.Add(lbl_Name);
			Controls.Add(tb_Name);
			Controls.Add(cb_BalanceOrNominal);
			Controls.Add(btn_OK);
			Controls.Add(btn_Cancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = btn_OK;
			CancelButton = btn_Cancel;
			Text = TzLocalization.CreateText(506115, "Save account area");
			ResumeLayout(false);
		}

		#endregion
		#region Properties

		/// <summary>Der Kontenbereich (accAreaID -1: neu).</summary>
		public TzAccountAreaDataRow AccountAreaInfo
		{
			get { return accountAreaInfo; }
			set
			{
				accountAreaInfo = value ?? new TzAccountAreaDataRow();
				tb_Name.Text = accountAreaInfo[TzAccountAreaFilter.name].StringTrimValue;
				cb_BalanceOrNominal.Checked = accountAreaInfo[TzAccountAreaFilter.balanceOrNominal].BooleanValue;
			}
		}

		#endregion
		#region Save

		private void btn_OK_Click(object sender, EventArgs e)
		{
			accountAreaInfo[TzAccountAreaFilter.name].Value = tb_Name.Text.Trim();
			accountAreaInfo[TzAccountAreaFilter.balanceOrNominal].Value = cb_BalanceOrNominal.Checked;
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_COA_ACCOUNTAREA_SAVE))
			{
				DataTable table = accountAreaInfo.ExportToDataTable();
				table.TableName = "AccountArea";
				query.DS.Tables.Add(table);
				using (TzQuery result = TzClient.Manager.ProcessQuery(query))
				{
					if (result.Result != TzCommandError.OK)
						return;
				}
			}
			DialogResult = DialogResult.OK;
		}

		#endregion
	}
}
