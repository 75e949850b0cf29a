/*
 * Stores manual-payment editor options separately for creditors and debtors and moves them between
 * this object and a TzManualPaymentEditor. Save and Load use the creditor fields when the editor's
 * PersonRole is Creditor, and the debtor fields for any other role.
 */
namespace PelvaTor
{
    using IxtaVik;

    [TzConfigClass]
    public class TzManualPaymentSettings
    {
        public int ToleranceDaysCreditor;
        public int ToleranceDaysDebtor;

        public bool ShowAllInvoicesDebtor;
        public bool ShowAllInvoicesCreditor;

        /// <summary>
        /// These two flags default to true; the other flags default to false and the tolerance days
        /// to 0.
        /// </summary>
        public bool ShowInvoicesOfFollowingFYDebtor = true;
        public bool ShowInvoicesOfFollowingFYCreditor = true;

        public TzManualPaymentSettings()
        {
        }

        /// <summary>
        /// Checkbox values are copied only while the checkbox is Enabled, so a disabled checkbox
        /// leaves the stored value as it was; ToleranceDays is always copied.
        /// </summary>
        public void Save(TzManualPaymentEditor editor)
        {


            if (editor.PersonRole == TzPersonRole.Creditor)
            {
                this.ToleranceDaysCreditor = editor.ToleranceDays;
                if (editor.chb_ShowAllInvoices.Enabled)
                {
                    this.ShowAllInvoicesCreditor = editor.chb_ShowAllInvoices.Checked;
                }
                if (editor.chb_ShowInvoicesOfFollowingFY.Enabled)
                {
                    this.ShowInvoicesOfFollowingFYCreditor = editor.chb_ShowInvoicesOfFollowingFY.Checked;
                }

            }
            else
            {
                this.ToleranceDaysDebtor = editor.ToleranceDays;
                if (editor.chb_ShowAllInvoices.Enabled)
                {
                    this.ShowAllInvoicesDebtor = editor.chb_ShowAllInvoices.Checked;
                }
                if (editor.chb_ShowInvoicesOfFollowingFY.Enabled)
                {
                    this.ShowInvoicesOfFollowingFYDebtor = editor.chb_ShowInvoicesOfFollowingFY.Checked;
                }
            }
        }

        /// <summary>
        /// Writes all three values for the role back to the editor, disabled checkboxes included.
        /// </summary>
        public void Load(TzManualPaymentEditor editor)
        {


            if (editor.PersonRole == TzPersonRole.Creditor)
            {
                editor.ToleranceDays = this.ToleranceDaysCreditor;
                editor.chb_ShowAllInvoices.Checked = this.ShowAllInvoicesCreditor;
                editor.chb_ShowInvoicesOfFollowingFY.Checked = this.ShowInvoicesOfFollowingFYCreditor;
            }
            else
            {
                editor.ToleranceDays = this.ToleranceDaysDebtor;
                editor.chb_ShowAllInvoices.Checked = this.ShowAllInvoicesDebtor;
                editor.chb_ShowInvoicesOfFollowingFY.Checked = this.ShowInvoicesOfFollowingFYDebtor;
            }
        }

    }

}
