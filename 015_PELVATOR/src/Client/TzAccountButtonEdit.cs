/*
 * Provides an account picker built on TzButtonEdit. InitControl defines a six-column grid (code,
 * name, currency, type, balance, balance FC), and only code and name are passed to
 * AddSearchColumn. The ImportFromTable overloads refill the grid from a DataTable or a
 * TzDataTable, and every row goes through NewItem. NewItem copies trimmed fields into the cells
 * and stores the source row in Tag, where Sort later reads the code back. Each refill is wrapped
 * in BeginUpdate/EndUpdate and clears the old items first. When a filter control is attached, each
 * refill also copies the new list into its From and To editors.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{

	public class TzAccountButtonEdit : TzButtonEdit
	{
		//** Privates
		private TzColumn col_Balance;

        public Hashtable Accounts = new Hashtable();

		public TzAccountButtonEdit() : base()
		{
		}

		protected override void InitControl()
		{
			base.InitControl();
			InitializeComponent();
			// The caption and button text IDs are applied only at run time; in the designer the
			// literal texts from InitializeComponent stay in place.
			if(!DesignMode)
			{
				ButtonTextID = 520075;
				CaptionID = 520073;
			}
			
            // Suspends grid updates while the columns are rebuilt; the matching EndUpdate further
            // down resumes them.
            BeginUpdate();

            // Initializing the default grid 
            Grid.Name = "AccountButtonEditGrid";

            // Creating the columns for the grid
            Columns.Clear();

            TzColumn col;

            // Because Columns was cleared just above, the add order here is exactly code, name,
            // currency, type, balance, balance FC.
            col = new TzColumn("code", "Code");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Center;
            col.Visible = true;
            col.Width = 50;
            col.CaptionID = 101207;
            Columns.Add(col);

            { // Search
                // Only the code and name columns are passed to AddSearchColumn; currency, type and
                // the balances can be sorted but are not registered for search.
                AddSearchColumn(col);
            }

            col = new TzColumn("name", "Name");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Left;
            col.Visible = true;
            col.Width = 200;
            col.CaptionID = 101208;
            Columns.Add(col);

            { // Search
                AddSearchColumn(col);
            }
            //----------------------------------------------------

            col = new TzColumn("currencyCode", "Curr.");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Center;
            col.Visible = true;
            col.Width = 50;
            col.CaptionID = 101209;
            Columns.Add(col);

            col = new TzColumn("accTypeName", "Type");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Left;
            col.Visible = true;
            col.Width = 70;
            col.CaptionID = 101210;
            Columns.Add(col);
            //----------------------------------------------------

            TzGridNumberEdit numCtrl = new TzGridNumberEdit();
            numCtrl.InputType = TzInputType.itPrice;

            // Balance cells use a price-type number editor, and a fresh TzGridNumberEdit is
            // created for the second balance column instead of sharing this one.
            col_Balance = new TzColumn("balance", "Balance");
            col_Balance.AllowEdit = true;
            col_Balance.AllowResize = true;
            col_Balance.AllowSort = true;
            col_Balance.TextAlign = HorizontalAlignment.Right;
            col_Balance.Visible = true;
            col_Balance.Width = 80;
            col_Balance.EditControl = numCtrl;
            col_Balance.CaptionID = 101211;
            Columns.Add(col_Balance);

            numCtrl = new TzGridNumberEdit();
            numCtrl.InputType = TzInputType.itPrice;

            col_Balance = new TzColumn("balanceFC", "Balance FC");
            col_Balance.AllowEdit = true;
            col_Balance.AllowResize = true;
            col_Balance.AllowSort = true;
            col_Balance.TextAlign = HorizontalAlignment.Right;
            col_Balance.Visible = true;
            col_Balance.Width = 80;
            col_Balance.EditControl = numCtrl;
            col_Balance.CaptionID = 35013;
            Columns.Add(col_Balance);

            EndUpdate();

			// Index 0 is the code column, given the order in which the columns were added.
			DefaultColumnIndex = 0;
		}

		protected override void DoneControl()
		{           
			base.DoneControl();
		}

        /// <summary>
        /// Works like the DataTable overload but keeps only rows whose AccountType field, read as
        /// an int, equals accountType. For example, if accountType casts to 2, a row with
        /// AccountType 3 is still imported into a TzAccountDataRow and tested, then dropped before
        /// it reaches NewItem.
        /// </summary>
        public void ImportFromTable(DataTable dt, TzAccountTypeEnum accountType)
        {
            BeginUpdate();
            // Clearing first makes every import replace the previous list instead of appending to
            // it.
            Clear();
            // After the clear, an empty account row becomes the DefaultValue.
            TzAccountDataRow defValue = new TzAccountDataRow();
            DefaultValue = defValue;

            // Do not use Grid.Items directly,
            //      create the collection and add it to the grid in one step
            ArrayList items = new ArrayList();
            foreach (DataRow dr in dt.Rows)
            {
                TzAccountDataRow d = new TzAccountDataRow();
                d.Import(dr, false);
                if (d[TzAccountFilter.AccountType].IntValue == (int)accountType)
                {
                    TzRow r = NewItem(d);
                    items.Add(r);
                }
            }

            Items.AddRange(items);
            // Runs after AddRange so that the filter's From and To editors receive the complete
            // new list; without a filter control, only this editor is filled.
            if (filterControl != null)
            {
                CopyTo(filterControl.be_From);
                CopyTo(filterControl.be_To);
            }
            EndUpdate();
        }

        /// <summary>
        /// Imports every row of the DataTable with no type filter; it is otherwise identical to the
        /// filtered overload above.
        /// </summary>
        public override void ImportFromTable(DataTable dt)
        {
            BeginUpdate();
            Clear();
            TzAccountDataRow defValue = new TzAccountDataRow();
            DefaultValue = defValue;

            // Do not use Grid.Items directly,
            //      create the collection and add it to the grid in one step
            ArrayList items = new ArrayList();
            foreach (DataRow dr in dt.Rows)
            {
                TzAccountDataRow d = new TzAccountDataRow();
                d.Import(dr, false);
                TzRow r = NewItem(d);
                items.Add(r);
            }

            Items.AddRange(items);
            if (filterControl != null)
            {
                CopyTo(filterControl.be_From);
                CopyTo(filterControl.be_To);
            }
            EndUpdate();
        }

        /// <summary>
        /// In this TzDataTable variant, each TzDataRow goes through the one-argument Import rather
        /// than the DataRow overload used above.
        /// </summary>
        public override void ImportFromTable(TzDataTable dt)
        {
            BeginUpdate();
            Clear();
            TzAccountDataRow defValue = new TzAccountDataRow();
            DefaultValue = defValue;

            // Do not use Grid.Items directly,
            //      create the collection and add it to the grid in one step
            ArrayList items = new ArrayList();
            foreach (TzDataRow dr in dt.Rows)
            {
                TzAccountDataRow d = new TzAccountDataRow();
                d.Import(dr);
                TzRow r = NewItem(d);
                items.Add(r);
            }

            Items.AddRange(items);
            if (filterControl != null)
            {
                CopyTo(filterControl.be_From);
                CopyTo(filterControl.be_To);
            }
            EndUpdate();
        }
        /// <summary>Ordnet die Konten der Auswahl nach ihrer Kontonummer.</summary>
        public void Sort()
        {
            BeginUpdate();
            // Copies the items to a separate list, sorts the copy, then clears and refills Items
            // so the grid receives the new order in one step.
            ArrayList items = new ArrayList(Items);
            // Orders rows by trimmed account code as a culture-aware string, not as a number, so
            // codes "200", "1000", "30" end up as "1000", "200", "30". Items without a TzDataRow
            // in Tag compare as empty strings and come first. ArrayList.Sort is not stable, so
            // rows with equal codes may swap places.
            items.Sort(Comparer<object>.Create((a, b) => String.Compare(AccountCode(a), AccountCode(b), StringComparison.CurrentCulture)));
            Items.Clear();
            Items.AddRange(items);
            EndUpdate();
        }

        private static string AccountCode(object item)
        {
            // Returns the empty string when the item is not a TzRow or its Tag holds no TzDataRow.
            TzDataRow dataRow = (item as TzRow)?.Tag as TzDataRow;
            return dataRow == null ? String.Empty : dataRow[TzAccountFrnFilter.Code].StringTrimValue;
        }

        /// <summary>
        /// Builds a grid row from an account data row: text cells get trimmed strings, and Tag
        /// keeps the source row, which AccountCode and Sort rely on.
        /// </summary>
        public override TzRow NewItem(TzDataRow dataRow)
		{
			TzRow row = base.NewItem(dataRow);
			row["code"].Value = dataRow[TzAccountFrnFilter.Code].StringTrimValue;
			row["name"].Value = dataRow[TzAccountFrnFilter.Name].StringTrimValue;

            row["accTypeName"].Value = dataRow[TzAccountFrnFilter.ExtAccountTypeName].StringTrimValue;
            row["currencyCode"].Value = dataRow[TzAccountFrnFilter.ExtCurrencyCode].StringTrimValue;
            // For rows flagged ReadOnlyTranGroup, both balance cells are set to DBNull so no
            // amount is shown. Otherwise both balances come from the OurCurrency fields, and the
            // FC cell is visible exactly when FCVisible is false.
            if (!dataRow[TzAccountFrnFilter.ReadOnlyTranGroup].BooleanValue)
            {
                row["balance"].Value = dataRow[TzAccountFrnFilter.OurCurrency].DecimalValue;
                row["balanceFC"].Value = dataRow[TzAccountFrnFilter.OurCurrencyFC].DecimalValue;
                row["balanceFC"].Visible = !dataRow[TzAccountFrnFilter.FCVisible].BooleanValue;
            }
            else
            {
                row["balance"].Value = DBNull.Value;
                row["balanceFC"].Value = DBNull.Value;
            }

            row.Tag = dataRow;
            return row;
		}

		//** Overrides
		protected override bool SelectItem(bool forward)
		{
			return base.SelectItem(forward);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ButtonText = "Accounts...";
			this.ButtonWidth = 89;
			this.ButtonWidthPercent = 40;
			this.Caption = "Accounts";
			this.Name = "TzAccountButtonEdit";
			this.Size = new System.Drawing.Size(224, 20);
		}
		#endregion

	}

}
