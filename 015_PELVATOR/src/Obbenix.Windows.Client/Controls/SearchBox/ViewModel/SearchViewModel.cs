/*
 * Drives a search box: text typed into DisplayText is copied to SearchText, throttled and trimmed,
 * then looked up through the search service, with one ItemsCache per search string held in a
 * dictionary that ignores case. While the box has focus a search opens search mode; without focus
 * it picks the first hit or clears the selection. Setting SelectedId loads the item from the
 * current cache, then SelectItem swaps back to the empty-search cache, writes the display text and
 * clears SearchText. The _skipSearch flag stops these internal writes from starting a new search,
 * and changing OrderText drops every cache before searching again.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using PelvaTor.Controls.SearchBox.Services;
using PelvaTor.Controls.SearchBox.Model;
using ReactiveUI;

namespace PelvaTor.Controls.SearchBox.ViewModel
{
    public class SearchViewModel : ReactiveObject
    {
        /// <summary>
        /// Keys are trimmed search strings compared without case, so "Abc" and "abc" share one
        /// cache.
        /// </summary>
        readonly ConcurrentDictionary<string, ItemsCache> _dictCache = new ConcurrentDictionary<string, ItemsCache>(StringComparer.OrdinalIgnoreCase);
        readonly ISearchService _service;

        /// <summary>
        /// Cache for the current search; SelectItem points it back at the empty-search cache so
        /// item indexes refer to the unfiltered list.
        /// </summary>
        private ItemsCache    _itemsCache;
        private string        _searchText    = String.Empty;
        private string        _orderText     = String.Empty;
        private int           _totalItemsCount;
        private GridColumn[]  _columns       = new GridColumn[0];
        private string        _displayColumn = String.Empty;
        private string        _displayText   = String.Empty;
        private bool          _searchMode;
        /// <summary>
        /// -1 means nothing is selected.
        /// </summary>
        private int           _selectedId = -1;
        private DataRow       _selectedRow;
        private SearchItem    _selectedItem;
        private bool          _focused;
        /// <summary>
        /// Set only around internal writes to DisplayText and SearchText so the Where filters below
        /// drop those changes.
        /// </summary>
        private bool          _skipSearch;
        /// <summary>
        /// Counter that lets Search ignore results from a call that a newer call has overtaken.
        /// </summary>
        private int           _searchVersion;

        public bool AutoSearchMode { get; set; } = true;

        public SearchViewModel(ISearchService service, int throttleMs = 500)
        {
            // initialize data
            _service   = service ?? throw new ArgumentNullException(nameof(service));
            // The empty-string cache always exists, so SelectItem and GetCachedValue("") can find
            // it.
            _itemsCache = new ItemsCache(_service, String.Empty, String.Empty);
            _dictCache[String.Empty] = _itemsCache;

            // define notifications
            this.WhenAnyValue(x => x.SelectedId).Skip(1).ObserveOn(RxApp.MainThreadScheduler).Subscribe(async x => await OnSelectedIdChanged(x));
            this.WhenAnyValue(x => x.SearchMode).Skip(1).ObserveOn(RxApp.MainThreadScheduler).Subscribe(async x => await OnSearchModeChanged());
            this.WhenAnyValue(x => x.Focused).Skip(1).ObserveOn(RxApp.MainThreadScheduler).Subscribe(async x => await OnFocusChanged());

            // throttle events, only notify when search is different
            this.WhenAnyValue(x => x.SearchText)
                        .Where(x => !_skipSearch)
                        .Throttle(TimeSpan.FromMilliseconds(throttleMs))
                        // trim inside select to moe events produced by trimmed search
                        .Select(term => term?.Trim())
                        .ObserveOn(RxApp.MainThreadScheduler)
                        .Subscribe(async searchText => await Search(searchText));

            // A new order makes every cached result stale, so all caches are rebuilt before the
            // current text is searched again.
            this.WhenAnyValue(x => x.OrderText).Skip(1)
                .Select(term => term?.Trim())
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(async value =>
                {
                    await ClearCache();
                    await Search(SearchText);
                });

            // Typed text flows into SearchText; display text set by SetDisplayText is filtered out
            // here.
            this.WhenAnyValue(x => x.DisplayText)
                .Where(x => !_skipSearch)
                .Skip(1)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(value => SearchText = value);
        }

        #region public properties

        public bool Focused
        {
            get => _focused;
            set => this.RaiseAndSetIfChanged(ref _focused, value);
        }

        public int TotalItemsCount
        {
            get => _totalItemsCount;
            set => this.RaiseAndSetIfChanged(ref _totalItemsCount, value);
        }

        public GridColumn[] Columns
        {
            get => _columns;
            set => this.RaiseAndSetIfChanged(ref _columns, value);
        }

        public string DisplayColumnName
        {
            get => _displayColumn;
            set => this.RaiseAndSetIfChanged(ref _displayColumn, value);
        }

        // trimmed search text
        public String SearchText
        {
            get => _searchText;
            private set => this.RaiseAndSetIfChanged(ref _searchText, value);
        }

        public string OrderText
        {
            get => _orderText;
            set => this.RaiseAndSetIfChanged(ref _orderText, value);
        }

        public string DisplayText
        {
            get => _displayText;
            set => this.RaiseAndSetIfChanged(ref _displayText, value);
        }

        public int SelectedId
        {
            get => _selectedId;
            set => this.RaiseAndSetIfChanged(ref _selectedId, value);
        }

        public DataRow SelectedRow
        {
            get => _selectedRow;
            private set => this.RaiseAndSetIfChanged(ref _selectedRow, value);
        }

        public SearchItem SelectedItem
        {
            get => _selectedItem;
            private set => this.RaiseAndSetIfChanged(ref _selectedItem, value);
        }

        public bool SearchMode
        {
            get => _searchMode;
            set => this.RaiseAndSetIfChanged(ref _searchMode, value);
        }
        #endregion

        #region public methods

        public async Task SelectPrevItem()
        {
            // With no selection the index is -1, so next asks for index 0 and previous for -2; the
            // selection changes only when the cache returns an item.
            var searchIndex = SelectedItem?.Index ?? -1;
            var item = await _itemsCache.GetItemByIndex(searchIndex - 1);
            if (item != null)
                SelectedId = item.Id;
        }

        public async Task SelectNextItem()
        {
            var searchIndex = SelectedItem?.Index ?? -1;
            var item = await _itemsCache.GetItemByIndex(searchIndex + 1);
            if (item != null)
                SelectedId = item.Id;
        }

        /// <summary>
        /// Clearing the cache is awaited before the reset. SelectedId -1 then leads to
        /// SelectItem(null), and the empty DisplayText is copied to SearchText.
        /// </summary>
        public async void Reset(bool clearCache)
        {
            if (clearCache)
                await ClearCache();

            SelectedId    = -1;
            SelectedRow   = null;
            DisplayText   = string.Empty;
            SearchMode    = false;
        }

        /// <summary>
        /// Reads only caches that already exist and does not load anything. It returns null when no
        /// search has been run for this text.
        /// </summary>
        public SearchViewValue GetCachedValue(int rowIndex, int columnIndex, string searchText)
        {
            var itemsCache = UseItemsCache(searchText.Trim());
            if (itemsCache is null)
                return null;

            var searchItem = itemsCache.GetCachedItemByIndex(rowIndex);
            return CreateSearchViewValue(rowIndex, columnIndex, searchItem);
        }

        /// <summary>
        /// Unlike GetCachedValue, this creates and precaches the cache for the text if needed, so
        /// it can call the service.
        /// </summary>
        public async Task<SearchViewValue> GetValue(int rowIndex, int columnIndex, string searchText)
        {
            var itemsCache = await GetItemsCache(searchText.Trim());
            var searchItem = await itemsCache.GetItemByIndex(rowIndex);
            return CreateSearchViewValue(rowIndex, columnIndex, searchItem);
        }

        public void SelectItemBySearchIndex(int index)
        {
            // Uses only already cached items; an index that is not cached gives -1, which
            // deselects.
            var item  = _itemsCache.GetCachedItemByIndex(index);
            SelectedId = item?.Id ?? - 1;
            SearchMode = false;
        }

        #endregion

        #region private methods

        private async Task ClearCache()
        {
            _dictCache.Clear();
            // The rebuilt empty-search cache takes the current OrderText.
            _itemsCache = new ItemsCache(_service, String.Empty, OrderText);
            _dictCache[String.Empty] = _itemsCache;
            await _itemsCache.PrecacheInitialPage();
        }

        private SearchViewValue CreateSearchViewValue(int rowIndex, int columnIndex, SearchItem searchItem)
        {
            // Both branches pass the current columns; a null item still gives a value for that
            // cell.
            SearchViewValue value = searchItem is null ? new SearchViewValue(rowIndex, columnIndex, null, _columns) : new SearchViewValue(rowIndex, columnIndex, searchItem, _columns);
            return value;
        }


        private void SetDisplayText(string value)
        {
            // The DisplayText change is raised at once while the flag is set, so the DisplayText
            // subscription drops it and SearchText keeps its value.
            _skipSearch = true;
            this.RaiseAndSetIfChanged(ref _displayText, value, nameof(DisplayText));
            _skipSearch = false;
        }

        private string GetDisplayText(SearchItem item)
        {
            // When no display column is set, the first column is used, so Columns must hold at
            // least one entry.
            var column = string.IsNullOrEmpty(_displayColumn) ? _columns[0].ColumnName : _displayColumn;
            return item?.GetValue(column) ?? string.Empty;
        }
        #endregion

        #region notifications

        private async Task SelectItem(SearchItem item)
        {
            SearchMode = false;
            // The count is zeroed while the empty-search cache loads, then set to its full total.
            TotalItemsCount = 0;
            _itemsCache = await GetItemsCache(String.Empty);
            // The item is fetched again by id from the unfiltered cache, so its Index works with
            // SelectPrevItem and SelectNextItem.
            SelectedItem = item is null ? null : await _itemsCache.GetItemById(item.Id);
            TotalItemsCount = _itemsCache.TotalItemsCount;
            var displayText = GetDisplayText(SelectedItem);
            SetDisplayText(displayText);
            SelectedRow = SelectedItem?.DataRow;
            // Clearing SearchText under the flag ends the filter without starting a throttled
            // search.
            _skipSearch = true;
            SearchText = String.Empty;
            _skipSearch = false;
        }

        private async Task Search(string value)
        {
            // Example: Search("ab") takes version 1 and Search("abc") takes version 2; when "ab"
            // finishes, 1 != 2, so its result is thrown away.
            var version = ++_searchVersion;
            TotalItemsCount = 0;
            var itemsCache = await GetItemsCache(value);
            if (version != _searchVersion)
                return;
            _itemsCache = itemsCache;
            TotalItemsCount = _itemsCache.TotalItemsCount;

            // With focus the user is browsing, so results only open search mode if AutoSearchMode
            // is on.
            if (Focused)
            {
                if (AutoSearchMode)
                    SearchMode = true;
            }
            else
            {
                // Without focus the text was set in code, so a non-empty text selects the first
                // hit of the precached page through SelectedId.
                if (TotalItemsCount > 0)
                {
                    // search for only one item, we need to notify about search changes because they are causes by input text
                    if (!string.IsNullOrEmpty(value))
                        SelectedId = _itemsCache.GetCachedItemByIndex(0).Id;
                }
                else if (TotalItemsCount == 0)
                {
                    // notify only if item is not already deselected
                    SelectedId = -1;
                    // Display text is cleared without the search filter noticing, so no new search
                    // runs.
                    SetDisplayText(string.Empty);
                }
            }
        }

        private ItemsCache UseItemsCache(string value)
        {
            // Returns null when no cache exists for this text.
            _ = _dictCache.TryGetValue(value, out ItemsCache itemsCache);
            return itemsCache;
        }

        private async Task<ItemsCache> GetItemsCache(string value)
        {
            // A new cache takes the OrderText in force at creation; ClearCache removes caches
            // whose order is out of date.
            var itemsCache = _dictCache.GetOrAdd(
                value,
                searchString => new ItemsCache(_service, searchString, OrderText)
            );
            await itemsCache.PrecacheInitialPage();
            return itemsCache;
        }

        private async Task OnFocusChanged()
        {
            // Gaining focus does nothing. Losing it closes search mode and either deselects on
            // empty text or restores the text of the selected item, dropping any typing not yet
            // committed.
            if (Focused == false)
            {
                SearchMode = false;
                if (string.IsNullOrEmpty(DisplayText))
                    SelectedId = -1;
                else
                    await SelectItem(SelectedItem);
            }
        }

        private async Task OnSelectedIdChanged(int id)
        {
            // The id is looked up in the current cache, which may be a filtered search cache; -1
            // selects nothing.
            var item = id == -1 ? null : await _itemsCache.GetItemById(id);
            await SelectItem(item);
        }

        private Task OnSearchModeChanged()
        {
            // Nothing reacts to search mode changes here; the task completes at once.
            return Task.CompletedTask;
        }

        #endregion
    }
}
