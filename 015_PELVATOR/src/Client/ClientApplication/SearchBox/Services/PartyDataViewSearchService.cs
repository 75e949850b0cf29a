/*
 * Fetches pages of parties from a query manager through one reusable data view and limits them to
 * debtors or creditors according to the role given at construction. Each select call first
 * rebuilds the view's fields, filters and ordering, then asks the manager for rows. It turns those
 * rows into a DataTable whose role-specific columns are renamed to shared names. Because the view
 * object is cleared and refilled on every call, all calls on one instance share that state. Any
 * result other than NoError is raised as an exception carrying the error text.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PelvaTor.Controls.SearchBox.Model;
using IxtaVik;
using IxtaVik.DataView;

namespace PelvaTor.Controls.SearchBox.Services
{
	class PartyDataViewSearchService : ISearchService
	{
		private IQueryManager _manager;
		private PartyDataViewManager _dataView;
		private TzPersonRole _personRole;

		public PartyDataViewSearchService(IQueryManager manager, TzPersonRole personRole)
		{
			_manager = manager;
			_personRole = personRole;
			_dataView = new PartyDataViewManager();
		}

		public async Task<ItemsResult> SelectById(string filterText, int pageSize, int itemId, CancellationToken cancellationToken)
		{
			FilDataView(filterText, string.Empty, itemId);

			// The id reaches the manager twice: as a partyID filter added by FilDataView and as
			// the last argument of this call.
			var result = await _manager.GetDataViewAsync(_dataView, 0, 0, pageSize, itemId);
			if (result.Error != TzCommandError.NoError)
				throw new Exception(result.Error.ToString());


			return CreateResult(result.List, result.TotalItems);

		}
		public async Task<ItemsResult> SelectPage(string filterText, string orderText, int pageSize, int pageNumber, CancellationToken cancellationToken)
		{
			FilDataView(filterText, orderText);

			// The offset is pageNumber * pageSize, so page 3 with size 20 starts at row 60.
			var result = await _manager.GetDataViewAsync(_dataView, 0, pageNumber * pageSize, pageSize);
			if (result.Error != TzCommandError.NoError)
				throw new Exception(result.Error.ToString());


			return CreateResult(result.List, result.TotalItems);

		}

		private void FilDataView(string filterText, string orderText, int? partyId = null)
		{
			// The view is reused, so fields, filters and ordering from the previous call must be
			// cleared before new ones are added.
			_dataView.SelectFields.Clear();
			_dataView.FilterFields.Clear();
			_dataView.OrderFields.Clear();

			_dataView.SelectField(p => p.partyID);
			_dataView.SelectField(p => p.partyNum);
			_dataView.SelectField(p => p.freePartyNum);
			_dataView.SelectField(p => p.name);
			_dataView.SelectField(p => p.shortName);
			_dataView.SelectField(p => p.zip);
			_dataView.SelectField(p => p.city);
			_dataView.SelectField(p => p.address1);

			if (!string.IsNullOrWhiteSpace(filterText))
			{
				// The text filters share GroupId 1, which keeps them apart from the role filters
				// in group 2. The partyNumString filter is added only for text that parses as an
				// integer, such as "1042" but not "A-1042".
				_dataView.Filter(new FilterField { Name = "name", Operation = FilterOperation.Equal, Value = filterText, GroupId = 1 });
				_dataView.Filter(new FilterField { Name = "shortName", Operation = FilterOperation.Equal, Value = filterText, GroupId = 1 });
				_dataView.Filter(new FilterField { Name = "freePartyNum", Operation = FilterOperation.Equal, Value = filterText, GroupId = 1 });
				if (int.TryParse(filterText, out int number))
					_dataView.Filter(new FilterField { Name = "partyNumString", Operation = FilterOperation.Equal, Value = filterText, GroupId = 1 });
			}

			if (!string.IsNullOrEmpty(orderText))
			{
				var asc = true;
				// A trailing " ASC" or " DESC" sets the direction and is stripped, so "name DESC"
				// orders by name descending; text with no suffix sorts ascending.
				if (orderText.EndsWith(" ASC"))
				{
					asc = true;
					orderText = orderText.Replace(" ASC", "");
				}
				else if (orderText.EndsWith(" DESC"))
				{
					asc = false;
					orderText = orderText.Replace(" DESC", "");
				}
				_dataView.Order(orderText, asc);
			}

			// Every role other than Debtor takes the creditor branch.
			if (_personRole == TzPersonRole.Debtor)
			{
				_dataView.SelectField(p => p.debtorPaymethodFID);
				_dataView.SelectField(p => p.debtorPayTermFID);
				_dataView.SelectField(p => p.debtorAccountFID);
				_dataView.Filter(p => p.isHaveDebtor == true);
				_dataView.Filter(new FilterField { Name = "isInactivDebtor", Operation = FilterOperation.Equal, Value = false, GroupId = 2 });

				if (partyId != null)
					_dataView.Filter(new FilterField { Name = "partyID", Operation = FilterOperation.Equal, Value = partyId.Value, GroupId = 2 });
			}
			else
			{
				_dataView.SelectField(p => p.creditorPaymethodFID);
				_dataView.SelectField(p => p.creditorPayTermFID);
				_dataView.SelectField(p => p.creditorAccountFID);
				_dataView.SelectField(p => p.creditorNoDefaultVAT);
				_dataView.Filter(p => p.isHaveCreditor == true);
				_dataView.Filter(new FilterField { Name = "isInactivCreditor", Operation = FilterOperation.Equal, Value = false, GroupId = 2 });

				if (partyId != null)
					_dataView.Filter(new FilterField { Name = "partyID", Operation = FilterOperation.Equal, Value = partyId.Value, GroupId = 2 });
			}
		}

		private ItemsResult CreateResult(System.Collections.Generic.IEnumerable<PartyDataView> items, int totalItems)
		{
			// The table's columns come from PartyDataView's properties, so partyID and rank must
			// exist as properties for the lookups below.
			var source = items.ToDataTable("Party");
			if (_personRole == TzPersonRole.Debtor)
			{
				// The renaming lets consumers read payMethodFID, payTermFID and contraAccFID
				// whatever the role; only creditors also get noDefaultVAT.
				source.Columns["debtorPaymethodFID"].ColumnName = "payMethodFID";
				source.Columns["debtorPayTermFID"].ColumnName = "payTermFID";
				source.Columns["debtorAccountFID"].ColumnName = "contraAccFID";
			}
			else
			{
				source.Columns["creditorPaymethodFID"].ColumnName = "payMethodFID";
				source.Columns["creditorPayTermFID"].ColumnName = "payTermFID";
				source.Columns["creditorAccountFID"].ColumnName = "contraAccFID";
				source.Columns["creditorNoDefaultVAT"].ColumnName = "noDefaultVAT";
			}

			// Rank is one-based, so rank 1 becomes index 0.
			return new ItemsResult(totalItems, source.Rows.Cast<DataRow>().Select(dr => new SearchItem((int)dr["partyID"], dr, (int)dr["rank"] - 1)).ToList());
		}

	}

}
