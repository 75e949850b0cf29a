/*
 * Configures the selection form opened by the bank-account picker. InitForm hides both separators
 * and the New and Properties toolbar buttons. CreateDataViewManager creates a
 * TzBankAccountDVManager and subscribes to its grid's double-click, and DoneForm unsubscribes
 * again. A double-click on a selected row sets DialogResult to OK, which closes a modally shown
 * form.
 */
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	public class TzBankAccountButtonEditForm : TzButtonEditExtForm
	{

		public TzBankAccountButtonEditForm() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		public TzBankAccountButtonEditForm(TzButtonEdit parent): base(parent)
		{
		}
        protected override void InitForm()
		{
			base.InitForm();

			tbtn_Separator.Visible			= false;
			tbtn_Separator2.Visible			= false;
			tbtn_New.Visible				= false;
            tbtn_Properties.Visible			= false;
		}
        protected override void DoneForm()
        {
            base.DoneForm();

            // Skips the unsubscribe when no manager exists, since the handler was only attached
            // once CreateDataViewManager had created it.
            if (manager != null)
            {
                manager.Grid.MouseDoubleClick -= Grid_MouseDoubleClick;
            }
        }
		protected override void CreateDataViewManager()
		{
			manager = new TzBankAccountDVManager(true);

			manager.Grid.MouseDoubleClick += Grid_MouseDoubleClick;
		}

        private void Grid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TzRow row = manager.Grid.SelectedRow;
            if (row != null)
            {
                DialogResult = DialogResult.OK;
            }
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion

	}

}
