/*
 * Config class holding the consolidation form's last choices. Save reads them from the form's
 * controls, and Load puts them back. The number range and the contra account are stored by row id,
 * with -1 when nothing was selected. Load reselects the first list row whose tagged data row
 * carries the stored id.
 */
using System;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	[TzConfigClass()]
	public class TzConsolidationDataSettings
	{
		public string PostingText = "";
		public string DocType = "";
		/// <summary>
		/// Save sets this to -1 when no number range is selected.
		/// </summary>
		public int numRangeFID = -1;
		public int contraAccountFID = -1;
		public DateTime PerDate = DateTime.MaxValue;
		public bool CreateTransactionsForEachMonth = false;
		public bool CreateSeparateDebitAndCreditPostings = false;
		public bool RemovePreviousTransactions = false;

		public void Load(TzFormConsolidationData form)
		{
			foreach (TzRow row in form.be_NumberRange.Items)
			{
				if ((row.Tag as TzDataRow)[TzNumRangeFilter.numRangeFID].IntValue == numRangeFID)
				{
					form.be_NumberRange.SelectedItem = row;
					// Stops at the first match. If no row matches, the current selection is left
					// as it was.
					break;
				}
			}
			foreach (TzRow row in form.be_Account.Items)
			{
				if ((row.Tag as TzDataRow)["accountID"].IntValue == contraAccountFID)
				{
					form.be_Account.SelectedItem = row;
					break;
				}
			}

			form.dtp_DocumentDate.Value = PerDate;
			form.chb_CreateSeparate.Checked = CreateSeparateDebitAndCreditPostings;
			form.chb_CreateTransactionsForEachMonth.Checked = CreateTransactionsForEachMonth;
			form.chb_RemovePreviousTransactions.Checked = RemovePreviousTransactions;
			form.tb_DocType.Text = DocType;
			form.tb_Text.Text = PostingText;
		}

		public void Save(TzFormConsolidationData form)
		{
			// With no selection, -1 is stored instead of reading the selected item's Tag.
			if (form.be_NumberRange.SelectedItem == null)
			{
				numRangeFID = -1;
			}
			else
			{
				TzDataRow drNumRange = form.be_NumberRange.SelectedItem.Tag as TzDataRow;
				numRangeFID = drNumRange[TzNumRangeFilter.numRangeFID].IntValue;
			}
			if (form.be_Account.SelectedItem == null)
			{
				contraAccountFID = -1;
			}
			else
			{
				TzDataRow drAccount = form.be_Account.SelectedItem.Tag as TzDataRow;
				contraAccountFID = drAccount[TzAccountFilter.accountID].IntValue;
			}
			// The date picker's value replaces the MaxValue default.
			PerDate = form.dtp_DocumentDate.Value;
			CreateSeparateDebitAndCreditPostings = form.chb_CreateSeparate.Checked;
			CreateTransactionsForEachMonth = form.chb_CreateTransactionsForEachMonth.Checked;
			RemovePreviousTransactions = form.chb_RemovePreviousTransactions.Checked;
			DocType = form.tb_DocType.Text;
			PostingText = form.tb_Text.Text;
		}
	}
}
