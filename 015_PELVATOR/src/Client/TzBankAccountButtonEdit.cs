/*
 * Provides a bank-account picker built on TzButtonEdit with ten grid columns. Of these, account
 * code, account name, code, name and bank name are passed to AddSearchColumn. Both ImportFromTable
 * overloads clear the list and set an empty bankaccount row as DefaultValue. They then build every
 * row through NewItem and add the rows in one step. CreateForm supplies a
 * TzBankAccountButtonEditForm, and isUsualForm is switched off.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	public class TzBankAccountButtonEdit : TzButtonEdit
	{

		public TzBankAccountButtonEdit(): base()
		{
		}
        protected override void InitControl()
		{
			base.InitControl();
			InitializeComponent();

			// Unlike the account picker, this control assigns the caption and button IDs in design
			// mode too.
			isUsualForm = false;
			CaptionID		= 111001;
			ButtonTextID	= 111000;
			

			BeginUpdate();

			// Initializing the default grid 
			Grid.Name = "BankAccountButtonEditGrid";

			// Creating the columns for the grid
			Columns.Clear();

			TzColumn col;

			// The columns begin with the linked account's code and name, followed by the bank
			// account's own code and name. DefaultColumnIndex 0 therefore points at the account
			// code.
			col = new TzColumn("accountCode", "Acc. Code");
			col.AllowEdit = true;
            col.AllowResize = true;
			col.AllowSort = true;
			col.TextAlign = HorizontalAlignment.Left;
			col.Visible = true;
			col.Width = 55;
			col.CaptionID = 7603;
			Columns.Add(col);

			{	// Search
				AddSearchColumn(col);
			}
			col = new TzColumn("accountName", "Acc. Name");
			col.AllowEdit = true;
			col.AllowResize = true;
			col.AllowSort = true;
			col.TextAlign = HorizontalAlignment.Left;
			// This column is hidden yet still passed to AddSearchColumn below.
			col.Visible = false;
			col.Width = 80;
			col.CaptionID = 7618;
			Columns.Add(col);

			{	// Search
				AddSearchColumn(col);
			}
			col = new TzColumn("code", "Code");
			col.AllowEdit = true;
			col.AllowResize = true;
			col.AllowSort = true;
			col.TextAlign = HorizontalAlignment.Left;
			col.Visible = true;
			col.Width = 40;
			col.CaptionID = 101207;
			Columns.Add(col);

			{	// Search
				AddSearchColumn(col);
			}

			col = new TzColumn("name", "Name");
			col.AllowEdit = true;
			col.AllowResize = true;
			col.AllowSort = true;
			col.TextAlign = HorizontalAlignment.Left;
			col.Visible = true;
			col.Width = 170;
			col.CaptionID = 7600;
			Columns.Add(col);

			{	// Search
				AddSearchColumn(col);
			}
			col = new TzColumn("currencyCode", "Curr.");
			col.AllowEdit = true;
			col.AllowResize = true;
			col.AllowSort = true;
			col.TextAlign = HorizontalAlignment.Left;
			col.Visible = true;
			col.Width = 50;
			col.CaptionID = 7602;
			Columns.Add(col);

			col = new TzColumn("accountNum", "Acc.#");
			col.AllowEdit = true;
			col.AllowResize = true;
			col.AllowSort = true;
			col.TextAlign = HorizontalAlignment.Left;
			col.Visible = true;
			col.Width = 60;
			col.CaptionID = 7604;
			Columns.Add(col);

			col = new TzColumn("bankName", "Bank Name");
			col.AllowEdit = true;
			col.AllowResize = true;
			col.AllowSort = true;
			col.TextAlign = HorizontalAlignment.Left;
			col.Visible = true;
			col.Width = 90;
			col.CaptionID = 7601;
			Columns.Add(col);

			{	// Search
				AddSearchColumn(col);
			}
			col = new TzColumn("iban", "Iban");
			col.AllowEdit = true;
			col.AllowResize = true;
			col.AllowSort = true;
			col.TextAlign = HorizontalAlignment.Left;
			col.Visible = true;
			col.Width = 90;
			col.CaptionID = 7605;
			Columns.Add(col);

			col = new TzColumn("typeName", "Type");
			col.AllowEdit = true;
			col.AllowResize = true;
			col.AllowSort = true;
			col.TextAlign = HorizontalAlignment.Left;
			col.Visible = true;
			col.Width = 90;
			col.CaptionID = 7607;
			Columns.Add(col);

			// Only the balance column gets a number editor, with price input type.
			TzGridNumberEdit numCtrl = new TzGridNumberEdit();
			numCtrl.InputType = TzInputType.itPrice;

			col = new TzColumn("currBalance", "Curr. Balance");
			col.AllowEdit = true;
			col.AllowResize = true;
			col.AllowSort = true;
			col.TextAlign = HorizontalAlignment.Right;
			col.Visible = true;
			col.Width = 90;
			col.CaptionID = 7609;
			col.EditControl = numCtrl;
			Columns.Add(col);

			EndUpdate();

            DefaultColumnIndex = 0;
		}

		protected override void DoneControl()
		{
			base.DoneControl();
		}

		/// <summary>
		/// Wraps each DataRow in a new TzDataRow before calling NewItem, with the list presized to
		/// the row count. Unlike the account picker, no filter control is updated afterwards.
		/// </summary>
		public override void ImportFromTable(DataTable dt)
		{
            BeginUpdate();
            Clear();
            TzDataRow defValue = new TzDataRow(TzTable.bankaccount);
			DefaultValue = defValue;

			// Do not use Grid.Items directly,
			//		create the collection and add it to the grid in one step
            List<TzRow> items = new List<TzRow>(dt.Rows.Count);
            foreach (DataRow dr in dt.Rows)
            {
                TzDataRow d = new TzDataRow(dr);
                TzRow row = NewItem(d);
                items.Add(row);
            }

			Items.AddRange(items);
			EndUpdate();
		}

		/// <summary>
		/// Passes each TzDataRow from the table straight to NewItem.
		/// </summary>
		public override void ImportFromTable(TzDataTable dt)
		{
            BeginUpdate();
            Clear();
            TzDataRow defValue = new TzDataRow(TzTable.bankaccount);
			DefaultValue = defValue;

			// Do not use Grid.Items directly,
			//		create the collection and add it to the grid in one step
            List<TzRow> items = new List<TzRow>(dt.Rows.Count);
            foreach (TzDataRow d in dt.Rows)
            {
                TzRow row = NewItem(d);
                items.Add(row);
            }

			Items.AddRange(items);
			EndUpdate();
		}

		/// <summary>
		/// Every cell, including the balance, is always written. The balance cell is hidden when
		/// ReadOnlyTranGroup is set, whereas the account picker clears its balance values instead.
		/// </summary>
		public override TzRow NewItem(TzDataRow dataRow)
		{
			TzRow row				= base.NewItem(dataRow);
            row["accountCode"].Value = dataRow[TzBankAccountFrnFilter.ExtAccountCode].StringTrimValue;
            row["accountName"].Value = dataRow[TzBankAccountFrnFilter.ExtAccountName].StringTrimValue;
            row["code"].Value = dataRow[TzBankAccountFrnFilter.Code].StringTrimValue;
            row["name"].Value = dataRow[TzBankAccountFilter.Name].StringTrimValue;
            row["accountNum"].Value = dataRow[TzBankAccountFilter.AccountNum].StringTrimValue;
            row["bankName"].Value = dataRow[TzBankAccountFrnFilter.ExtBankName].StringTrimValue;
            row["iban"].Value = dataRow[TzBankAccountFilter.Iban].StringTrimValue;
            row["typeName"].Value = dataRow[TzBankAccountFrnFilter.ExtBankAccountTypeName].StringTrimValue;
            row["currencyCode"].Value = dataRow[TzBankAccountFrnFilter.ExtCurrencyCode].StringTrimValue;
            row["currBalance"].Value = dataRow[TzBankAccountFrnFilter.CurrBalance].DecimalValue;
            row["currBalance"].Visible = !dataRow[TzBankAccountFrnFilter.ReadOnlyTranGroup].BooleanValue;
			row.Tag					= dataRow;
			return					row;
		}

		/// <summary>
		/// Supplies the bank-account selection form, with this control as its parent.
		/// </summary>
		protected override TzButtonEditForm CreateForm()
		{
			return new TzBankAccountButtonEditForm(this);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ButtonText = "GL Accounts";
			this.ButtonWidth = 86;
			this.ButtonWidthPercent = 45;
			this.Caption = "GL Accounts";
			this.Name = "TzGLAccountButtonEdit";
			this.Size = new System.Drawing.Size(192, 20);
		}
		#endregion

	}

}
