/*
 * Provides a bank picker built on TzButtonEdit with five grid columns (code, name, ZIP code, city,
 * address), each passed to AddSearchColumn. Both imports end in the TzDataTable overload, which
 * clears the list, builds rows through NewItem and adds them in one step. Data rows render through
 * TzBankDataRow.CodeStringMethod: the default value gets it at import, and each row passed to
 * FillRow gets it there. CreateForm supplies a TzBankButtonEditForm.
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
	public class TzBankButtonEdit : TzButtonEdit
	{

		public TzBankButtonEdit() : base()
		{
		}

		protected override void InitControl()
		{
			base.InitControl();
			InitializeComponent();

			// The caption and button IDs are set in design mode as well, unlike in the account
			// picker.
			isUsualForm = false;
			CaptionID		= 520074;
			ButtonTextID	= 520075;

			BeginUpdate();

			// Initializing the default grid 
			Grid.Name = "BankButtonEditGrid";

			// Creating the columns for the grid
			Columns.Clear();

			TzColumn col;

			// The columns are added in this order, so DefaultColumnIndex 0 selects the code
			// column.
			col = new TzColumn("code", "Code");
			col.AllowEdit = true;
			col.AllowResize = true;
			col.AllowSort = true;
			col.TextAlign = HorizontalAlignment.Center;
			col.Visible = true;
			col.Width = 50;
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
			col.Width = 200;
			Columns.Add(col);

			{	// Search
				AddSearchColumn(col);
			}
			col = new TzColumn("zipCode", "ZIP Code");
			col.AllowEdit = true;
			col.AllowResize = true;
			col.AllowSort = true;
			col.TextAlign = HorizontalAlignment.Center;
			col.Visible = true;
			col.Width = 50;
			Columns.Add(col);

			{	// Search
				AddSearchColumn(col);
			}
			col = new TzColumn("city", "City");
			col.AllowEdit = true;
			col.AllowResize = true;
			col.AllowSort = true;
			col.TextAlign = HorizontalAlignment.Left;
			col.Visible = true;
			col.Width = 80;
			Columns.Add(col);

			{	// Search
				AddSearchColumn(col);
			}
			col = new TzColumn("address", "Address");
			col.AllowEdit = true;
			col.AllowResize = true;
			col.AllowSort = true;
			col.TextAlign = HorizontalAlignment.Left;
			col.Visible = true;
			col.Width = 200;
			Columns.Add(col);

			{	// Search
				AddSearchColumn(col);
			}

			EndUpdate();

			DefaultColumnIndex = 0;
		}

		protected override void DoneControl()
		{
			base.DoneControl();
		}

		public override void ImportFromTable(DataTable dt)
		{
            // Wraps the DataTable in a TzDataTable so that both overloads share one import path.
            ImportFromTable(new TzDataTable(dt));
        }
        public override void ImportFromTable(TzDataTable dt)
		{
            BeginUpdate();
			Clear();
			TzDataRow defValue	= new TzDataRow(TzTable.bank);
			// The default value gets the code-based ToStringMethod, the same one FillRow applies
			// to filled rows.
			defValue.ToStringMethod	= TzBankDataRow.CodeStringMethod;

			DefaultValue			= defValue;

			// Do not use Grid.Items directly,
			//		create the collection and add it to the grid in one step
            List<TzRow> items = new List<TzRow>(dt.Rows.Count);

            foreach (TzDataRow r in dt.Rows)
            {
                TzRow row = NewItem(r);
                items.Add(row);
            }

			Items.AddRange(items);
			EndUpdate();
		}

		/// <summary>
		/// Copies trimmed bank fields into the cells, with Tag set first to hold the source row.
		/// NewItem itself does not set ToStringMethod on the row.
		/// </summary>
		public override TzRow NewItem(TzDataRow dataRow)
		{
			TzRow row				= base.NewItem(dataRow);
			row.Tag					= dataRow;
			row["code"].Value		= dataRow[TzBankFilter.Code].StringTrimValue;
			row["name"].Value		= dataRow[TzBankFilter.Name].StringTrimValue;
			row["address"].Value	= dataRow[TzBankFilter.Address].StringTrimValue;
			row["city"].Value	= dataRow[TzBankFilter.City].StringTrimValue;
			row["zipCode"].Value	= dataRow[TzBankFilter.ZipCode].StringTrimValue;
			return					row;
		}

        protected override void FillRow(TzRow row, TzDataRow dataRow)
        {
            base.FillRow(row, dataRow);
            // This is the last assignment, so the code-based ToStringMethod holds even if
            // base.FillRow set a different one.
            dataRow.ToStringMethod = TzBankDataRow.CodeStringMethod;
        }

		protected override TzButtonEditForm CreateForm()
		{
			// Opens the bank selection form, with this control as its parent.
			return new TzBankButtonEditForm(this);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ButtonText = "...";
			this.ButtonWidth = 17;
			this.ButtonWidthPercent = 16;
			this.Caption = "Banks...";
			this.EditStyle	= TzButtonEditStyle.besShowButton;
			this.Name = "TzBankButtonEdit";
			this.Size = new System.Drawing.Size(112, 20);
		}
		#endregion

	}

}
