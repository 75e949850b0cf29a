using System;
using System.Windows.Forms;

using IxtaVik;

namespace PelvaTor 
{
	/// <summary>
	/// Dialog for creating a new chart of accounts, either empty or as a copy.
	/// </summary>
	public partial class TzFormCOAWizard : PelriDor.TzForm 
	{
		// Start of static definitions

		// End of static definitions

		// Start of instance definitions

		private PelriDor.TzButton btn_Cancel;
		private PelriDor.TzButton btn_OK;
		private PelriDor.TzTextBox tb_COAName;
		private PelriDor.TzLabel lbl_COAName;
		private PelriDor.TzRadioButton rb_Copy;
		private PelriDor.TzRadioButton rb_New;

		/// <summary>
		/// Holds the COA Info
		/// </summary>
		private TzCOAInfo coaInfo;

		/// <summary>
		/// An exported copy of the dataset
		/// </summary>
		public System.Data.DataSet DS;

		// End of instance definitions

		// Start code
		public override TzHelpTopic HelpTopic
		{
			get { return TzHelpTopic.ChartsOfAccounts; }
		}


		public TzFormCOAWizard(TzCOAInfo coaInfo)
		{
			this.coaInfo = coaInfo;
		}

		protected override void InitForm()
		{
			base.InitForm();

			// The controls exist only after this call, so btn_Cancel is handed to the manager
			// afterwards.
			InitializeComponent();

			if (TzClient.Manager != null)
			{
				TzClient.Manager.AllowHandle(btn_Cancel);
			}
		}

		protected override void DoneForm()
		{
			base.DoneForm();

			if (TzClient.Manager != null)			
			{
				TzClient.Manager.DeniedHandle(btn_Cancel);
			}
		}

		protected override void Localization()
		{
			base.Localization();

			TextID = 13200; 
			lbl_COAName.TextID = 13201;
			rb_New.TextID = 13202;
			rb_Copy.TextID = 13203;

			btn_OK.TextID = 520000; 
			btn_Cancel.TextID = 520001;
		}

		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			// A new COA gets -1 as its parent, while a copy takes the selected COA's ID as its
			// parent.
			int parentCOAID = (rb_New.Checked ? -1 : coaInfo["coaID"].IntValue);

			TzQuery query = new TzQuery(this, TzCommand.USR_ADD_COA);
			TzCOADataRow row = new TzCOADataRow();
			row.PKey.Value = -1;
			row[TzCOAFilter.NAME].Value = tb_COAName.Text;
			row[TzCOAFrnFilter.FRN_COA_ID].Value = parentCOAID;
			query.DS.Tables.Add(row.ExportToDataTable());
			TzQuery solvedQuery = TzClient.Manager.ProcessQuery(query);
			// The OK button closes the dialog by default, so setting DialogResult to None keeps it
			// open after a failed query.
			if (solvedQuery.Result != TzCommandError.Success)
				DialogResult = DialogResult.None;
			else
			{
				// The dataset is copied because the solved query is disposed below.
				DS = solvedQuery.DS.Copy();
			}

			query.Dispose();
			solvedQuery.Dispose();
		}

		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			TzClient.Manager.Abort();
		}
		// End code
	}
}
