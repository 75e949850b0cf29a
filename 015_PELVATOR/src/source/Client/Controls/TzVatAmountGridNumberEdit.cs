/*
 * Adds VAT inclusive/exclusive switching to a number edit inside a postings grid. The constructor
 * adds two menu items and a separator to the inherited extra-menu list. A Control+right-click
 * makes RefreshStates load the selected row's posting, check the item that matches its inclusive
 * flag and tag both items with it. Choosing the unchecked item asks the grid's transaction model
 * to swap the posting's inclusive state, then notifies the grid.
 */
namespace PelvaTor
{
    using System;
    using System.Windows.Forms;
    using PelvaTor.Features.Transactions;
    using PelriDor;
    using IxtaVik;

    public class TzVatAmountGridNumberEdit : TzGridNumberEdit
    {
        private readonly TzMenuItem mi_Incl;
        private readonly TzMenuItem mi_Excl;
        private TzGridPostings _parentGrid;

        public TzVatAmountGridNumberEdit(TzGridPostings parentGrid)
        {
            this._parentGrid = parentGrid ?? throw new System.ArgumentNullException(nameof(parentGrid));
            this.mi_Incl = new TzMenuItem(TzLocalization.Localize("ID_SET_VAT_INCLUSIVE"), this.InclExclMenuHandler);
            this.mi_Excl = new TzMenuItem(TzLocalization.Localize("ID_SET_VAT_EXCLUSIVE"), this.InclExclMenuHandler);
            this._additionalMenuItems.Add(this.mi_Incl);
            this._additionalMenuItems.Add(this.mi_Excl);
            this._additionalMenuItems.Add(new ToolStripSeparator());
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The equality test needs Control alone; Control with Shift does not trigger a
            // refresh.
            if (e.Button == MouseButtons.Right && ModifierKeys == Keys.Control)
            {
                this.RefreshStates();
            }
        }

        /// <summary>
        /// Runs without being awaited from the mouse handler. If the control is hidden, it yields
        /// once and stops if the control was disposed in the meantime.
        /// </summary>
        private async void RefreshStates()
        {
            // The posting sits two tags deep, under the row's TzDataRow. Any missing link leaves
            // it null, and nothing changes.
            Posting posting = (this._parentGrid.SelectedRow?.Tag as TzDataRow)?.Tag as Posting;
            if (posting != null)
            {
                _parentGrid.SetLastRow();
                if (!Visible)
                {
                    await System.Threading.Tasks.Task.Yield();
                    if (IsDisposed)
                    {
                        return;
                    }
                }
                this.mi_Incl.Checked = posting.PostingAmount.IsVatInclusive;
                mi_Incl.Tag = posting;
                this.mi_Excl.Checked = !posting.PostingAmount.IsVatInclusive;
                mi_Excl.Tag = posting;
            }
        }

        void InclExclMenuHandler(object sender, EventArgs args)
        {
            // Focus handling on the grid runs before the checks, so it happens even when the click
            // is then ignored.
            _parentGrid.ControlLostFocus(false, true);
            // Picking the already-checked item does nothing, because the posting already has that
            // state.
            if (!(sender is TzMenuItem mi) || mi.Checked)
            {
                return;
            }

            // Items that were never tagged by RefreshStates are ignored.
            if (!(mi.Tag is IPosting posting))
            {
                return;
            }

            this._parentGrid.TransactionModel.SwapInclusive(posting);
            this._parentGrid.OnPostingChanged();
        }
    }
}
