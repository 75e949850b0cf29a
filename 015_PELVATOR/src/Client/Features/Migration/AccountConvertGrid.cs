/*
 * Shows accounts in a grid with read-only code and name columns and an editable convert checkbox,
 * so the user can pick which accounts to convert. FillAccounts replaces all rows and stores each
 * Account in its row's Tag. GetCheckedAccounts reads those tags back from the ticked rows, so rows
 * must come from FillAccounts for its cast to hold.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Model;

namespace PelvaTor.Features.Migration
{
	public class AccountConvertGrid : PelriDor.TzGrid
	{
		[TzConfigItem]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override TzColumnCollection Columns => base.Columns;

		protected override void InitControl()
		{
			base.InitControl();

			var col = new TzColumn( "code", "Code" ) { Width = 60, AllowEdit = false, CaptionID = 101207 };
			Columns.Add( col, -1 );

			col = new TzColumn( "name", "Name" ) { Width = 160, AllowEdit = false, CaptionID = 101208 };
			Columns.Add( col, -1 );

			col = new TzColumn( "convert", TzLocalization.Localize( "ID_SAGE_MIGRATION_CONVERT" ) ) { Width = 80, EditControl = new TzGridCheckBox() };
			Columns.Add( col, -1 );

			// The checkbox column also serves as the grid's select-all column.
			SelectAllColumn = col;

			CanAddNewRow = false;
		}

		public void FillAccounts( IEnumerable<Account> accounts )
		{
			BeginUpdate();

			ClearRows();
			foreach( var account in accounts )
			{
				var row = NewRow();
				row["code"].Value = account.Code;
				row["name"].Value = account.Name;
				row["convert"].Value = false;
				row.Tag = account;
				Rows.Add( row );
			}
			EndUpdate();
		}

		public IEnumerable<Account> GetCheckedAccounts()
		{
			// The query is lazy: check states are read when the result is enumerated, not when
			// this method is called.
			return Rows.Cast<TzRow>().Where( x => x["convert"].BoolValue ).Select( x => (Account)x.Tag );
		}


		#region CmbCurrency

		private class CmbCurrency
		{
			public CmbCurrency( Currency currency )
			{
				Currency = currency;
			}

			public Currency Currency
			{
				get;
			}

			public override string ToString()
			{
				return Currency.Code;
			}
		}
		#endregion CmbCurrency
	}
}
