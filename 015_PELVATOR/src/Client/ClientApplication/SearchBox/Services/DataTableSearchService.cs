/*
 * Serves search-box pages from a party table loaded once from an XML file in the working
 * directory, matching rows whose name contains the filter text. Both select methods run the same
 * filter on a background task, number the matches from zero and then cut one page out of the full
 * list. The filter text is escaped before it goes into the DataTable select expression.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PelvaTor.Controls.SearchBox.Model;

namespace PelvaTor.Controls.SearchBox.Services
{
	class DataTableSearchService : ISearchService
	{
		private const string FILE_NAME = "Party.xml";

		private DataSet _ds= new DataSet();

		public DataTableSearchService()
		{
			if(File.Exists(FILE_NAME))
				_ds.ReadXml(FILE_NAME);
		}

		public async Task<ItemsResult> SelectById(string filterText, int pageSize, int itemId, CancellationToken cancellationToken)
		{

			var items = await Filter(filterText);
			var item = items.Where(i => i.Id == itemId).SingleOrDefault();
			if (item == null)
				return new ItemsResult(0, Enumerable.Empty<SearchItem>().ToList());
			// The start is rounded down to a page boundary so the page holds the item: Index 23
			// with pageSize 10 gives 23 / 10 * 10 = 20, so rows 20 to 29 come back.
			return new ItemsResult(items.Count, items.Skip(item.Index / pageSize * pageSize).Take(pageSize).ToList());
		}
		public async Task<ItemsResult> SelectPage(string filterText, string orderText, int pageSize, int pageNumber, CancellationToken cancellationToken)
		{
			var items = await Filter(filterText);
			return new ItemsResult(items.Count,items.Skip(pageNumber *pageSize).Take(pageSize).ToList());
		}

		Task<System.Collections.Generic.List<SearchItem>> Filter(string filterText)
		{
			return Task.Factory.StartNew(()=>
					{
						var currentIdex = 0;
						// If the table is missing, the result is an empty list; the counter rises
						// once per projected row, which gives each match its position.
						return _ds.Tables["Party"]?
							.Select($"name LIKE '%{EscapeLikeValue(filterText)}%'")
							.Select(dr=> new SearchItem((int)dr["partyID"], dr, currentIdex++))
							.ToList() ?? Enumerable.Empty<SearchItem>().ToList();
					});
		}

		private static string EscapeLikeValue(string value)
		{
			if (string.IsNullOrEmpty(value))
				return string.Empty;

			var sb = new StringBuilder(value.Length);
			foreach (var c in value)
			{
				switch (c)
				{
					// Wildcard and bracket characters are wrapped in brackets so LIKE treats them
					// literally, and a single quote is doubled so it stays inside the quoted
					// literal.
					case '*':
					case '%':
					case '[':
					case ']':
						sb.Append('[').Append(c).Append(']');
						break;
					case '\'':
						sb.Append("''");
						break;
					default:
						sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}

	}
}
