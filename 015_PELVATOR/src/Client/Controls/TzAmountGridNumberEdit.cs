/*
 * Numeric editor for posting amounts that adds Debit and Credit entries, plus a separator, to its
 * context menu. A right mouse down marks the entry that matches the selected posting's side.
 * Choosing the other entry flips the side and notifies the grid.
 */
namespace PelvaTor
{
    using System;
    using System.Windows.Forms;
    using PelvaTor.Features.Transactions;
    using PelriDor;
    using IxtaVik;

    public class TzAmountGridNumberEdit :TzGridNumberEdit
    {
        private readonly TzMenuItem mi_Debit;
        private readonly TzMenuItem mi_Credit;
        private TzGridPostings _parentGrid;

        public TzAmountGridNumberEdit(TzGridPostings parentGrid)
        {
            this._parentGrid = parentGrid ?? throw new ArgumentNullException(nameof(parentGrid));
            this.mi_Debit = new TzMenuItem(TzLocalization.Localize("ID_DEBIT"), this.DebitCreditMenuHandler);
            this.mi_Credit = new TzMenuItem(TzLocalization.Localize("ID_CREDIT"), this.DebitCreditMenuHandler);
            this._additionalMenuItems.Add(this.mi_Debit);
            this._additionalMenuItems.Add(this.mi_Credit);
            this._additionalMenuItems.Add(new ToolStripSeparator());
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Right)
            {
                this.RefreshStates();
            }
        }

        /// <summary>
        /// The posting is reached through two Tags: the selected row's Tag must be a TzDataRow
        /// whose Tag is a Posting, otherwise nothing changes.
        /// </summary>
        private async void RefreshStates()
        {
            Posting posting = (this._parentGrid.SelectedRow?.Tag as TzDataRow)?.Tag as Posting;
            if (posting != null)
            {
                _parentGrid.SetLastRow();
                // When the editor is hidden, Task.Yield runs the rest later on the UI message
                // loop, and the method stops if the control was disposed by then.
                if (!Visible)
                {
                    await System.Threading.Tasks.Task.Yield();
                    if (IsDisposed)
                    {
                        return;
                    }
                }
                this.mi_Debit.Checked = posting.PostingAmount.IsDebit;
                mi_Debit.Tag = posting;
                this.mi_Credit.Checked = !posting.PostingAmount.IsDebit;
                mi_Credit.Tag = posting;
            }
        }
        void DebitCreditMenuHandler(object sender, EventArgs args)
        {
            // The grid's focus handling runs before any check, so it runs even when the click is
            // then ignored.
            _parentGrid.ControlLostFocus(false, true);

            // Both entries share this handler; because RefreshStates checks exactly one, only the
            // unchecked entry reaches the flip.
            if (!(sender is TzMenuItem mi) || mi.Checked)
            {
                return;
            }

            if (!(mi.Tag is IPosting posting))
            {
                return;
            }

            posting.SetDebitCredit(!posting.IsDebit);
            this._parentGrid.OnPostingChanged();
        }
    }
}
