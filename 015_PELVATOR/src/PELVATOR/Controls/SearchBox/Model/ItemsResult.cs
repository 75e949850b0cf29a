/*
 * Pairs one page of search items with the total match count, which can exceed the page length.
 */
using System.Collections.Generic;

namespace PelvaTor.Controls.SearchBox.Model
{
	public class ItemsResult
	{
		public ItemsResult(int totalItemsCount,IReadOnlyList<SearchItem> items)
		{
			TotalItemsCount = totalItemsCount;
			Items = items;
		}
		public int TotalItemsCount { get; }
		public IReadOnlyList<SearchItem> Items { get; }
	}
}
