/*
 * Shows a grid above a splitter and an optional reading pane, and turns the grid's row, key and
 * mouse events into this control's own events. The constructors store their options before
 * InitControl builds the children, because InitControl reads those options. GridRatio, the grid's
 * share of the height as a percentage, is applied once a parent is set and is read back when the
 * grid is resized while the preview shows. When ConfigActive is true, the configured members are
 * loaded in OnLoad and saved in Dispose. A double-click, the Enter key and the pane's open button
 * all lead to PropertiesClicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using TelbeNix;

namespace PelvaTor
{
    [TzCustomConfigClass()]
    public class TzGridPane : UserControl
    {
        private TzDataViewGrid grid;
        private Splitter splitter;
        private TzReadingPane pane;
        private TzMenuItem mi_Preview;
        /// <summary>
        /// m_previewPane decides whether the preview menu item is created, and m_previewVisible can
        /// only change when it is true.
        /// </summary>
        private bool m_virtualMode, m_previewPane, m_previewVisible;
        private bool m_configActive = true;
        private int m_GridRatio = 50;
        private bool m_ResizeActive;
        private Control subControl;

        public event Action<CancelEventArgs> MouseDoubleClicked;

        public event NullEventHandler PropertiesClicked;

        public event RowsEventHandler RowsDeleteRequired;

        public event RowEventHandler SelectedRowChanged;

        public event NullEventHandler PreviewVisibleChanged;

        [TzConfigItem]
        public bool PreviewVisible
        {
            get { return m_previewVisible; }
            // Without a preview pane the stored flag is kept as it is. The splitter and pane are
            // still set from that flag, and PreviewVisibleChanged is still raised.
            set
            {
                if (m_previewPane)
                {
                    m_previewVisible = value;
                    mi_Preview.Checked = m_previewVisible;
                }
                splitter.Visible = m_previewVisible;
                pane.Visible = m_previewVisible;
                if (PreviewVisibleChanged != null)
                    PreviewVisibleChanged();
            }
        }

        [TzConfigItem]
        public TzDataViewGrid Grid
        {
            get { return grid; }
        }

        [TzConfigItem]
        public TzReadingPane Pane
        {
            get { return pane; }
        }

        public bool ConfigActive
        {
            get { return m_configActive; }
            set { m_configActive = value; }
        }

        [TzConfigItem]
        public int GridRatio
        {
            get { return m_GridRatio; }
            set
            {
                // A value outside 0..100, such as 120, is ignored and the previous ratio stays.
                if (value >= 0 && value <= 100)
                    m_GridRatio = value;
            }
        }
        public TzMenuItem mi_PreviewPane { get { return mi_Preview; } }

        public TzGridPane() : base()
        {
            InitializeComponent();
            InitControl();
        }

        /// <summary>
        /// The options are assigned between InitializeComponent and InitControl because InitControl
        /// reads them. The parameterless constructor leaves them false and null, so it builds a
        /// plain grid, adds no preview menu item and uses a default pane.
        /// </summary>
        public TzGridPane(bool virtualMode, bool previewPane, Control subControl) : base()
        {
            InitializeComponent();
            m_virtualMode = virtualMode;
            m_previewPane = previewPane;
            this.subControl = subControl;
            InitControl();
        }

        protected virtual void InitControl()
        {
            this.SuspendLayout();

            if (m_virtualMode)
                grid = new TzVirtualDataViewGrid();
            else
                grid = new TzDataViewGrid();
            grid.Dock = DockStyle.Fill;
            grid.Name = "Grid";
            grid.Location = new Point(0, 0);
            // This starting split is half and half. ResizeControl later replaces it with
            // GridRatio.
            grid.Size = new Size(Width, Height / 2);
            grid.ConfigActive = false;
            grid.MenuItemDeleteID = 520007;
            grid.MenuItemSortUpID = 520008;
            grid.MenuItemSortDownID = 520009;
            grid.MenuItemRemoveID = 520010;
            grid.MenuItemFieldChooserID = 520011;
            if (m_previewPane)
            {
                mi_Preview = new TzMenuItem("Preview Pane", grid_Preview);
                mi_Preview.CheckOnClick = true;
                // m_previewVisible is still false at this point, so the menu item starts
                // unchecked.
                mi_Preview.Checked = PreviewVisible;
                mi_Preview.TextID = 520013;
                grid.AddMenuItemToBottom(mi_Preview);
            }
            grid.DeleteCaptionID = 520014;
            grid.DeleteMessageID = 520015;

            splitter = new Splitter();
            splitter.Dock = DockStyle.Bottom;
            splitter.Name = "Splitter";
            splitter.Location = new Point(0, grid.Bottom);
            splitter.Size = new Size(Width, 5);
            splitter.BorderStyle = BorderStyle.FixedSingle;

            if(subControl == null)
                pane = new TzReadingPane();
            else
                pane = new TzReadingPane(subControl);
            pane.Dock = DockStyle.Bottom;
            pane.Name = "Pane";
            pane.Location = new Point(0, splitter.Bottom);
            // The pane takes whatever height is left. At the default 568 pixels that is 568 - 284
            // - 5 = 279.
            pane.Size = new Size(Width, Height - grid.Height - splitter.Height);
            pane.ButtonOpenID = 26900;
            pane.IsButtonVisible = true;
            pane.ConfigActive = false;

            grid.SelectedIndexChanged += new RowEventHandler(grid_SelectedIndexChanged);
            grid.MouseDoubleClicked += new EventHandler(grid_MouseDoubleClicked);
            grid.BeforeRowsDeleted += new RowsBeforeEventHandler(grid_BeforeRowDeleted);
            grid.KeyDown += new KeyEventHandler(grid_KeyDown);
            grid.SizeChanged += new EventHandler(grid_SizeChanged);
            pane.OpenButtonClicked += new EventHandler(pane_OpenButtonClicked);

            // WinForms docks the last added control first, so the pane takes the bottom edge, the
            // splitter sits above it and the grid fills the rest.
            this.Controls.Add(grid);
            this.Controls.Add(splitter);
            this.Controls.Add(pane);
            this.ResumeLayout(true);
        }

        protected virtual void DoneControl()
        {
            // Removing a new delegate for the same method and instance matches the one that was
            // added, so each handler is actually detached.
            if (grid != null)
            {
                grid.SelectedIndexChanged -= new RowEventHandler(grid_SelectedIndexChanged);
                grid.MouseDoubleClicked -= new EventHandler(grid_MouseDoubleClicked);
                grid.BeforeRowsDeleted -= new RowsBeforeEventHandler(grid_BeforeRowDeleted);
                grid.KeyDown -= new KeyEventHandler(grid_KeyDown);
                grid.SizeChanged -= new EventHandler(grid_SizeChanged);
                grid.Dispose();
                grid = null;
            }
            if (pane != null)
            {
                pane.OpenButtonClicked -= new EventHandler(pane_OpenButtonClicked);
                pane.Dispose();
                pane = null;
            }
        }

        protected virtual void OnPropertiesClicked()
        {
            if (PropertiesClicked != null)
                PropertiesClicked();
        }

        protected virtual void OnSelectedRowChanged(TzRow row)
        {
            if (SelectedRowChanged != null)
                SelectedRowChanged(row);
        }

        protected virtual void OnRowDeleteRequired(TzRow[] rows)
        {
            if (RowsDeleteRequired != null)
                RowsDeleteRequired(rows);
        }

        private void ResizeControl()
        {
            this.SuspendLayout();
            grid.Location = new Point(0, 0);
            // Integer arithmetic truncates the result. For example, a ratio of 30 and a height of
            // 568 gives 17040 / 100 = 170 pixels of grid.
            grid.Size = new Size(Width, GridRatio * Height / 100);
            splitter.Location = new Point(0, grid.Bottom);
            splitter.Size = new Size(Width, 5);
            pane.Location = new Point(0, splitter.Bottom);
            pane.Size = new Size(Width, Height - grid.Height - splitter.Height);
            this.ResumeLayout(true);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Loading runs before base.OnLoad, so the saved values are in place before Load
            // subscribers run.
            if (ConfigActive)
                TzConfigManager.Instance.LoadItem(this);
            base.OnLoad(e);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null)
                ResizeControl();
            // The flag is set only after the resize, so the grid size change caused by the first
            // resize does not feed back into m_GridRatio.
            m_ResizeActive = Parent != null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Saving happens before DoneControl because the grid and pane are configured items
                // that DoneControl disposes and sets to null.
                if (ConfigActive)
                    TzConfigManager.Instance.SaveItem(this);
                DoneControl();
            }
            base.Dispose(disposing);
        }

        private void grid_SelectedIndexChanged(TzRow row)
        {
            this.OnSelectedRowChanged(row);
        }

        private void grid_SizeChanged(object sender, EventArgs e)
        {
            // The ratio is only learned while the preview shows, because a hidden pane lets the
            // grid grow toward the full height. For example, a 200-pixel grid in a 568-pixel
            // control gives 20000 / 568 = 35.
            if(m_ResizeActive && PreviewVisible && Height > 0)
                m_GridRatio = grid.Height * 100 / Height;
        }

        private void grid_Preview(object sender, EventArgs args)
        {
            // CheckOnClick has already toggled the item by the time this runs, so the new check
            // state is passed through to PreviewVisible.
            PreviewVisible = mi_Preview.Checked;
        }

        private void grid_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter acts like a double-click, but subscribers get no chance to cancel it.
            if (e.KeyCode == Keys.Return)
                OnPropertiesClicked();
        }

        private void grid_MouseDoubleClicked(object sender, EventArgs e)
        {
            // A subscriber can set Cancel to stop PropertiesClicked from being raised.
            var args = new CancelEventArgs();
            MouseDoubleClicked?.Invoke(args);
            if (args.Cancel)
                return;

            this.OnPropertiesClicked();
        }

        private void grid_BeforeRowDeleted(GridRowsEventArgs args, TzRow[] rows)
        {
            // The grid's own deletion is always cancelled, and the rows are handed to
            // RowsDeleteRequired so the owner decides what to remove.
            args.Cancel = true;
            OnRowDeleteRequired(rows);
        }

        private void pane_OpenButtonClicked(object sender, EventArgs e)
        {
            this.OnPropertiesClicked();
        }

        /// <summary>
        /// InitControl uses this 832 by 568 size to compute the children's first sizes.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "TzGridPane";
            this.Size = new System.Drawing.Size(832, 568);
        }
    }
}
