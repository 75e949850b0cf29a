using System.Windows.Forms;
using System.Data.SqlClient;
using IxtaVik;

namespace ATM
{
	public partial class TzFormVATPeriodNew : PelriDor.TzForm
	{
		public TzFormVATPeriodNew()
		{
			InitializeComponent();
			btn_OK.Focus();
		}

		protected override void Localization()
		{
			base.Localization();
			this.TextID = 155400;//Select date of start VAT period
			lbl_VATDate.TextID = 155401;//VAT period start date
			btn_OK.TextID = 520000;//OK
		}
	}
}
