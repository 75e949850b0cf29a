/*
 * Draws the button part of a table button edit with its own context menu, and gives its dropdown
 * list a borderless grid look. The button shows a small arrow only while its menu holds items; a
 * left click on that arrow opens the menu below the button, and any other press is handled as a
 * normal button press. The menu's opening and closing are passed on through the button's own
 * events. The grid view is a read-only, single full-row selection list whose cells draw dotted
 * lines instead of borders, and it keeps the selected row selected when a header click sorts it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Threading;

using IxtaVik;

namespace PelriDor
{
    #region TableButtonEditButton

    /// <summary>
    /// Every item added to Items makes the arrow visible, and removing the last item hides it
    /// again.
    /// </summary>
    public class TableButtonEditButton : TzButton
    {
        #region Fields

        /// <summary>
        /// Offsets from the right edge (x) and from the vertical middle (y) that place both the
        /// arrow and its click area.
        /// </summary>
        private static int x1 = 14;
        private static int x2 = 6;
        private static int y1 = 4;
        private static int y2 = 4;

        private Padding padding = new Padding();
        private Brush brush = Brushes.Black;

        /// <summary>
        /// Delegate fields behind MenuOpening and MenuClosed; the menu handlers call them.
        /// </summary>
        private CancelEventHandler menuOpening;
        private ToolStripDropDownClosedEventHandler menuClosed;

        private TzContextMenuStrip menu;
        private bool isVisibleMenu = false;

        #endregion

        #region Events

        public event CancelEventHandler MenuOpening
        {
            add
            {
                CancelEventHandler o;
                CancelEventHandler d;
                do
                {
                    // Lock-free add: the combined delegate is stored only if the field still holds
                    // the value read, otherwise the loop reads it again and retries.
                    o = menuOpening;
                    d = (CancelEventHandler)Delegate.Combine(o, value);
                }
                while (Interlocked.CompareExchange<CancelEventHandler>(ref menuOpening, d, o) != o);
            }
            remove
            {
                CancelEventHandler o;
                CancelEventHandler d;
                do
                {
                    o = menuOpening;
                    d = (CancelEventHandler)Delegate.Remove(o, value);
                }
                while (Interlocked.CompareExchange<CancelEventHandler>(ref menuOpening, d, o) != o);
            }
        }

        public event ToolStripDropDownClosedEventHandler MenuClosed
        {
            add
            {
                ToolStripDropDownClosedEventHandler o;
                ToolStripDropDownClosedEventHandler d;
                do
                {
                    o = menuClosed;
                    d = (ToolStripDropDownClosedEventHandler)Delegate.Combine(o, value);
                }
                while (Interlocked.CompareExchange<ToolStripDropDownClosedEventHandler>(ref menuClosed, d, o) != o);
            }
            remove
            {
                ToolStripDropDownClosedEventHandler o;
                ToolStripDropDownClosedEventHandler d;
                do
                {
                    o = menuClosed;
                    d = (ToolStripDropDownClosedEventHandler)Delegate.Remove(o, value);
                }
                while (Interlocked.CompareExchange<ToolStripDropDownClosedEventHandler>(ref menuClosed, d, o) != o);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Leaves five pixels on the right for the arrow once the menu has more than one item;
        /// otherwise there is no padding.
        /// </summary>
        protected override Padding DefaultPadding
        {
            get
            {
                // Mono fragt DefaultPadding schon im Konstruktor von Control ab, bevor das Menü besteht
                if (menu != null && Items.Count > 1)
                {
                    padding.Right = 5;
                }
                else
                {
                    padding.Right = 0;
                }
                return padding;
            }
        }

        public ToolStripItemCollection Items
        {
            get
            {
                return menu.Items;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// The menu is created here, so Items must not be used before construction has finished.
        /// </summary>
        public TableButtonEditButton()
        {
            menu = new TzContextMenuStrip();
            menu.Opening += new CancelEventHandler(menu_Opening);
            menu.Closed += new ToolStripDropDownClosedEventHandler(menu_Closed);
            menu.ItemAdded += new ToolStripItemEventHandler(menu_ItemAdded);
            menu.ItemRemoved += new ToolStripItemEventHandler(menu_ItemRemoved);
            menu.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);
        }

        #endregion

        #region EVENTS

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // The click area is the arrow plus two pixels on each side; with Width 27 and Height
            // 21 a left press opens the menu when X is from 12 to 22 and Y is from 5 to 15.
            if (isVisibleMenu && mevent.Button == MouseButtons.Left && mevent.X > this.Width - x1 - 2 && mevent.X < this.Width - x2 + 2 && mevent.Y > this.Height / 2 - y1 - 2 && mevent.Y < this.Height / 2 + y2 + 2)
            {
                // The menu opens just below the button's lower edge and one pixel in from its left
                // edge.
                menu.Show(this, new Point(1, this.Height - 1));
            }
            else
            {
                base.OnMouseDown(mevent);
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            // The arrow is drawn only when the button is wider than x1 and taller than y1 + y2, so
            // it stays inside the button.
            if (isVisibleMenu && this.Width > x1 && this.Height > y1 + y2)
            {
                // Downward triangle; at Width 27 and Height 21 the points are (15,9), (20,9) and
                // (17,12).
                Point[] p = new Point[]
                {
                    new Point(this.Width - (x1 - 2), this.Height / 2 - 1),
                    new Point(this.Width - (x2 + 1), this.Height / 2 - 1),
                    new Point(this.Width - (x1 + x2) / 2, this.Height / 2 + 2)
                };
                pevent.Graphics.FillPolygon(brush, p);
            }
        }

        private void menu_Opening(object sender, CancelEventArgs e)
        {
            if (menuOpening != null)
                menuOpening(sender, e);
        }

        private void menu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (menuClosed != null)
                menuClosed(sender, e);
        }

        private void menu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Closes the menu as soon as any item is clicked.
            menu.Close(ToolStripDropDownCloseReason.ItemClicked);
        }

        private void menu_ItemRemoved(object sender, ToolStripItemEventArgs e)
        {
            if (menu.Items.Count == 0)
                isVisibleMenu = false;
        }

        private void menu_ItemAdded(object sender, ToolStripItemEventArgs e)
        {
            isVisibleMenu = true;
        }

        #endregion
    }

    #endregion

    #region TableButtonEditGridView

    /// <summary>
    /// Drop-down list whose rows cannot be edited, added, deleted or resized, with one full row
    /// selected at a time.
    /// </summary>
    public class TableButtonEditGridView : DataGridView
    {
        private TzEventLocker locker = new TzEventLocker();

        public TableButtonEditGridView()
        {
            this.RowTemplate.Height = 17;
            this.RowTemplate.ReadOnly = true;            
            this.RowTemplate.Resizable = DataGridViewTriState.False;
            this.MultiSelect = false;
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.AllowUserToResizeRows = false;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.RowHeadersVisible = false;
            this.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;            
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // The first cell of the selected row is read before the sort so that the same row can
            // be found again afterwards.
            object keyValue = null;
            if (this.SelectedRows.Count > 0 && this.Columns.Count > 0)
            {
                keyValue = this.SelectedRows[0].Cells[0].Value;
            }

            // The base call sorts the grid, which changes the order of the rows.
            base.OnColumnHeaderMouseClick(e);

            if (keyValue != null)
            {
                foreach (DataGridViewRow row in this.Rows)
                {
                    // Selects the first row whose first cell equals the saved value, placing the
                    // selected cell in the sorted column, or in the clicked column if no column is
                    // sorted.
                    if (row.Cells[0].Value.Equals(keyValue))
                    {
                        row.Cells[this.SortedColumn != null ? this.SortedColumn.Index : e.ColumnIndex].Selected = true;
                        break;
                    }
                }
            }
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            // Only data cells are drawn here; header cells, with an index of -1, keep the default
            // look.
            if (e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                // Draws everything but the border, then adds dotted lower and right lines, so
                // neighbouring cells share one line rather than two.
                e.Paint(e.CellBounds, DataGridViewPaintParts.All ^ DataGridViewPaintParts.Border); // borders off

                Pen p = new Pen(this.GridColor);
                p.DashStyle = DashStyle.Dot;

                e.Graphics.DrawLine(p, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1); // lower
                e.Graphics.DrawLine(p, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom); // right

                // Marks the cell as drawn so the grid does not paint it a second time.
                e.Handled = true;
            }

            base.OnCellPainting(e);
        }

        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            // Removes the row border as well, so only the dotted cell lines are shown.
            e.PaintParts &= ~DataGridViewPaintParts.Border;

            base.OnRowPrePaint(e);
        }
    }

    #endregion
}
