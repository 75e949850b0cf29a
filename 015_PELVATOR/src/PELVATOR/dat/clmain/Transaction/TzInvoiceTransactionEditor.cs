/*
 * These are the event handlers for an invoice transaction editor. They react to edits of the
 * invoice date, the totals, the note/invoice choice, the header fields, the payslip and QR boxes,
 * and the menu items. Lock objects guard the handlers against re-entry. While controlLocker or
 * m_lockHeader is held, or while IsDataLoading is true, follow-up handlers caused by programmatic
 * control changes skip their work. Once the user picks the note type by hand,
 * autoChangeInvoiceType stays false. From then on the totals no longer reclassify the invoice, and
 * the Leave handlers force each total's sign to match the chosen type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelvaTor.Properties;
using TelbeNix;
using DradeRia;
using PelriDor;
using IxtaVik;
using Resources = PelvaTor.Properties.Resources;

namespace PelvaTor
{
   public partial class TzInvoiceTransactionEditor: TzCompoundTransactionEditor
	{
	    private void dtp_InvoiceDate_ValueChanged(object sender, EventArgs e)
	    {
	        if (m_LockDate.Unlocked)
	        {
	            // Holding controlLocker makes dtp_InvoiceDate_Leave return early and stops
	            // HeaderControl_Changed from calling CheckCreatePostingEnabled while these
	            // dependent values are rewritten.
	            this.controlLocker.Lock();

	            // The min/max check is lifted only for this copy, so the document date can take
	            // the invoice date even outside its range, and is restored at once.
	            this.dtp_DocumentDate.AllowSetValueBeyondMinimumMaximumValues = true;
	            this.DocumentDate = this.dtp_InvoiceDate.Value;
	            this.dtp_DocumentDate.AllowSetValueBeyondMinimumMaximumValues = false;
	            // The due date may not precede the invoice date, so its minimum moves first and
	            // the date is then recalculated from the pay terms.
	            this.dtp_DueDate.MinValue = this.dtp_InvoiceDate.Value;
	            this.dtp_DueDate.Value = CalculateDueDate(this.PayTermInfo);
	            this.AnalizeInvoiceType(false);
	            // For a null invoice, a posting set of two or more rows is copied with
	            // m_SavedPostings before clearing. The reverse call in the else branch lets those
	            // postings return once the invoice is no longer null.
	            if (IsNullInvoice)
	            {
	                if (this.Postings.Count >= 2)
	                {
	                    this.Postings.Copy(this.m_SavedPostings);
	                }
	                this.Postings.Clear();
	            }
	            else if (this.m_SavedPostings.Count >= 2)
	            {
	                this.m_SavedPostings.Copy(this.Postings);
	            }

	            CheckCreatePostingEnabled();

	            this.controlLocker.Unlock();
	        }
	    }

	    private void de_Total_TextChanged(object sender, EventArgs e)
	    {
	        // Type analysis runs only while automatic detection is on, and m_LockType keeps
	        // changes made by AnalizeInvoiceType from re-entering this handler.
	        if (m_LockType.Unlocked && autoChangeInvoiceType)
	        {
	            m_LockType.Lock();
                AnalizeInvoiceType(false);
                m_LockType.Unlock();
            }
        }

        private void de_KeyTotal_TextChanged(object sender, EventArgs e)
	    {
	        if (m_LockType.Unlocked && autoChangeInvoiceType)
	        {
	            m_LockType.Lock();
	            this.AnalizeInvoiceType(false);
	            m_LockType.Unlock();
	        }
	    }

	    private void rb_Note_CheckedChanged(object sender, EventArgs e)
	    {
	        if (m_LockType.Unlocked)
	        {
	            // A manual pick switches automatic detection off, so later total edits leave the
	            // type as chosen.
	            autoChangeInvoiceType = false;
	            m_LockType.Lock();
	            this.AnalizeInvoiceType(true);
	            m_LockType.Unlock();
	        }
	    }
        private void Calculator_AmountChanged(decimal amount, decimal fcAmount, decimal exchangeRate)
        {
            if (IsDataLoading) return;
            CheckCreatePostingEnabled();
        }
        protected override void PostingControl_TextChanged(object sender, EventArgs e)
        {
            if (IsDataLoading) return;

            // Only edits of tb_Text rebuild defTextMask, and the default text it is parsed from
            // depends on whether the grid already has a main row.
            var isTextBox = sender.Equals(tb_Text);
            var mainRow = dg_Postings.GetMainRow();
            if (isTextBox)
            {
                if (mainRow == null)
                {
                    defTextMask = GetDefTextMask(tb_Text.Text.Trim(), getParsedString(defaultPostingText1));
                }
                else
                {
                    defTextMask = GetDefTextMask(tb_Text.Text.Trim(), getParsedString(defaultPostingText2));
                }
            }

            base.PostingControl_TextChanged(sender, e);
        }
        private void HeaderControl_Changed(object sender, EventArgs e)
			{
			// m_lockHeader blocks re-entry from header changes made inside TextProcessing, and the
			// finally block releases it even if processing throws.
			if (IsDataLoading || m_lockHeader.Locked) return;
			m_lockHeader.Lock();

			try
				{
				AllreadyStarted = true;
				if (sender.Equals(tb_InvoiceText))
					TextProcessing(true);
				else
					{
					InvoiceAllreadyStarted = true;
					// Changes to the key total, the GL accounts or the invoice VAT mark the
					// invoice posting as needing an update.
					if (sender.Equals(de_KeyTotal) || sender.Equals(be_GLAccounts) || sender.Equals(be_InvoiceVAT))
						isNeedUpdateInvoicePosting = true;
					bool need_condition;
					TzRow row = dg_Postings.GetMainRow();
					if (row == null)
						need_condition = true;
					else
						{
						TzDataRow dr = (TzDataRow)row.Tag;
						string text = tb_InvoiceText.Text.Trim();
						// Text is reprocessed when the invoice text is empty, or when the main row
						// is foreign and its text still equals the invoice text. For example, both
						// "Rent" reprocesses, but a main row edited to "Rent May" is left alone.
						need_condition = String.IsNullOrEmpty(text) ||
							(dr[TzPostingFrnFilter.FOREIGN].BooleanValue && dr[TzPostingFilter.TEXT].StringTrimValue == text);
						}
					if (need_condition)
						TextProcessing(false);
					}
				if (controlLocker.Unlocked) CheckCreatePostingEnabled();
				}
			finally
				{
				m_lockHeader.Unlock();
				}
			}
        private void tb_PayslipCode_LostFocus(object sender, EventArgs e)
		{
			// Skipped while a payslip update holds its lock or while the editor is hidden.
			if (m_LockPayslip.Locked || !this.Visible) return;
			HandlePayslip();
		}

	    private void mi_SwapInvoiceNumbers_OnClick(object sender, EventArgs e)
	    {
	        // Only the setting for the current side, debtor or creditor, is flipped before the
	        // numbers are swapped.
	        if(IsDebtor)
	            TzClient.UserConfig.TransactionSettings.swapDebtorInvoiceNumbers =
	                !TzClient.UserConfig.TransactionSettings.swapDebtorInvoiceNumbers;
	        else
	            TzClient.UserConfig.TransactionSettings.swapCreditorInvoiceNumbers =
	                !TzClient.UserConfig.TransactionSettings.swapCreditorInvoiceNumbers;
	        SwapInvoiceNumbers();
	    }

	    private void mi_SingleAccrual_OnClick(object sender, EventArgs e)
	    {
	        SingleAccrual();
	    }

	    private void mi_PeriodicalAccrual_OnClick(object sender, EventArgs e)
	    {
	        PeriodicalAccrual();
	    }

	    private void tdb_SaveAndAccrue_VisibleChanged(object sender, EventArgs e)
	    {
	        // Keeps the toolbar item in the form's left bar in step with the button's visibility.
	        if (this.tdb_SaveAndAccrue.Visible)
                 this.TransactionForm.BarLeft.Items.Add(this.tsp_SaveAndAccrue);
	        else
                this.TransactionForm.BarLeft.Items.Remove(this.tsp_SaveAndAccrue);
	    }

        private void dtp_InvoiceDate_Leave(object sender, EventArgs e)
        {
            if(controlLocker.Locked) return;
            this.OnDocDateLeaved();
        }

	    private void mi_DWAction_Click(object sender, EventArgs e)
	    {
            TzMenuItem btn = sender as TzMenuItem;
	        TzDWIntegratorAction a = (TzDWIntegratorAction) btn.Tag;

	        // Clicking the already checked action changes nothing. Otherwise the first checked
	        // item is cleared, and the new action is stored and saved.
	        if (!btn.Checked)
	        {
	            foreach (TzMenuItem menuItem in this.tdb_DocuWare.DropDownItems)
	            {
	                if (menuItem.Checked)
	                {
	                    menuItem.Checked = false;
	                    break;
	                }
	            }
                btn.Checked = true;
	            client.DocuWareManager.Action = a;
				client.DocuWareManager.SaveSettings();
	        }
	    }

	    private void tdb_DocuWare_ButtonClick(object sender, EventArgs e)
	    {
	        client.DocuWareManager.Run();
	    }

	    private void mi_DWSettings_Click(object sender, EventArgs e)
	    {
	        client.DocuWareManager.ShowSettings();
        }

	    private void lbl_InvoiceNum_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	    {
	        this.OpenLinkedDocument();
	    }

	    private void lbl_InvoiceNum_TabStopChanged(object sender, EventArgs e)
	    {
	        // The handler unsubscribes while it resets TabStop, so its own change cannot recurse,
	        // and the link label stays out of the tab order.
	        this.lbl_InvoiceNum.TabStopChanged -= this.lbl_InvoiceNum_TabStopChanged;
	        this.lbl_InvoiceNum.TabStop = false;
            this.lbl_InvoiceNum.TabStopChanged += this.lbl_InvoiceNum_TabStopChanged;
        }

	    private void tb_InvoiceText_Leave(object sender, EventArgs e)
	    {
            if (!this.TransactionForm.IsTemplateWriting)
			{
			CheckTextForAutoReplace(this.tb_InvoiceText);
			}
	    }

	    private void tb_QR_LostFocused(object s, EventArgs e)
	    {
	        // The handler removes itself, so the QR text is handled at most once per subscription.
	        tb_QR.LostFocus -= tb_QR_LostFocused;
	        this.HandleQR(tb_QR.Text.Trim());
	    }

	    private void de_Total_Leave(object sender, EventArgs e)
	    {
	        if (this.IsDisposed) return;
	        if (!autoChangeInvoiceType)
	        {
	            // When automatic detection is off, the sign follows the chosen type. A note with
	            // 150 becomes -150, an invoice with -150 becomes 150, and zero stays unchanged.
	            if (rb_Note.Checked && this.de_Total.DecimalValue > 0 ||
	                this.rb_Invoice.Checked && this.de_Total.DecimalValue < 0)
	                    this.de_Total.DecimalValue = (-1) * this.de_Total.DecimalValue;
	        }
	    }

	    private void de_KeyTotal_Leave(object sender, EventArgs e)
	    {
	        if (this.IsDisposed) return;
	        if (!autoChangeInvoiceType)
	        {
	            // The same sign rule applies to the key total.
	            if (rb_Note.Checked && this.de_KeyTotal.DecimalValue > 0 ||
	                this.rb_Invoice.Checked && this.de_KeyTotal.DecimalValue < 0)
	                this.de_KeyTotal.DecimalValue = (-1) * this.de_KeyTotal.DecimalValue;
            }
	    }
	}
}
