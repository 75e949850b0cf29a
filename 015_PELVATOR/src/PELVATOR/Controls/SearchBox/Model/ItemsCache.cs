/*
 * Caches search results by row index for one fixed search and order string, loading them from the
 * search service in pages of 1000 rows. GetItemByIndex checks the cache first. On a miss it gets
 * or creates the request for that row's page, and CachePage fetches the page and stores each item
 * under its Index. The total count returned with each page updates TotalItemsCount. GetItemById
 * looks in the cache first, otherwise asks the service for the rows around that id.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PelvaTor.Controls.SearchBox.Services;

namespace PelvaTor.Controls.SearchBox.Model
{
	internal class ItemsCache
	{
		private const int ROWS_PER_PAGE = 1000; 

		private ISearchService _searchService { get; }

		public string SearchString { get;}
		public string OrderString { get; }

		ConcurrentDictionary<int, SearchItem> _cachedItems = new ConcurrentDictionary<int, SearchItem>();
		ConcurrentDictionary<int, CachePageRequest> _requests = new ConcurrentDictionary<int, CachePageRequest>();

		public ItemsCache(ISearchService searchService, string searchString, string orderString)
		{
			_searchService = searchService;
			SearchString = searchString;
			OrderString = orderString;
		}
		public int TotalItemsCount { get;private set; }

		public SearchItem[] GetSearchItems()
		{
			return _cachedItems.Values.OrderBy(i=> i.Index).ToArray();
		}

		public SearchItem GetCachedItemByIndex(int rowIndex)
		{
			_cachedItems.TryGetValue(rowIndex, out SearchItem item);
			return item;  
		}

		public async Task<SearchItem> GetItemByIndex(int rowIndex)
		{
			if (_cachedItems.TryGetValue(rowIndex, out SearchItem item))
				return item;

			// Row 2500 maps to page 2. A failed request is removed from _requests so a later call
			// can retry that page, while a successful one stays in the dictionary.
			var request = GetPageNumber(rowIndex, x => CachePage(x));
			try
			{
				TotalItemsCount = await request.GetTaskResponse();
			}
			catch
			{
				_requests.TryRemove(request.PageNumber, out _);
				throw;
			}

			if (_cachedItems.TryGetValue(rowIndex, out item))
				return item;
			// Null when the loaded page holds no item at this index, for example past the end of
			// the results.
			return null;
		}


		public Task PrecacheInitialPage()
		{
			return GetItemByIndex(0);
		}

		private async Task<int> CachePage(CachePageRequest request)
		{
			var result = await _searchService.SelectPage(SearchString, OrderString, ROWS_PER_PAGE, request.PageNumber, request.CancellationToken);
			foreach (var item in result.Items)
			{
				if (request.CancellationToken.IsCancellationRequested)
					break;
				_cachedItems[item.Index] = item;
			}
			return result.TotalItemsCount;
		}

		internal async Task<SearchItem> GetItemById(int id)
		{
			// Linear scan of all cached items; SingleOrDefault throws if two cached items share
			// the Id.
			var item = _cachedItems.Values.Where(i => i.Id == id).SingleOrDefault();
			if (item != null)
				return item;

			var result = await _searchService.SelectById(SearchString, ROWS_PER_PAGE, id, CancellationToken.None);
			TotalItemsCount = result.TotalItemsCount;
			// Items after the matching one are not cached, because the loop returns as soon as it
			// finds the match.
			foreach (var i in result.Items)
			{
				_cachedItems[i.Index] = i;
				if (i.Id == id)
					return i;
			}
			return null;
		}

		private CachePageRequest GetPageNumber(int rowIndex, System.Func<CachePageRequest, Task<int>> taskHandler)
		{
			int pageNumber = rowIndex / ROWS_PER_PAGE;
			return _requests.GetOrAdd(pageNumber, f => new CachePageRequest(pageNumber, CancellationToken.None, taskHandler));
		}

	}

}
