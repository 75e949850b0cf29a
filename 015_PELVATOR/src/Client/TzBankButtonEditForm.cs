using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Form for an external datatable for searching and selecting a single item
	/// </summary>
	public class TzBankButtonEditForm : TzButtonEditExtForm
	{

		public TzBankButtonEditForm() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		public TzBankButtonEditForm(TzButtonEdit parent): base(parent)
		{
		}
        protected override void InitForm()
		{
			base.InitForm();
			// Hiding the separators
			tbtn_Separator.Visible			= false;
			tbtn_Separator2.Visible			= false;
			tbtn_New.Visible					= false;
			tbtn_Properties.Visible			= false;
		}
		protected override void CreateDataViewManager()
		{
            manager = new TzBankDVManager();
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
