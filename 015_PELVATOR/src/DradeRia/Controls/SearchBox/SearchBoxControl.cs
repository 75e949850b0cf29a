/*
 * An abstract combo box that hides its own drop-down list and instead shows a separate form
 * holding a virtual-mode grid of search results, served by a SearchViewModel built over the
 * ISearchService a subclass supplies. InitControl wires box and grid events into the view model.
 * It also subscribes to the view model's TotalItemsCount, SelectedRow, Columns and SearchMode, to
 * size the grid, raise SelectedRowChanged, rebuild columns and show or hide the form. Every
 * subscription goes into one CompositeDisposable, ending with a cleanup entry that disposes the
 * form. While the form is shown, the control is an application message filter, so a left click
 * outside both the box and the form ends search mode. Grid cells are filled on demand from the
 * view model's cache, with a placeholder shown while an asynchronous load runs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ReactiveUI;
using IxtaVik;
using PelvaTor.Controls.SearchBox.Services;
using PelvaTor.Controls.SearchBox.ViewModel;
using PelvaTor.Controls.SearchBox.Views;
using SortOrder = System.Windows.Forms.SortOrder;

namespace PelvaTor.Controls.SearchBox
{
    public abstract class SearchBoxControl : ComboBox, IViewFor<SearchViewModel>, IMessageFilter
    {
        private const int WM_LBUTTONDOWN = 0X0201; //Left mousebutton down
        readonly SearchBoxForm _form;
        readonly SearchDataGridView _grid;
        /// <summary>
        /// Bounds of the drop form in this control's client coordinates, starting at y = Height
        /// with the form's size; PreFilterMessage tests clicks against it.
        /// </summary>
        Rectangle _formRectangle;
        /// <summary>
        /// Name of the column currently sorted by; null until the first header click.
        /// </summary>
        string _orderColumnName;
        
        /// <summary>
        /// Assigned only on the configureAction path; the WhenActivated path passes its own
        /// CompositeDisposable to InitControl.
        /// </summary>
        CompositeDisposable _disposables;
        private IContainer components;
        /// <summary>
        /// Measures the gap between left clicks on the box, so a double click can open search mode.
        /// </summary>
        readonly Stopwatch _swMouseClick = new Stopwatch();
        /// <summary>
        /// Client GUID captured at construction; Reset compares it with the current one. It stays
        /// Guid.Empty when TzClient.Instance is null.
        /// </summary>
        private Guid _clientGuid = Guid.Empty;
        
        /// <summary>
        /// флаг активности контрола
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>Поиск в базе при наборе в поле</summary>
        public bool AutoSearchMode { get; set; } = true;

        /// <inheritdoc />
        public event EventHandler SelectedRowChanged;

        /// <inheritdoc />
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public SearchViewModel ViewModel { get; set; }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            // A value that is not a SearchViewModel sets ViewModel to null.
            set => ViewModel = value as SearchViewModel;
        }

        /// <summary>
        /// Called once per InitControl. On the configureAction path that runs inside this base
        /// constructor, so an override cannot rely on anything the derived constructor body sets.
        /// </summary>
        protected abstract ISearchService GetSearchService();

        public SearchBoxControl(Action<SearchBoxControl> configureAction = null)
        {
            this.InitializeComponent();

            // Editable text stays, and the native list is shrunk to 1 pixel because the separate
            // form replaces it.
            DropDownStyle = ComboBoxStyle.DropDown;
            AutoCompleteMode = AutoCompleteMode.None;
            DropDownWidth = 1;
            DropDownHeight = 1;
            if (TzClient.Instance != null)
                _clientGuid = TzClient.Instance.Client.GUID;


            _form = new SearchBoxForm();
            _grid = _form.DataGridView;

            // Нужно вызывать тут, а не в InitControl, иначе почему-то не работает
            if (configureAction == null)
                this.WhenActivated(InitControl);
            else
            {
                // Lets the caller set properties such as AutoSearchMode before InitControl reads
                // them, with initialisation done at once instead of on activation.
                configureAction(this);
                this._disposables = new CompositeDisposable();
                this.InitControl(this._disposables);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string DisplayColumnName { get; set; }

        /// <summary>
        /// ID выбранной записи в списке
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int SelectedID
        {
            // -1 means no view model exists yet.
            get => ViewModel?.SelectedId ?? -1;
            set
            {
                // Before InitControl has created the view model, the assignment is dropped.
                if (ViewModel != null)
                    ViewModel.SelectedId = value;
            }
        }

        /// <summary>
        /// Выбранная запись в списке
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DataRow SelectedRow => ViewModel?.SelectedRow;

        private void InitControl(CompositeDisposable disposables)
        {
            var searchService = GetSearchService();
            const int throttleTimespanMs = 500;
            // Search requests are throttled to 500 ms, passed to the view model.
            this.ViewModel = new SearchViewModel(searchService, throttleTimespanMs);

            // Copied only here, so changing AutoSearchMode after initialisation does not reach the
            // view model.
            this.ViewModel.AutoSearchMode = this.AutoSearchMode;

            // Two-way binding keeps the box's Text and the view model's DisplayText in step.
            this.Bind(this.ViewModel, x => x.DisplayText, x => x.Text)
                .DisposeWith(disposables);

            // Keys released in the grid reuse the box's key handling; the returned flag is ignored
            // here.
            _grid.Events().KeyUp
                .Subscribe(x => HandleKeys(x.KeyData))
                .DisposeWith(disposables);

            _grid.Events().MouseClick
                .Subscribe(x =>
                {
                    // Таким образом обрабатываем только клики мышкой по данным
                    if (_grid.CurrentCell != null)
                    {
                        var clientPoint = _grid.PointToClient(Cursor.Position);
                        var colHeaderRect = new Rectangle(0, 0, _grid.Width, _grid.ColumnHeadersHeight);
                        // Clicks in the column header band are left to sorting and do not select a
                        // row.
                        if (!colHeaderRect.Contains(clientPoint))
                            ViewModel.SelectItemBySearchIndex(_grid.CurrentCell.RowIndex);
                    }
                })
                .DisposeWith(disposables);

            // The grid runs in virtual mode, so every visible cell asks for its value through this
            // handler.
            _grid.Events().CellValueNeeded
                .Subscribe(_grid_CellValueNeeded)
                .DisposeWith(disposables);

            _grid.Events().ColumnHeaderMouseClick
                .Subscribe(x =>
                {
                    var col = _grid.Columns[x.ColumnIndex];
                    var colName = col.Name;
                    var direction = "ASC";
                    // A new column starts ascending and clears the glyph on the previous one; the
                    // same column toggles. Clicking Name three times gives "Name ASC", "Name
                    // DESC", "Name ASC".
                    if (_orderColumnName != colName)
                    {
                        if (!string.IsNullOrEmpty(_orderColumnName))
                            _grid.Columns[_orderColumnName].HeaderCell.SortGlyphDirection = SortOrder.None;

                        _orderColumnName = colName;
                        col.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    }
                    else
                    {
                        if (col.HeaderCell.SortGlyphDirection == SortOrder.Ascending)
                        {
                            col.HeaderCell.SortGlyphDirection = SortOrder.Descending;
                            direction = "DESC";
                        }
                        else
                        {
                            col.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                            direction = "ASC";
                        }
                    }

                    // The view model receives the order as "column direction".
                    ViewModel.OrderText = $"{_orderColumnName} {direction}";
                })
                .DisposeWith(disposables);

            this.ViewModel.WhenAnyValue(x => x.TotalItemsCount)
                .Subscribe(i =>
                {
                    // The virtual row count follows the total, and the selection is then restored
                    // for the new rows.
                    _grid.RowCount = ViewModel.TotalItemsCount;

                    SelectRowBySelectedItem();
                })
                .DisposeWith(disposables);

            this.ViewModel.WhenAnyValue(x => x.SelectedRow)
                .Subscribe(i =>
                {
                    this.SelectedRowChanged?.Invoke(this, EventArgs.Empty);
                })
                .DisposeWith(disposables);

            this.ViewModel.WhenAnyValue(x => x.Columns)
                .Subscribe(columns =>
                {
                    // Columns are rebuilt from scratch each time the view model publishes a new
                    // set.
                    InitGridColumns(columns);
                })
                .DisposeWith(disposables);

            this.ViewModel.WhenAnyValue(x => x.SearchMode)
                .Subscribe(searchMode =>
                {
                    HandleSearchMode(searchMode);
                })
                .DisposeWith(disposables);

            ((ComboBox)this).Events().Leave
                .Subscribe(x => this.ViewModel.Focused = false)
                .DisposeWith(disposables);

            ((ComboBox)this).Events().Enter
                .Subscribe(x => this.ViewModel.Focused = true)
                .DisposeWith(disposables);

            ((ComboBox)this).Events().MouseDown
                .Subscribe(x =>
                {
                    // Left clicks feed the double-click detector in HandleMouseDown.
                    HandleMouseDown(x);
                })
                .DisposeWith(disposables);

            ((ComboBox)this).Events().LostFocus
                .Subscribe(x =>
                {
                    // Stopping here keeps a click made after refocusing from pairing with one made
                    // before.
                    _swMouseClick.Stop();
                })
                .DisposeWith(disposables);

            ((ComboBox)this).Events().DropDown
                .Subscribe(x =>
                {
                    // The combo's own drop-down arrow toggles search mode instead of opening the
                    // native list.
                    HandleDropDown();
                })
                .DisposeWith(disposables);

            // перемещение формы, когда меняется положение родителя
            FindForm()
                .Events()
                .LocationChanged
                .Subscribe(x =>
                {
                    // The drop form is a separate window, so it has to be moved when the parent
                    // form moves.
                    SetFormLocation();
                })
                .DisposeWith(disposables);


            // IsActive tracks the form's visibility and gates PreFilterMessage.
            _form.Events()
                .VisibleChanged
                .Subscribe(_ => IsActive = _form.Visible)
                .DisposeWith(disposables);

            // Subclasses adjust the view model here, after all subscriptions exist.
            this.OnConfigureModel();

            Disposable.Create(() =>
            {
                // Cleanup entry, run when the disposables are disposed: ends search mode and
                // disposes the form.
                IsActive = false;
                ViewModel.SearchMode = false;
                components?.Dispose();
                _form?.Dispose();
            }).DisposeWith(disposables);
        }

        /// <summary>
        /// Конфигурация модели
        /// </summary>
        protected virtual void OnConfigureModel()
        {

        }

        /// <inheritdoc />
        protected override bool ProcessCmdKey(ref Message m, Keys keyData)
        {
            // Keys that HandleKeys takes are consumed before the ComboBox's default handling, such
            // as Up and Down changing items.
            if (HandleKeys(keyData))
                return true;
            return base.ProcessCmdKey(ref m, keyData);
        }

        /// <summary>
        /// Сбросить состояние
        /// </summary>
        public void Reset(bool clearCache)
        {
            // After the client identity changes, the cache is always cleared, whatever the caller
            // passed.
            if (TzClient.Instance != null && _clientGuid != TzClient.Instance.Client.GUID)
                clearCache = true;

            if (this.ViewModel != null)
            {
                this.ViewModel.Reset(clearCache);
            }
            else
            {
                // Without a view model, only the box's own text and items are cleared.
                Text = string.Empty;
                this.Items.Clear();
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            // Coordinates work out because the form sits directly below the control, matching
            // _formRectangle.
            if (this.IsActive && m.Msg == WM_LBUTTONDOWN)
            {
                var clientPoint = this.PointToClient(Cursor.Position);
                if (this.ClientRectangle.Contains(clientPoint) || _formRectangle.Contains(clientPoint))
                {
                    return false;
                }
                else
                {
                    this.ViewModel.SearchMode = false;
                }
            }
            // Returns false on every path, so no message is swallowed; a click outside only
            // switches search mode off.
            return false;
        }

        private void InitGridColumns(GridColumn[] columns)
        {
            _grid.Columns.Clear();
            // Percent widths share the grid width minus one pixel per column. Width 400 with 3
            // columns gives 397, and a ColumnWidth of 50 gives 397 * 50 / 100 = 198. Columns with
            // 0 keep the grid's default sizing.
            int columnWidth = _grid.Width - columns.Length;
            foreach (var gridColumn in columns)
            {
                var modelIndex = _grid.Columns.Add(gridColumn.ColumnName, gridColumn.ColumnCaption);
                if (gridColumn.ColumnWidth > 0)
                {
                    var col = _grid.Columns[modelIndex];
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    col.Width = columnWidth * gridColumn.ColumnWidth / 100;
                }
            }
        }

        private async void HandleDropDown()
        {
            // Yielding lets the DropDown event finish first, so closing the native list sticks
            // before search mode is toggled.
            await Task.Yield();
            DroppedDown = false;

            ViewModel.SearchMode = !ViewModel.SearchMode;
        }

        private void HandleMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A second left click within the system double-click time opens search mode. With
                // a 500 ms limit, clicks at 0 and 300 ms open it, while a click at 700 ms restarts
                // the timer.
                if (_swMouseClick.IsRunning && _swMouseClick.ElapsedMilliseconds <= SystemInformation.DoubleClickTime)
                {
                    ViewModel.SearchMode = true;
                    _swMouseClick.Stop();
                }
                else
                {
                    _swMouseClick.Reset();
                    _swMouseClick.Start();
                }
            }
        }

        private void HandleSearchMode(bool searchMode)
        {
            if (searchMode) 
            { 
                // The Visible checks keep the filter from being added twice or removed when it was
                // never added.
                if (!_form.Visible)
                {
                    Application.AddMessageFilter(this);

                    // An owned form stays above its owner.
                    _form.Owner = this.FindForm();
                    // The form's size is read here, so the rectangle reflects the size at the
                    // moment the form is shown.
                    _formRectangle = new Rectangle(new Point(0, this.Height), _form.Size);
                    SetFormLocation();
                    _form.Show();
                }
            }
            else
            {
                if (_form.Visible)
                {
                    Application.RemoveMessageFilter(this);
                    _form.Hide();
                }
            }
        }

        private void SelectRowBySelectedItem()
        {
            // Falls back to the first row when rows exist, or to -1, which clears the selection.
            int nextIndex = this.ViewModel.TotalItemsCount > 0 ? 0 : -1;
            var selected = ViewModel.SelectedItem;
            var selectedIndex = selected?.Index ?? nextIndex;
            SelectGridRowByIndex(selectedIndex);
        }


        private void ApplySelectedItem()
        {
            // Commits the grid's current row as the view model's selection.
            if (_grid.CurrentCell != null)
                ViewModel.SelectItemBySearchIndex(_grid.CurrentCell.RowIndex);
        }

        private bool HandleKeys(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                    // In search mode, Up moves the grid highlight and stops at row 0; otherwise it
                    // steps the view model selection without opening the form.
                    if (ViewModel.SearchMode)
                    {
                        var rowIndex = _grid.CurrentCell?.RowIndex ?? -1;
                        if (rowIndex > 0)
                            SelectGridRowByIndex(rowIndex - 1);
                    }
                    else
                        ViewModel.SelectPrevItem();

                    // Returning true stops the ComboBox from also handling the arrow.
                    return true;

                case Keys.Down:
                    if (ViewModel.SearchMode)
                    {
                        var rowIndex = _grid.CurrentCell?.RowIndex ?? -1;
                        // With no current cell the index is -1, so Down goes to row 0 when any row
                        // exists.
                        if (rowIndex < _grid.Rows.Count - 1)
                            SelectGridRowByIndex(rowIndex + 1);
                    }
                    else
                        ViewModel.SelectNextItem();

                    return true;

                // F5 opens the search form.
                case Keys.F5:
                    ViewModel.SearchMode = true;
                    return true;

                case Keys.Enter:
                    if (ViewModel.SearchMode)
                        ApplySelectedItem();
                    return true;

                case Keys.Tab:
                    if (ViewModel.SearchMode)
                        ApplySelectedItem();
                    // Returns false so Tab, after committing the row, still moves focus.
                    return false;

                case Keys.Escape:
                    ViewModel.SearchMode = false;
                    return true;
            }

            return false;
        }


        private void SetFormLocation()
        {
            // позиция формы вычисляется перед показом или при ее перемещении

            // Set location based on current control
            var formPoint = this.PointToScreen(Point.Empty);
            // The form's top-left is the screen point just under the control's bottom edge.
            formPoint.Offset(0, this.Height);
            _form.Location = formPoint;
        }

        private void SelectGridRowByIndex(int rowIndex)
        {
            if (rowIndex < 0)
            {
                // Clear selection when there are no rows.
                _grid.ClearSelection();
                return;
            }


            // Out-of-range indices are ignored, and a row that is already selected is left alone.
            if (rowIndex < _grid.Rows.Count && !_grid.Rows[rowIndex].Selected)
            {
                _grid.Rows[rowIndex].Selected = true;
                // Setting CurrentCell makes the row the one that key navigation and
                // ApplySelectedItem read.
                _grid.CurrentCell = _grid.Rows[rowIndex].Cells[0];
            }
        }

        private async void _grid_CellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            // A cache hit with a SearchItem is drawn at once; a null result shows an empty cell.
            var item = this.ViewModel.GetCachedValue(e.RowIndex, e.ColumnIndex, this.ViewModel.SearchText);
            if (item == null)
            {
                e.Value = string.Empty;
                return;
            }

            if (item.SearchItem != null)
            {
                e.Value = item.Value ?? string.Empty;
                return;
            }

            // e.Value has to be set before the first await, because the grid reads it when the
            // handler returns; a localized placeholder shows meanwhile.
            e.Value = TzLocalization.Localize("520066", new object[] { "Loading..." });
            // Once the value arrives, the cell is invalidated so the grid asks again and gets the
            // cached value. The bounds checks cover a grid that shrank while the load ran.
            item = await this.ViewModel.GetValue(e.RowIndex, e.ColumnIndex, this.ViewModel.SearchText);

            // если прилетело асинхронное значение, то нарисовать его
            if (item.SearchItem != null && _grid.Columns.Count > item.ColumnIndex && _grid.Rows.Count > item.RowIndex)
                _grid.InvalidateCell(item.ColumnIndex, item.RowIndex);
        }

        /// <summary>
        /// Sets the control's name and default size, bracketed by a layout suspend and resume.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "SearchBoxControl";
            this.Size = new Size(343, 274);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
