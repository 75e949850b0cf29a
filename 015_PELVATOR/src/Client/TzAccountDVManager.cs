/*
 * Sets up the accounts data view in two steps. InitSchema creates a button edit and a combo box,
 * uses them as the editors of the account and currency grid columns, and adds five filter entries.
 * FillSchema later loads both editors from the "Account" and "Currency" tables of a data set.
 * FillSchema uses the editor fields without null checks, so InitSchema must run first.
 */
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	internal class TzAccountDVManager : TzDataViewManager
  {
		TzAccountButtonEdit   gbe_Account;
		TzGridComboBox        gcb_Currency;

		public TzAccountDVManager(UI ui) : base(ui, TzDataViewEnum.Accounts, TzDataViewMode.Normal, TzDVStateEnum.Ready, false, true, false, null)
    {
    }

    protected override void InitSchema()
    {
      base.InitSchema();

			// editor schema

			gbe_Account = new TzAccountButtonEdit();										{ gbe_Account.Caption = "Accounts"; gbe_Account.ButtonText = "..."; gbe_Account.ButtonWidth = 20; gbe_Account.FixedButton = true; }
			gcb_Currency = new TzGridComboBox();

			// The schema for the grid

			TzColumn col;

			col = new TzColumn("accountCode", "Acc");           col.Width = 50; col.AllowEdit = false; col.TextAlign = HorizontalAlignment.Center; col.EditControl = gbe_Account; col.CaptionID = 34603;
			Schema.Add(new TzSchemaItem(TzAccountDataView.Account, col));

			col = new TzColumn("currencyCode", "Curr.");				col.Width = 50; col.AllowEdit = false; col.TextAlign = HorizontalAlignment.Center; col.EditControl = gcb_Currency; col.CaptionID = 34611;
			Schema.Add(new TzSchemaItem(TzAccountDataView.Currency, col));

			// The schema for the TzFilter control

      Schema.Add(new TzSchemaItem(TzAccountDataView.FilterCode, new TzSimpleStringFilter(), 257500));
      Schema.Add(new TzSchemaItem(TzAccountDataView.FilterActiveOnly, new TzBoolFilter(), 257501));
      Schema.Add(new TzSchemaItem(TzAccountDataView.FilterCurrency, new TzSimpleStringFilter(), 257502));
      Schema.Add(new TzSchemaItem(TzAccountDataView.FilterStatementDated, new TzDecimalFilter(), 257503));
	    Schema.Add(new TzSchemaItem(TzAccountDataView.FilterDated, new TzDecimalFilter(), 257504));
		}

		public override void FillSchema(DataSet ds) 
    { 
      base.FillSchema(ds);
			TzDataTable dtAccount = new TzDataTable(ds.Tables["Account"]);
			TzDataTable dtCurrency= new TzDataTable(ds.Tables["Currency"]);

			gbe_Account.ImportFromTable(dtAccount);

			// Clearing first keeps repeated FillSchema calls from piling up duplicate currency
			// entries. The empty item goes in before the trimmed codes, so two currency rows give
			// three items.
			gcb_Currency.Items.Clear();
			gcb_Currency.Items.Add(string.Empty); foreach (TzDataRow row in dtCurrency.Rows) gcb_Currency.Items.Add(row[TzCurrencyFilter.Code].StringTrimValue);
		}
  }
}
