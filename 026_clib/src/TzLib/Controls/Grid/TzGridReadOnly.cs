using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using IxtaVik;
using SortOrder = System.Windows.Forms.SortOrder;

namespace PelriDor
{
  /// <summary>
  /// Grid control whose layout, selection and editing are keyed by view position and column name.
  /// Column names must be unique, because CheckColumnsLeftRight fills ht_ColumnsLeft with
  /// Dictionary.Add, which throws on a duplicate key.
  /// </summary>
  [TzCustomConfigClass]
  public class TzGridReadOnly:UserControl
	{
    #region Properties
    #region Public
    /// <summary>
    /// Returns the table's DefaultView, so the sort and RowFilter set by this grid live on the
    /// table's shared default view. Every row index in this class is a position in that filtered,
    /// sorted view, not an index into dt.Rows.
    /// </summary>
    public DataView DataSource
    {
      get
      {
        if (dt != null)
          return dt.DefaultView;
        return null;
      }
    }
    /// <summary>
    /// Counts only the rows that pass the current RowFilter, and returns 0 while no table is set.
    /// Scrolling, selection bounds and key navigation all use this count.
    /// </summary>
    public int DataSourceRowsCount
    {
      get
      {
        if (DataSource != null)
          return DataSource.Count;
        return 0;
      }
    }
    /// <summary>
    /// Holds selected view positions; -1 means the filter row. Entry 0 is treated as the current
    /// row by the editor, the arrow keys and info_ValueChanged, so its order matters.
    /// </summary>
    private List<int> selectedRowIndexes = new List<int>();
    /// <summary>
    /// Returns the live list itself, so callers can change the selection directly; such changes
    /// raise no SelectedIndexChanged and are not redrawn until the next EndUpdate.
    /// </summary>
    public List<int> SelectedRowIndexes
    {
      get { return selectedRowIndexes; }
    }
    #endregion
    #region Private
		private Color unFocusedSelectedColor = Color.WhiteSmoke;
		private Color lineColor = Color.LightGray;
    private Color columnBackColor = Color.LightGray;
    /// <summary>
    /// Colour restored by OnEnter; selectedRowColor is switched between this value and
    /// UnFocusedSelectedColor as focus enters and leaves.
    /// </summary>
    private Color defSelectedRowColor = Color.Blue;
    private Color selectedRowColor = Color.Blue;
    private DashStyle dashStyle = DashStyle.Dot;
    #endregion
    #endregion

		#region Program Executing, Paint, SetVisual, etc.

    /// <summary>
    /// Raises SelectedIndexChanged with a null sender, so handlers cannot rely on the sender to
    /// find the grid.
    /// </summary>
    public virtual void OnSelectedIndexChanged()
    {
      if (SelectedIndexChanged != null)
        SelectedIndexChanged.Invoke(null, EventArgs.Empty);
    }
    /// <summary>
    /// Selects a view position and scrolls it into view. With no rows, only -1 (the filter row)
    /// gets through, and an index past the end returns at once. An index that is already selected
    /// is ignored unless toClear is set. toClear empties the list first; toSelect false only
    /// scrolls, which the arrow keys use before they change entry 0 themselves.
    /// </summary>
    public void SelectRow(int index, bool toClear, bool toSelect = true)
    {
      if (DataSourceRowsCount == 0 && index != -1)
        return;
      if (index >= DataSourceRowsCount || (SelectedRowIndexes.Contains(index) && !toClear))
        return;
      BeginUpdate();
      if (toClear)
        SelectedRowIndexes.Clear();
      if (toSelect)
      {
        SelectedRowIndexes.Add(index);
        OnSelectedIndexChanged();
      }
      // Scrolls only when the row lies outside the range
      // _firstVisibleRowIndex.._lastVisibleRowIndex. Example: rows 10..29 are visible. Index 5 is
      // above the scroll value, so Value += 5-10 and row 5 becomes the top row. Index 35 gives
      // Value += 35-29 = 6, so row 35 becomes the bottom row. The scrollbar's ValueChanged handler
      // then recomputes the visible range inside this update.
      if ((_firstVisibleRowIndex > index && index != -1) || _lastVisibleRowIndex < index)
      {
        if (index < vScrollBar.Value)
          vScrollBar.Value += index - _firstVisibleRowIndex;
        else
          vScrollBar.Value += index - _lastVisibleRowIndex;
      }
      EndUpdate();
    }
    
    /// <summary>
    /// Looks up a row of the whole table, ignoring the view filter, by the id column given to
    /// SetDataSource. value must not be null because ToString is called on it. Zero matches and
    /// more than one match both return null.
    /// </summary>
    public DataRow GetDataRowByID(object value)
    {
      if (dataSouceIdColumnName == string.Empty)
        return null;
      if (dt == null)
        return null;
      // Single quotes are doubled so the value stays inside the quoted literal of the Select
      // expression; O'Neil becomes 'O''Neil'.
      DataRow[] drs = dt.Select(dataSouceIdColumnName + "='" + value.ToString().Replace("'", "''") + "'");
      if (drs.Length != 1)
        return null;
      else
        return (DataRow)drs.GetValue(0);
    }
    /// <summary>
    /// Maps a view position to its underlying DataRow. -1 (the filter row) and positions past the
    /// end give null; a table must be set, because DataSource is dereferenced.
    /// </summary>
    public DataRow GetRowByIndex(int index)
    {
      if (index == -1)
        return null;
      if (index >= DataSource.Count)
        return null;
      return DataSource[index].Row;
    }
    /// <summary>
    /// Name of the helper column that SetDataSource and Grid_Sorted add to the table. The view is
    /// sorted by this copy rather than by the displayed column.
    /// </summary>
    protected string ColumnSortName
    {
      get { return "SORT_ORDER"; }
    }
    /// <summary>
    /// Replaces the table. It closes any open editor without refocusing the grid, clears the
    /// selection, carries the old view's sort over, re-creates the helper sort column, and finally
    /// either reapplies the column filters or relays out the rows.
    /// </summary>
    public void SetDataSource(string id, DataTable dt)
    {
      ControlLostFocus(true);
      SelectedRowIndexes.Clear();

      // The sort string is read before the table is swapped, so a sort that was active on the
      // previous view survives the reload.
      string sort = DataSource != null ? DataSource.Sort : String.Empty;

      // On the first load there is no old view, so the first column with a SortType set supplies
      // the sort; for a descending column this yields "SORT_ORDER DESC".
      if (DataSource == null)
      {
        foreach (TzColumnReadOnly c in Columns)
        {
          if (c.SortType != System.Windows.Forms.SortOrder.None)
          {
            sort = ColumnSortName + (c.SortType == SortOrder.Ascending ? " ASC" : " DESC");
            break;
          }
        }
      }

      this.dt = dt;
      dataSouceIdColumnName = id;

      if (this.dt != null && sort != string.Empty)
      {
        string s = string.Empty;
        // The helper column is built from the first sorted column, and only when the new table
        // actually contains a column of that name.
        foreach (TzColumnReadOnly c in Columns)
          if (c.SortType != System.Windows.Forms.SortOrder.None)
          {
            s = c.Name;
            break;
          }

        if (s != string.Empty && this.dt.Columns.Contains(s))
        {
          // Clears the view sort before the helper column is removed and re-added, so the view
          // does not refer to a column that is being replaced.
          DataSource.Sort = string.Empty;
          if (this.dt.Columns.Contains(ColumnSortName))
            dt.Columns.Remove(ColumnSortName);
          // The helper copy takes the source column's type and default value, so sorting compares
          // values of the same type and new rows get the same default.
          this.dt.Columns.Add(ColumnSortName, this.dt.Columns[s].DataType);
          this.dt.Columns[ColumnSortName].DefaultValue = this.dt.Columns[s].DefaultValue;
          // Values are copied row by row, so the helper column is a snapshot; edits made later to
          // the source column do not reach it until Grid_Sorted rebuilds it.
          for (int i = 0; i < this.dt.Rows.Count; i++)
            this.dt.Rows[i][ColumnSortName] = this.dt.Rows[i][s];
        }
      }
      // The sort passes through the overridable OnDataSourceSort so that derived grids can rewrite
      // the sort expression.
      if (sort != string.Empty && DataSource != null)
        DataSource.Sort = OnDataSourceSort(sort);

      // OnSetFilter also redraws and raises RowsCountChanged. Without filters, Rows_CountChanged
      // does the vertical relayout and raises the same event.
      if (IsFiltered)
        OnSetFilter();
      else
        Rows_CountChanged();
    }
    /// <summary>
    /// For overriding in derived class
    /// </summary>
    /// <param name="sort"></param>
    /// <returns></returns>
    protected virtual string OnDataSourceSort(string sort)
    {
      return sort;
    }
    /// <summary>
    /// Loads the table, then selects the single row whose id column equals value. When no single
    /// match is found, the selection is left empty.
    /// </summary>
    public void SetDataSource(string id, DataTable dt, object value)
    {
      SetDataSource(id, dt);

      if (value != null && DataSource != null && id != String.Empty)
      {
        // The caller's RowFilter is saved and restored around the temporary id filter, so the
        // user's filtering is unchanged once the match is found.
        string s = DataSource.RowFilter;
        DataSource.RowFilter = id + " ='" + value.ToString().Replace("'", "''") + "'";
        DataRowView drv = null;
        // Only an exact single match is used; zero or several matching rows leave drv null and
        // nothing is selected.
        if (DataSource.Count == 1)
          drv = DataSource[0];
        DataSource.RowFilter = s;

        int index = 0;
        bool founded = false;
        if (drv != null)
        {
          // After the filter is restored, the view is walked to turn the matched row into its
          // position under the current sort and filter; index counts the rows passed before it.
          foreach (object o in DataSource)
          {
            if (o as DataRowView == drv)
            {
              founded = true;
              break;
            }
            index++;
          }
        }
        // The selection is cleared even when the row is not found. Only a found row raises
        // SelectedIndexChanged and relayouts the rows so that it scrolls into view.
        SelectedRowIndexes.Clear();
        if (founded)
        {
          SelectedRowIndexes.Add(index);
          OnSelectedIndexChanged();
          Rows_CountChanged();
        }
      }
    }

    /// <summary>
    /// Created lazily by the GridDraw getter and bound to the form found at that moment. It holds
    /// the floating column image and the arrow form used while columns are dragged.
    /// </summary>
    TzGridDrawReadOnly _gridDraw = null;
    TzGridDrawReadOnly GridDraw
    {
      get
      {
        if (_gridDraw == null)
          _gridDraw = new TzGridDrawReadOnly(this.FindForm(), this);
        return _gridDraw;
      }
    }
    /// <summary>
    /// Hides the base ClientRectangle inside this class. The returned area excludes the border and
    /// both scrollbars; OnResizeCore and hScrollBar_VisibleChanged maintain it, and all drawing and
    /// hit testing use it.
    /// </summary>
    private new Rectangle ClientRectangle
    {
      get { return clientRectangle; }
    }
    /// <summary>
    /// ResizeRedraw is off because OnResize rebuilds the bitmap and redraws by itself. User
    /// painting with double buffering leaves all painting to the overrides in this class.
    /// </summary>
    public TzGridReadOnly()
    {
      SetStyle(ControlStyles.ResizeRedraw, false);
      SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
      InitControl();
    }
    /// <summary>
    /// A hidden column takes zero width in layout sums, so it sits at the same x as the next
    /// column.
    /// </summary>
    private int GetColumnVisibleWidth(TzColumnReadOnly column)
    {
      if (column.Visible == true) return column.Width;
      else return 0;
    }
    /// <summary>
    /// Draws the resize splitter straight onto the window, not into the bitmap. The first call
    /// opens a window Graphics and snapshots the bitmap; each later call paints the snapshot back
    /// to erase the previous line before drawing the new one at x = left.
    /// </summary>
    private void DrawLines(bool isFirst, int left)
    {
      if (t_graphics != null && t_bitmap != null)
      {
        if (isFirst)
        {
          t_control_graphics = Graphics.FromHwnd(this.Handle);
          t_saveBitmap = new Bitmap(t_bitmap);

        }
        else
          t_control_graphics.DrawImageUnscaled(t_saveBitmap, ClientRectangle);

        t_control_graphics.DrawLine(Pens[Color.DarkGray], left, 1, left, this.Height - 2);
      }
    }
    /// <summary>
    /// Renders the whole grid into t_bitmap: background first, then the rows (only when there are
    /// columns), then the header. It then pushes the result to the screen through
    /// InvokePaintBackground with a Graphics made by CreateGraphics. Nothing happens while the
    /// control is hidden or being disposed.
    /// </summary>
    private void Draw()
    {
      if (Visible == true && t_graphics != null && !isDisposing)
      {
        if (Enabled)
          t_graphics.FillRectangle(Brushes[BackColor], 0, 0, t_bitmap.Width, t_bitmap.Height);
        else
          t_graphics.FillRectangle(Brushes[SystemColors.ControlLight], 0, 0, t_bitmap.Width, t_bitmap.Height);

        if (Columns.Count > 0)
          DrawRows();
        DrawColumns();
        using (Graphics g = this.CreateGraphics())
          InvokePaintBackground(this, new PaintEventArgs(g, ClientRectangle));

      }
    }
    /// <summary>
    /// Performs all on-screen painting by copying the bitmap to the inner client area. FixedSingle
    /// gives a dark grey outline. Fixed3D draws grey on the top and left and white on the right and
    /// bottom, so the control looks sunken.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs pevent)
    {
      if (isDisposing)
        return;
      Graphics gr = pevent.Graphics;
      gr.DrawImageUnscaled(t_bitmap, ClientRectangle);

      if (BorderStyle == BorderStyle.FixedSingle)
      {
        Pen p = Pens[Color.DarkGray];
        gr.DrawLine(p, 0, 0, this.Width, 0);
        gr.DrawLine(p, 0, 0, 0, this.Height);
        gr.DrawLine(p, this.Width - 1, this.Height, this.Width - 1, 0);
        gr.DrawLine(p, this.Width, this.Height - 1, 0, this.Height - 1);
      }
      else if (BorderStyle == BorderStyle.Fixed3D)
      {
        Pen p = Pens[Color.Gray];
        gr.DrawLine(p, 0, 0, this.Width, 0);
        gr.DrawLine(p, 0, 0, 0, this.Height);

        p = Pens[Color.White];
        gr.DrawLine(p, this.Width - 1, this.Height, this.Width - 1, 0);
        gr.DrawLine(p, this.Width, this.Height - 1, 0, this.Height - 1);

      }
    }
    /// <summary>
    /// The header strip sits at y 0, or one row lower when the filter row is shown. Each visible
    /// column is drawn inset by 2 px on the left and 1 px on the right, top and bottom, which
    /// leaves room for the raised separators that DrawColumn draws.
    /// </summary>
    private void DrawColumns()
    {
      t_rect.Width = ClientRectangle.Width;
      t_rect.Height = DefaultRowHeight;
      t_rect.X = 0;
      t_rect.Y = CanSearch ? DefaultRowHeight : 0;

      Pen p = Pens[LineColor, DashStyle];

      t_graphics.FillRectangle(Brushes[ColumnBackColor], t_rect);
      if (Columns.Count > 0)
      {
        t_rect.Height = t_rect.Height - 2;
        t_rect.Y += 1;
        for (int i = 0; i < Columns.Count; i++)
        {
          TzColumnReadOnly column = Columns[i];
          if (column.Visible == true)
          {
            t_rect.X = ht_ColumnsLeft[column.Name] + 2;
            t_rect.Width = column.Width - 3;
            DrawColumn(t_graphics, t_rect, column);
          }
        }
      }
      // Solid line at y = DefaultRowHeight. Without a filter row this is the bottom of the header;
      // with one, it separates the filter row from the header.
      p = Pens[Color.DarkGray, DashStyle.Solid];
      int lineY = DefaultRowHeight;
      int lineX1 = 0;
      int lineX2 = this.Width;
      t_graphics.DrawLine(p, lineX1, lineY, lineX2, lineY);
    }
    /// <summary>
    /// Aligns the caption: right-aligned columns go far, while centred columns and check box or
    /// radio button editors are centred. It then draws a grey and a white vertical line as the
    /// raised column separator.
    /// </summary>
    private void DrawColumn(Graphics g, Rectangle rect, TzColumnReadOnly column)
    {
      string caption = column.Caption;
      if (column.TextAlign == HorizontalAlignment.Right)
      {
        t_StrFormat.Alignment = StringAlignment.Far;
      }
      else if (column.TextAlign == HorizontalAlignment.Center || column.EditControl.GetType() == typeof(TzGridCheckBox) || column.EditControl.GetType() == typeof(TzGridRadioButton))
      {
        t_StrFormat.Alignment = StringAlignment.Center;
      }
      else
        t_StrFormat.Alignment = StringAlignment.Near;

      g.DrawLine(Pens[Color.Gray], rect.Right + 1, rect.Top + 2, rect.Right + 1, rect.Bottom - 2);
      g.DrawLine(Pens[Color.White], rect.Right + 2, rect.Y + 2, rect.Right + 2, rect.Bottom - 2);

      rect.X += 2;
      rect.Width -= 4;

      // A sorted column reserves a square at the right for the arrow, but only when the caption
      // area is wider than one row height; narrower columns show only the caption. Example with
      // row height 17 and column width 100: the area is 93 px, the caption gets 78 px, and the
      // arrow gets a 15x15 box that ends 2 px inside the column.
      if (column.SortType != System.Windows.Forms.SortOrder.None)
      {
        if (rect.Width > DefaultRowHeight)
        {
          int h = DefaultRowHeight;
          rect.Width -= h;
          rect.Width += 2;
          if (rect.Width > 0)
            g.DrawString(caption, this.Font, Brushes[Color.Black], rect, t_StrFormat);

          rect.Width += h - 1;

          rect.X = rect.Right - DefaultRowHeight + 2;
          rect.Height = DefaultRowHeight - 2;
          rect.Width = DefaultRowHeight - 2;
          if (column.SortType == SortOrder.Ascending)
            DrawSortUp(g, rect);
          else
            DrawSortDown(g, rect);
        }
        else
          g.DrawString(caption, Font, Brushes[Color.Black], rect, t_StrFormat);
      }
      else
        g.DrawString(caption, Font, Brushes[Color.Black], rect, t_StrFormat);
    }
    /// <summary>
    /// Up arrow inset 4 px: the left edge is dark grey, the right edge and base are white, which
    /// gives a bevelled look on the header colour.
    /// </summary>
    private void DrawSortUp(Graphics g, Rectangle rect)
    {
      g.FillRectangle(Brushes[ColumnBackColor], rect);
      g.DrawLine(Pens[Color.DarkGray], rect.Left + 4, rect.Bottom - 4, rect.Left + rect.Width / 2, rect.Top + 4);
      Pen _pen = Pens[Color.White];
      g.DrawLine(_pen, rect.Right - 4, rect.Bottom - 4, rect.Left + rect.Width / 2, rect.Top + 4);
      g.DrawLine(_pen, rect.Left + 4, rect.Bottom - 4, rect.Right - 4, rect.Bottom - 4);
    }
    /// <summary>
    /// Down arrow inset 5 px: the top edge and left side are dark grey, the right side is white.
    /// </summary>
    private void DrawSortDown(Graphics g, Rectangle rect)
    {
      g.FillRectangle(Brushes[ColumnBackColor], rect);
      g.DrawLine(Pens[Color.White], rect.Right - 5, rect.Top + 5, rect.Left + rect.Width / 2, rect.Bottom - 5);
      Pen _pen = Pens[Color.DarkGray];
      g.DrawLine(_pen, rect.Right - 5, rect.Top + 5, rect.Left + 5, rect.Top + 5);
      g.DrawLine(_pen, rect.Left + 5, rect.Top + 5, rect.Left + rect.Width / 2, rect.Bottom - 5);
    }
    /// <summary>
    /// Finds the columns that are at least partly on screen, draws the filter row and the visible
    /// data rows, then adds grid lines through the empty area below the data.
    /// </summary>
    private void DrawRows()
    {
      int NFColumn = 0;
      int NLColumn = -1;
      // NFColumn is the first column whose right edge is past x 0, and NLColumn is the last one
      // that starts before the client width. Example: widths 100, 100, 100 scrolled by 150 give
      // lefts -150, -50 and 50. With a client width of 80, NFColumn is 1 and NLColumn is 2.
      if (Columns.Count > 0)
      {
        while (NFColumn < Columns.Count && ht_ColumnsLeft[Columns[NFColumn].Name] + Columns[NFColumn].Width <= 0)
          NFColumn++;
        NLColumn = Columns.Count - 1;
        while (ht_ColumnsLeft[Columns[NLColumn].Name] >= ClientRectangle.Width && NLColumn > -1)
          NLColumn--;
      }
      t_rect.Width = ClientRectangle.Width;
      t_rect.Height = DefaultRowHeight - 1;
      t_rect.X = 0;

      if (CanSearch)
      {
        // y -1 plus the +1 in DrawRowSearch puts the filter row at the top of the client area.
        t_rect.Y = -1;
        DrawRowSearch(t_graphics, t_rect, NFColumn, NLColumn);
      }

      int startY = RowsTop;
      for (int i = _firstVisibleRowIndex; i <= _lastVisibleRowIndex; i++)
      {
        t_rect.Y = startY;
        DrawRow(t_graphics, t_rect, i, NFColumn, NLColumn);
        startY += DefaultRowHeight;
      }
      // Horizontal lines continue one row height apart down to the bottom of the client area, even
      // below the last data row, so an empty grid still shows ruling.
      Pen p = Pens[LineColor, DashStyle];
      int lineX1 = 0;
      int lineX2 = this.Width;
      int lineY = RowsTop + DefaultRowHeight;
      Graphics g = t_graphics;
      while (lineY < ClientRectangle.Height)
      {
        g.DrawLine(p, lineX1, lineY, lineX2, lineY);
        lineY += this.DefaultRowHeight;
      }

      // startY now lies just past the last drawn row. Column dividers are extended from there to
      // the bottom, so empty space keeps its columns. This loop consumes NFColumn.
      startY++;
      if (clientRectangle.Height > startY)
      {
        while (NFColumn <= NLColumn)
        {
          int x = columnRight(Columns[NFColumn]);
          g.DrawLine(p, x, startY, x, clientRectangle.Height);
          NFColumn++;
        }
      }
      // With a filter row, a solid line at RowsTop separates the header from the data rows;
      // without one, DrawColumns' line already lies at the same y.
      if (CanSearch)
      {
        p = Pens[Color.DarkGray, DashStyle.Solid];
        lineY = RowsTop;
        lineX1 = 0;
        lineX2 = this.Width;
        g.DrawLine(p, lineX1, lineY, lineX2, lineY);
      }
    }
    
    /// <summary>
    /// Raised with a fresh TzRowReadOnly wrapper before each row is painted and before an editor
    /// opens on a click. Handlers style that wrapper (colours, cell visibility, enabled state);
    /// nothing persists between calls.
    /// </summary>
    public event RowReadOnlyEventHandler DrawRowEvent;
    protected virtual void OnDrawRow(TzRowReadOnly row)
    {
      if (DrawRowEvent != null)
        DrawRowEvent.Invoke(row);
    }
    /// <summary>
    /// Draws the filter row. With no active filter and no open editor, it shows a blue localized
    /// hint; otherwise it draws column dividers from y 0 to one row height. Each column wider than
    /// 3 px then shows its current filter through searchControl.
    /// </summary>
    private void DrawRowSearch(Graphics g, Rectangle rect, int NFColumn, int NLColumn)
    {
      rect.Y += 1;
      Color searchRowColor = this.BackColor;
      Color foreColor = this.ForeColor;
      g.FillRectangle(Brushes[searchRowColor], rect);

      if (!IsFiltered && !IsEditing)
      {
        RectangleF r = new RectangleF(rect.Location, rect.Size);
        r.Offset(2, 0);
        StringFormat sf = new StringFormat();
        sf.Alignment = StringAlignment.Near;
        sf.LineAlignment = StringAlignment.Center;
        g.DrawString(TzLocalization.CreateText(520097, "Click here to set filter...", new object[0]), Font, new SolidBrush(Color.Blue), r, sf);
      }
      else
      {
        Pen p = Pens[LineColor, DashStyle];
        int lineY1 = 0;
        int lineY2 = DefaultRowHeight - 1;
        for (int i = NFColumn; i <= NLColumn; i++)
        {
          int lineX = columnRight(Columns[i]);
          g.DrawLine(p, lineX, lineY1, lineX, lineY2);
        }
      }
      for (int i = NFColumn; i <= NLColumn; i++)
      {
        TzColumnReadOnly currentColumn = Columns[i];
        object o = currentColumn.Filter;
        if (GetColumnVisibleWidth(currentColumn) > 3)
        {
          rect.X = ht_ColumnsLeft[currentColumn.Name] + 2;
          rect.Width = currentColumn.Width - 2;
          // Boolean-style editors draw their filter state graphically through searchControl.Draw;
          // every other column shows the filter's text from TextValue.
          if (currentColumn.EditControl.GetType() == typeof(TzGridCheckBox) || currentColumn.EditControl.GetType() == typeof(TzGridRadioButton) || currentColumn.EditControl.GetType() == typeof(TzGridBooleanPictureButton))
            searchControl.Draw(g, rect, o, Font, foreColor, searchRowColor, true);
          else
          {
            string stringValue = searchControl.TextValue(o);
            DrawText(g, foreColor, rect, stringValue, Font, currentColumn.TextAlign, searchRowColor);
          }
        }
      }
    }
    /// <summary>
    /// Paints one data row. It returns quietly when the view has fewer rows than rowIndex, which
    /// can happen after a filter or delete until the visible range is recomputed.
    /// </summary>
    private void DrawRow(Graphics g, Rectangle rect, int rowIndex, int NFColumn, int NLColumn)
    {
      if (DataSource.Count <= rowIndex) return;
      rect.Y += 1;
      TzRowReadOnly row = new TzRowReadOnly(DataSource[rowIndex]);
      OnDrawRow(row);

      bool isSelectedRow = SelectedRowIndexes.Contains(rowIndex);
      // Colour precedence: selection colour first, then the colour a DrawRowEvent handler set on
      // the row, then the grid's BackColor. A disabled grid overrides both back and fore colour
      // below.
      Color rowBackColor = isSelectedRow ? SelectedRowColor : row.BackColor != Color.Empty ? row.BackColor : this.BackColor;
      Color rowForeColor = isSelectedRow ? Color.White : this.ForeColor;

      if (!Enabled)
      {
        rowForeColor = ForeColor;
        rowBackColor = SystemColors.ControlLight;
      }
      g.FillRectangle(Brushes[rowBackColor], rect);

      Pen p = Pens[LineColor, DashStyle];
      int lineY1 = 0;
      int lineY2 = DefaultRowHeight - 1;

      lineY1 = rect.Top + 1;
      lineY2 = lineY1 + DefaultRowHeight;

      for (int i = NFColumn; i <= NLColumn; i++)
      {
        int lineX = columnRight(Columns[i]);
        g.DrawLine(p, lineX, lineY1, lineX, lineY2);
      }
      // Each visible column gets a cell inset 1 px from its left divider. A cell hidden by a
      // DrawRowEvent handler is skipped, so only the row background shows there.
      for (int i = NFColumn; i <= NLColumn; i++)
      {
        TzColumnReadOnly currentColumn = Columns[i];
        if (currentColumn.Visible == false)
          continue;

        rect.X = ht_ColumnsLeft[currentColumn.Name] + 1;
        rect.Width = currentColumn.Width - 1;
        IControlsInfo info = this.info(currentColumn.Name);
        if (row[currentColumn.Name].Visible)
        {
          // A cell's own fore colour applies only to unselected rows. A disabled row greys the
          // text in two shades, one for selected and one for unselected rows.
          Color columnForeColor = isSelectedRow || row[currentColumn.Name].ForeColor == Color.Empty ? rowForeColor : row[currentColumn.Name].ForeColor;
          if (!row.Enabled)
          {
            columnForeColor = isSelectedRow ? Color.DarkGray : Color.LightGray;
          }

          object value = (DataSourceRowsCount > rowIndex) ? DataSource[rowIndex][Columns[i].Name] : null;
          // Editors that do their own drawing get null instead of the value when the column is 4
          // px or narrower, except for bool values. Default-drawn cells get empty text at that
          // width.
          if (!info.IsDefaultDrawing)
          {
            object val = null;
            if (currentColumn.Width > 4 || (value != null && value.GetType() == typeof(bool)))
              val = value;
            info.Draw(g, rect, val, Font, columnForeColor, rowBackColor, currentColumn.AllowEdit);
          }
          else
          {
            string stringValue = string.Empty;
            if (currentColumn.Width > 4)
              stringValue = info.TextValue(value);
            Font font = Font;
            DrawText(g, columnForeColor, rect, stringValue, font, currentColumn.TextAlign, rowBackColor);
          }
        }
      }
    }
    /// <summary>
    /// Draws one cell's text. Background is filled only when it differs from BackColor, because the
    /// bitmap was already cleared to BackColor. The text box is inset 3 px on each side, raised 2
    /// px and bottom-aligned. t_StrFormat is shared with DrawColumn, so the alignments set here
    /// stay on it for later draws.
    /// </summary>
    private void DrawText(Graphics g, Color foreColor, Rectangle rect, string value, Font font, HorizontalAlignment alignment, Color backColor)
    {
      if (alignment == HorizontalAlignment.Left)
        t_StrFormat.Alignment = StringAlignment.Near;
      else if (alignment == HorizontalAlignment.Center)
        t_StrFormat.Alignment = StringAlignment.Center;
      else if (alignment == HorizontalAlignment.Right)
        t_StrFormat.Alignment = StringAlignment.Far;
      if (backColor != BackColor)
        g.FillRectangle(Brushes[backColor], rect);

      rect.Width -= 6;
      rect.X += 3;
      rect.Y -= 2;
      t_StrFormat.LineAlignment = StringAlignment.Far;
      // Newlines become spaces because the shared format is NoWrap and shows a single line.
      if (value.IndexOf('\n') > -1)
        value = value.Replace('\n', ' ');
      g.DrawString(value, font, Brushes[foreColor], rect, t_StrFormat);
    }
    private void itemDelete_OnItemClick(object sender, EventArgs e)
    {
      RemoveRows();
    }
    /// <summary>
    /// Copies the formatted value of the cell under the last right or left click. It needs exactly
    /// one selected row and a column under the pointer; empty text clears the clipboard instead.
    /// </summary>
    private void itemCopyCellValue_OnItemClick(object sender, EventArgs e)
    {
      if (SelectedRowIndexes.Count != 1)
        return;
      if (ColumnCurrentActive == null)
        return;
      object o = DataSource[SelectedRowIndexes[0]][ColumnCurrentActive.Name];

      IControlsInfo info = ((IControlsInfo)ColumnCurrentActive.EditControl);
      string stTextValue = info.TextValue(o);
      if (stTextValue != null && stTextValue != string.Empty)
        Clipboard.SetText(stTextValue);
      else
        Clipboard.Clear();
    }
    #region Delete
    #region ShowDeleteMessage
    public event GridDeleteMessageEventHandler ShowDeleteMessage;
    /// <summary>
    /// Raises ShowDeleteMessage first, so handlers can change args.message and args.caption before
    /// the OK/Cancel box shows them. Returns true only on OK, and refocuses the grid in that case.
    /// </summary>
    public virtual bool OnShowDeleteMessage(GridDeleteMessageEventArgs args)
    {
      if (ShowDeleteMessage != null)
        ShowDeleteMessage.Invoke(args);
      if (MessageBox.Show(this, args.message, args.caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
      {
        if (!Focused)
          Focus();
        return true;
      }
      return false;
    }
    /// <summary>
    /// With ConfirmDelete off, deletion goes ahead with no dialog.
    /// </summary>
    private bool toDeleteRow()
    {
      if (!ConfirmDelete)
        return true;
      GridDeleteMessageEventArgs args = new GridDeleteMessageEventArgs(DeleteCaption, DeleteMessage, null);
      return OnShowDeleteMessage(args);
    }
    #endregion
    [Category("Editing grid"), Description("Raised after deleting rows")]
    public event RowsReadOnlyEventHandler AfterRowsDeleted;
    [Category("Editing grid"), Description("Occurs when user try to delete rows")]
    public event RowsReadOnlyBeforeEventHandler BeforeRowsDeleted;
    /// <summary>
    /// Handlers can set args.Cancel to stop the deletion; RemoveRows checks it right after this
    /// call.
    /// </summary>
    protected virtual void OnBeforeRowsDeleted(GridEventArgs args, TzRowReadOnly[] rows)
    {
      if (BeforeRowsDeleted != null)
        BeforeRowsDeleted.Invoke(args, rows);
    }
    /// <summary>
    /// Deletes the selected rows from the view. The checks run in order: AllowDelete, a non-empty
    /// selection, then confirmation. The filter row (-1) is never deleted. Wrappers are built
    /// before deletion, so BeforeRowsDeleted and AfterRowsDeleted receive the same row objects.
    /// </summary>
    public void RemoveRows()
    {
      if (!AllowDelete)
        return;
      if (SelectedRowIndexes.Count <= 0)
        return;
      if (!toDeleteRow())
        return;
      GridEventArgs args = new GridEventArgs();
      if (!Focused)
        Focus();
      var rows = new List<TzRowReadOnly>();
      foreach (var i in SelectedRowIndexes.Where(i => i != -1).ToList())
        rows.Add(new TzRowReadOnly(DataSource[i]));
      if (rows.Count == 0)
        return;
      OnBeforeRowsDeleted(args, rows.ToArray());

      if (args.Cancel)
        return;

      BeginUpdate();
      SelectedRowIndexes.RemoveAll(i => i == -1);
      // Each delete shifts the later view positions down, so the remaining larger indices are
      // decremented. Example: selection [2,5,3]. Deleting 2 turns it into [2,4,2]; position 4
      // (originally 5) is deleted next, then position 2 (originally 3).
      for (int i = 0; i < SelectedRowIndexes.Count; i++)
      {
        DataSource.Delete(SelectedRowIndexes[i]);
        for (int j = i + 1; j < SelectedRowIndexes.Count; j++)
          if (SelectedRowIndexes[j] > SelectedRowIndexes[i])
            SelectedRowIndexes[j]--;
      }

      // The selection is emptied before the relayout and the SelectedIndexChanged event, so
      // handlers see no stale positions.
      SelectedRowIndexes.Clear();

      ResizeVert();

      OnSelectedIndexChanged();
      EndUpdate();

      if (AfterRowsDeleted != null)
        AfterRowsDeleted.Invoke(rows.ToArray());
      OnRowsCountChanged();
    }
    #endregion
    /// <summary>
    /// Updates the tooltip only when the hovered column changes; null clears it.
    /// </summary>
    private void ShowToolTip(TzColumnReadOnly column)
    {
      if (column != toolTipObject)
      {
        toolTipObject = column;
        if (column != null)
          toolTip.SetToolTip(this, column.Description);
        else
          toolTip.RemoveAll();
      }
    }
    /// <summary>
    /// Builds every part of the control in order: the bitmap, the delete texts, the string format,
    /// the scrollbars, the column collection, the menu and the search control. Layout first runs
    /// when InitializeComponent sets the size, so the scrollbars must already exist by then.
    /// </summary>
    private void InitControl()
    {
      this.BackColor = Color.White;
      AllowDrop = true;

      SetStyle(ControlStyles.UserPaint, true);
      SetStyle(ControlStyles.DoubleBuffer, true);
     

      // Initial bitmap at the control's current size; OnResizeCore replaces it with one sized to
      // the inner client area.
      t_bitmap = new Bitmap(this.Width, this.Height);
	    t_graphics = Graphics.FromImage(t_bitmap);

      t_DeleteCaption = new TzLocalizationString("Deleting...");
      t_DeleteCaption.LocalizeString += new TzLocalizeStringEventHandler(t_DeleteCaption_LocalizeString);
      t_DeleteMessage = new TzLocalizationString("Delete Row?");
      t_DeleteMessage.LocalizeString += new TzLocalizeStringEventHandler(t_DeleteMessage_LocalizeString);

      t_StrFormat.LineAlignment = StringAlignment.Center;
      t_StrFormat.Trimming = StringTrimming.EllipsisCharacter;
      t_StrFormat.FormatFlags = StringFormatFlags.NoWrap;

      // The vertical bar starts visible but disabled with range 0..0; ResizeVert enables it once
      // the rows no longer fit.
      vScrollBar = new TzVScrollBar();
      vScrollBar.Enabled = false;
      vScrollBar.Visible = true;
      vScrollBar.Anchor = AnchorStyles.None;
      vScrollBar.Name = "vScrollBar";
      vScrollBar.SmallChange = 1;
      vScrollBar.LargeChange = 10;
      vScrollBar.Minimum = 0;
      vScrollBar.Value = 0;
      vScrollBar.Maximum = 0;
      vScrollBar.ValueChanged += new EventHandler(vScrollBar_ValueChanged);
      vScrollBar.MouseEnter += new EventHandler(vScrollBar_MouseEnter);
      vScrollBar.Leave += new EventHandler(vScrollBar_Leave);
      vScrollBar.TabStop = false;
      this.Controls.Add(vScrollBar);

      // The horizontal bar starts hidden; ResizeHor shows it when the total column width exceeds
      // the client width.
      hScrollBar = new HScrollBar();
      hScrollBar.Visible = false;
      hScrollBar.Anchor = AnchorStyles.None;
      hScrollBar.Name = "hScrollBar";
      hScrollBar.SmallChange = 1;
      hScrollBar.LargeChange = 10;
      hScrollBar.Minimum = 0;
      hScrollBar.Maximum = 0;
      hScrollBar.ValueChanged += new EventHandler(hScrollBar_ValueChanged);
      hScrollBar.VisibleChanged += new EventHandler(hScrollBar_VisibleChanged);
      hScrollBar.LostFocus += new EventHandler(hScrollBar_LostFocus);
      hScrollBar.TabStop = false;
      this.Controls.Add(hScrollBar);

      columnCollection = new TzColumnCollectionReadOnly();
      // Back-reference through which the column collection calls the internal Grid_* handlers.
      Columns.Grid = this;

      itemSortUp = new TzMenuItem("Sort Up", new EventHandler(itemSortUp_Click));
      itemSortUp.Image = global::TelbeNix.Properties.Resources.SortUp.ToBitmap();

      itemSortDown = new TzMenuItem("Sort Down", new EventHandler(itemSortDown_Click));
      itemSortDown.Image = global::TelbeNix.Properties.Resources.SortDown.ToBitmap();

      itemRemove = new TzMenuItem("Remove Column", new EventHandler(itemRemoveColumn_Click));

      itemFieldChooser = new TzMenuItem("Choose Columns", new EventHandler(FieldChooser_Click));
      itemFieldChooser.Image = global::TelbeNix.Properties.Resources.Choose.ToBitmap();

      itemDelete = new TzMenuItem("Delete Row", new EventHandler(itemDelete_OnItemClick));
      itemDelete.Image = global::TelbeNix.Properties.Resources.Delete.ToBitmap();
      itemDelete.ShortcutKeys = Keys.Delete;

      itemCopyCellValue = new TzMenuItem("Copy cell value", new EventHandler(itemCopyCellValue_OnItemClick));
      itemCopyCellValue.TextID = 510194;

      itemExportExcel = new TzMenuItem("Export to Excel");
      itemExportExcel.TextID = 36208;
      itemExportExcel.Image = global::TelbeNix.Properties.Resources.Xls.ToBitmap();
      itemExportExcel_All = new TzMenuItem("Filtered", new EventHandler(itemExportExcel_OnItemClick));
      itemExportExcel_All.TextID = 258509;
      itemExportExcel_All.ShortcutKeys = Keys.Control | Keys.E;
      itemExportExcel.DropDownItems.Add(itemExportExcel_All);
      itemExportExcel_Selected = new TzMenuItem("Selected", new EventHandler(itemExportExcel_OnItemClick));
      itemExportExcel_Selected.TextID = 258510;
      itemExportExcel.DropDownItems.Add(itemExportExcel_Selected);

      itemExportCSV = new TzMenuItem("Export to CSV");
      itemExportCSV.TextID = 510148;
      itemExportCSV_All = new TzMenuItem("Filtered", new EventHandler(itemExportCSV_OnItemClick));
      itemExportCSV_All.TextID = 258509;
      itemExportCSV.DropDownItems.Add(itemExportCSV_All);
      itemExportCSV_Selected = new TzMenuItem("Selected", new EventHandler(itemExportCSV_OnItemClick));
      itemExportCSV_Selected.TextID = 258510;
      itemExportCSV.DropDownItems.Add(itemExportCSV_Selected);

      cm_Columns = new TzContextMenuStrip();
      cm_Columns.Opening += new CancelEventHandler(OnContextMenuOpening);
      cm_Columns.Name = "cm_Grid";
      // AddMenuItem inserts at the top, so the built-in menu reads, from top to bottom: export
      // items, copy, delete, sort up, sort down, remove column, choose columns. The second
      // argument is the rule that decides whether the item shows on right-click.
      AddMenuItem(itemFieldChooser, TzContextMenuItemEnabled.OnColumns);
      AddMenuItem(itemRemove, TzContextMenuItemEnabled.OnColumn);
      AddMenuItem(itemSortDown, TzContextMenuItemEnabled.OnColumnCanSort);
      AddMenuItem(itemSortUp, TzContextMenuItemEnabled.OnColumnCanSort);
      AddMenuItem(itemDelete, TzContextMenuItemEnabled.OnRow);
      AddMenuItem(itemCopyCellValue, TzContextMenuItemEnabled.OnCell);
      // Still holds its initial true here, so both export items are added; changing
      // ShowExportExcel later does not touch the menu.
      if (ShowExportExcel)
      {
        AddMenuItem(itemExportExcel, TzContextMenuItemEnabled.OnRows);
        AddMenuItem(itemExportCSV, TzContextMenuItemEnabled.OnRows);
      }
      // From now on, the first AddMenuItem call puts a separator above the built-in items, so
      // items added by callers sit above it.
      isUserMenu = false;

      // Sets the localization ids on the menu items and the delete texts; each setter writes
      // straight to the item or string created above.
      MenuItemSortUpID = 520008;
      MenuItemSortDownID = 520009;
      MenuItemRemoveID = 520010;
      MenuItemFieldChooserID = 520011;
      DeleteCaptionID = 520014;
      DeleteMessageID = 520015;

      searchControl.Visible = false;
      searchControl.SearchClick += new EventHandler(searchControl_SearchClick);
      searchControl.DeletePressed += new EventHandler(searchControl_DeletePressed);
      this.Controls.Add(searchControl);
      InitializeComponent();
      // The localization events are static, so they keep this control referenced until DoneControl
      // removes the handlers.
      TzLocalization.BeginLocalization += new EventHandler(TzLocalization_BeginLocalization);
      TzLocalization.EndLocalization += new EventHandler(TzLocalization_EndLocalization);

      // The field default is replaced with grey. The control is not focused during construction,
      // so selected rows start in the unfocused colour.
      unFocusedSelectedColor = Color.Gray;
      if (!Focused)
        selectedRowColor = UnFocusedSelectedColor;
    }
    /// <summary>
    /// Setting Size raises a resize, which runs OnResizeCore and builds the client-sized bitmap.
    /// </summary>
    private void InitializeComponent()
    {
      this.Name = "TzGrid";
      this.Size = new Size(144, 150);
    }
    /// <summary>
    /// Tears down the grid once; isDisposed makes repeat calls no-ops. The config is saved first,
    /// while the columns still exist. isDisposing and both lockers are then set, so no later
    /// EndUpdate, resize or row relayout can draw or lay out during cleanup.
    /// </summary>
    private void DoneControl()
    {
      if (isDisposed)
        return;

      SaveConfig(false);
      isDisposing = true;

      // These locks are never released, which keeps EndUpdate and OnResize from touching the GDI
      // objects disposed below.
      updateLock.Lock();
      refreshLock.Lock();

      IxtaVik.TzLocalization.BeginLocalization -= new EventHandler(TzLocalization_BeginLocalization);
      IxtaVik.TzLocalization.EndLocalization -= new EventHandler(TzLocalization_EndLocalization);

      if (t_DeleteMessage != null)
      {
        t_DeleteMessage.LocalizeString -= new TzLocalizeStringEventHandler(t_DeleteMessage_LocalizeString);
        t_DeleteMessage.Dispose();
        t_DeleteMessage = null;
      }
      if (t_DeleteCaption != null)
      {
        t_DeleteCaption.LocalizeString -= new TzLocalizeStringEventHandler(t_DeleteCaption_LocalizeString);
        t_DeleteCaption.Dispose();
        t_DeleteCaption = null;
      }
      if (searchControl != null)
      {
        searchControl.SearchClick -= new EventHandler(searchControl_SearchClick);
        searchControl.DeletePressed -= new EventHandler(searchControl_DeletePressed);
        searchControl = null;
      }
      ht_ColumnsLeft.Clear();
      ht_ContextMenu.Clear();

      if (t_saveBitmap != null)
      {
        t_saveBitmap.Dispose();
        t_saveBitmap = null;
      }
      if (t_control_graphics != null)
      {
        t_control_graphics.Dispose();
        t_control_graphics = null;
      }
      if (_gridDraw != null)
      {
        _gridDraw.Dispose();
        _gridDraw = null;
      }
      if (FieldChooser != null)
      {
        FieldChooser.Dispose();
        FieldChooser = null;
      }
      if (_ResizingColumn != null)
      {
        _ResizingColumn = null;
      }

      if (t_StrFormat != null)
      {
        t_StrFormat.Dispose();
        t_StrFormat = null;
      }
      if (t_bitmap != null)
      {
        t_bitmap.Dispose();
        t_bitmap = null;
      }
      if (t_graphics != null)
      {
        t_graphics.Dispose();
        t_graphics = null;
      }
      if (vScrollBar != null)
      {
        vScrollBar.ValueChanged -= new EventHandler(vScrollBar_ValueChanged);
        vScrollBar.MouseEnter -= new EventHandler(vScrollBar_MouseEnter);
        vScrollBar = null;
      }
      if (hScrollBar != null)
      {
        hScrollBar.ValueChanged -= new EventHandler(hScrollBar_ValueChanged);
        hScrollBar.VisibleChanged -= new EventHandler(hScrollBar_VisibleChanged);
        hScrollBar = null;
      }

      // The cached pens and brushes are owned here; drawing code borrows them and must not dispose
      // them.
      Pens.Dispose();
      Brushes.Dispose();

      if (cm_Columns != null)
      {
        cm_Columns.Opening -= new CancelEventHandler(OnContextMenuOpening);
        cm_Columns.Dispose();
        cm_Columns = null;
      }
      if (columnCollection != null)
      {
        columnCollection.Grid = null;
        columnCollection.Dispose();
        columnCollection = null;
      }
      if (parentForm != null)
      {
        parentForm.LocationChanged -= new EventHandler(form_LocationChanged);
        parentForm = null;
      }
      isDisposed = true;
    }
    /// <summary>
    /// Recomputes the visible rows and the vertical scrollbar state. It enables the bar when the
    /// rows need more height than the area below the header, and disables it with value 0 when they
    /// fit.
    /// </summary>
    private void ResizeVert()
    {
      if (refreshLock.Locked)
        return;
      int upYClientSpace = RowsTop;
      CheckVisibleRows();

      if (ClientRectangle.Height - upYClientSpace > 0)
      {
        // Example: client height 200, RowsTop 17, 20 rows. The rows need 340 px but only 183 px
        // are free, so the bar is enabled.
        int vision = DataSourceRowsCount * this.DefaultRowHeight;
        int clientHeight = ClientRectangle.Height - upYClientSpace;

        if (clientHeight < vision && vScrollBar.Enabled == false)
        {
          vScrollBar.Enabled = true;
          vScrollBar.Value = 0;

          if (vScrollBar.Enabled == false)
            vScrollBar.Maximum = DataSourceRowsCount - 1;
        }
        else if (clientHeight >= vision && vScrollBar.Enabled == true)
        {
          vScrollBar.Value = 0;
          vScrollBar.Enabled = false;


        }
        // Maximum is the last row index and LargeChange the page size. WinForms scrollbars reach
        // at most Maximum-LargeChange+1, so with 20 rows and 10 visible the top row goes up to 10
        // and row 19 ends at the bottom.
        if (vScrollBar.Enabled == true)
        {
          int cmpLarge = VisibleRowsCount;
          if (vScrollBar.Maximum != DataSourceRowsCount - 1)
            vScrollBar.Maximum = DataSourceRowsCount - 1;
          if (vScrollBar.LargeChange != cmpLarge)
            //Math inside, because scrollBar allows LargeChange to be 0, that allows user to delete all rows,
            //while scrollBar is visible. This way we avoid the exception caused by Large change = 0
            vScrollBar.LargeChange = Math.Max(cmpLarge, 1);
        }
      }
    }
    /// <summary>
    /// Returns the x of a column's right edge; a hidden column returns its left, so it adds no
    /// width.
    /// </summary>
    private int columnRight(TzColumnReadOnly column)
    {
      int result = ht_ColumnsLeft[column.Name];
      if (column.Visible == true)
        return result + column.Width;
      return result;
    }
    /// <summary>
    /// Recomputes the client height from border and horizontal bar visibility, keeping it at least
    /// 1 px so a bitmap can still be made. The visible row capacity changes with it, so ResizeVert
    /// follows. OnResizeCore also calls this directly.
    /// </summary>
    private void hScrollBar_VisibleChanged(object sender, EventArgs e)
    {
      int b = 0;
      if (BorderStyle != BorderStyle.None)
        b = 1;
      if (hScrollBar.Visible == true)
        clientRectangle.Height = this.Height - hScrollBar.Height - 2 * b;
      else
        clientRectangle.Height = this.Height - 2 * b;

      if (clientRectangle.Height < 1)
        clientRectangle.Height = 1;
      ResizeVert();
    }
    /// <summary>
    /// Shows the horizontal bar when the visible columns are wider than the client area, and hides
    /// it when they are narrower. Equal widths leave it as it is. Hiding resets the value first, so
    /// the columns snap back to x 0.
    /// </summary>
    private void ResizeHor()
    {
      if (refreshLock.Locked)
        return;
      if (Height > 0)
      {
        int columnsWidth = ColumnsWidth;
        if ((columnsWidth > ClientRectangle.Width && hScrollBar.Visible == false) ||
          (hScrollBar.Visible == true && columnsWidth < ClientRectangle.Width))
        {
          if (hScrollBar.Visible == true)
            hScrollBar.Value = 0;
          hScrollBar.Visible = !hScrollBar.Visible;
        }

        // Maximum is the total column width and LargeChange the client width. Example: 500 px of
        // columns in 300 px allows a scroll value up to 201.
        if (ClientRectangle.Width > 0 && hScrollBar.Visible)
        {
          hScrollBar.Maximum = columnsWidth;
          hScrollBar.LargeChange = ClientRectangle.Width;
        }
      }
    }
    /// <summary>
    /// Runs for every value change, including changes made by SelectRow and CheckVisibleRows. A
    /// repeat of the last known value is ignored. Any editor is closed first because it was placed
    /// at a row's pixel position, then the visible range is recomputed and redrawn.
    /// </summary>
    private void vScrollBar_ValueChanged(object sender, EventArgs e)
    {
      if (vScrollBar.Value == int_vs_newPosition)
        return;

      ControlLostFocus(false);
      int_vs_oldPosition = int_vs_newPosition;
      int_vs_newPosition = vScrollBar.Value;
      if (isMethodSetVScrollValueCalled)
        return;
      BeginUpdate();
      CheckVisibleRows();
      EndUpdate();
    }
    /// <summary>
    /// Scrolling by N pixels moves every column N pixels left. ht_ColumnsLeft is rebuilt from the
    /// new offset before the redraw.
    /// </summary>
    private void hScrollBar_ValueChanged(object sender, EventArgs e)
    {
      BeginUpdate();
      columnsLeft = -hScrollBar.Value;
      CheckColumnsLeftRight();
      EndUpdate();
    }
    /// <summary>
    /// Returns the column's edit control as IControlsInfo, or null when the control does not
    /// implement it.
    /// </summary>
    private IControlsInfo info(string columnName)
    {
      return Columns[columnName].EditControl as IControlsInfo;
    }
    internal void MakeDragDrop(DragEventArgs drgevent)
    {
      OnDragDrop(drgevent);
    }
    /// <summary>
    /// Hit test for a column's interior. A 2 px band at each edge is excluded and left to
    /// columnBorderByX. Example: left 100, width 80 matches 102 &lt; x &lt; 178. Hidden columns
    /// have zero width and never match.
    /// </summary>
    private TzColumnReadOnly columnByX(int x)
    {
      for (int i = 0; i < Columns.Count; i++)
      {
        TzColumnReadOnly column = Columns[i];
        int right = columnRight(column);
        int width = GetColumnVisibleWidth(column);
        if (right - width + 2 < x && right - 2 > x)
          return column;
      }
      return null;
    }
    /// <summary>
    /// Hit test for the resize border: within 2 px either side of a column's right edge. The first
    /// column in collection order wins.
    /// </summary>
    private TzColumnReadOnly columnBorderByX(int x)
    {
      for (int i = 0; i < Columns.Count; i++)
      {
        TzColumnReadOnly column = Columns[i];
        int right = columnRight(column);
        if (right + 2 >= x && right - 2 <= x)
          return column;
      }
      return null;
    }
    /// <summary>
    /// Sets the visible range from the scroll value. Example: value 5, 10 visible, 12 rows gives
    /// rows 5..11. When the range comes out empty, for instance after rows were removed, the value
    /// resets to 0.
    /// </summary>
    private void CheckVisibleRows()
    {
      if (refreshLock.Locked)
        return;
      if (!vScrollBar.Enabled)
        vScrollBar.Value = 0;
      int lastVisible = VisibleRowsCount + vScrollBar.Value;
      _firstVisibleRowIndex = vScrollBar.Value;
      _lastVisibleRowIndex = Math.Min(lastVisible, DataSourceRowsCount) - 1;
      if (_firstVisibleRowIndex > _lastVisibleRowIndex)
        vScrollBar.Value = 0;
      int_vs_oldPosition = int_vs_newPosition;
    }
    /// <summary>
    /// Steps one column at a time from currColumnIndex and returns the next visible column that
    /// allows filtering, or -1 at either end. Starting from -1 forward finds the first such column.
    /// </summary>
    private int findCell(bool forward, int currColumnIndex)
    {
      int step = forward ? 1 : -1;
      currColumnIndex += step;
      while (currColumnIndex >= 0 && currColumnIndex < Columns.Count)
      {
        if (Columns[currColumnIndex].AllowFiltering && Columns[currColumnIndex].Visible)
          return currColumnIndex;
        currColumnIndex += step;
      }
      return -1;
    }
    /// <summary>
    /// Shift+Tab while an editor is open: closes it, scrolls the target column into view and opens
    /// its editor. At the left end it only closes the editor and returns false.
    /// </summary>
    private bool FindPreviousCell()
    {
      TzColumnReadOnly column = _EditingColumn;
      int currentIndex = Columns.IndexOf(column);
      int newIndex = findCell(false, currentIndex);
      if (newIndex != -1 && newIndex != currentIndex)
      {
        ControlLostFocus(false);
        CheckFutureColumnLeft(Columns[newIndex]);
        SetControl(Columns[newIndex], false);
        return true;
      }
      ControlLostFocus(false);
      return false;
    }
    /// <summary>
    /// Tab counterpart of FindPreviousCell, moving right; it also closes the editor when no further
    /// column exists.
    /// </summary>
    private bool FindNextCell()
    {
      TzColumnReadOnly column = _EditingColumn;
      int currentIndex = Columns.IndexOf(column);
      int newIndex = findCell(true, currentIndex);
      if (newIndex != -1 && newIndex != currentIndex)
      {
        ControlLostFocus(false);
        CheckFutureColumnLeft(Columns[newIndex]);
        SetControl(Columns[newIndex], false);
        return true;
      }
      ControlLostFocus(false);
      return false;
    }
    [Browsable(false)]
    private int ColumnsLeft
    {
      get { return columnsLeft; }
    }
    /// <summary>
    /// Total width of the visible columns, regardless of the scroll position; ResizeHor compares it
    /// with the client width.
    /// </summary>
    private int ColumnsWidth
    {
      get
      {
        int w = 0;
        foreach (TzColumnReadOnly column in Columns)
        {
          if (column.Visible == true)
            w += column.Width;
        }
        return w;
      }
    }
    /// <summary>
    /// y of the first data row: one row height for the header, plus one more when the filter row is
    /// shown.
    /// </summary>
    private int RowsTop
    {
      get
      {

        if (CanSearch == true)
          return 2 * DefaultRowHeight;
        return DefaultRowHeight;
      }
    }
    protected Control SearchControl
    {
      get { return searchControl; }
    }
    public event CellROColumnEventHandler CellActivated;
    public event CellROColumnEventHandler CellDeactivated;
    /// <summary>
    /// Setting a different colour redraws at once; OnEnter and OnLeave switch it as focus comes and
    /// goes.
    /// </summary>
    private Color SelectedRowColor
    {
      get { return selectedRowColor; }
      set
      {
        if (value != selectedRowColor)
        {
          BeginUpdate();
          selectedRowColor = value;
          EndUpdate();
        }
      }
    }
    /// <summary>
    /// True when any column has an active filter. SetDataSource uses it to decide whether to
    /// rebuild the RowFilter.
    /// </summary>
    private bool IsFiltered
    {
      get
      {
        foreach (TzColumnReadOnly column in Columns)
        {
          if (column.Filter.Filtered)
            return true;
        }
        return false;
      }
    }
    /// <summary>
    /// True while an editor or the search control is shown over a cell.
    /// </summary>
    public bool IsEditing
    {
      get
      {
        return (workControl != null);
      }
    }
    [Category("Appearance"), Description("Color of selected row, when grid is not active")]
    public Color UnFocusedSelectedColor
    {
      get { return unFocusedSelectedColor; }
      // Does not redraw; the colour takes effect the next time the grid loses focus.
      set
      {
        if (value != unFocusedSelectedColor)
        {
          unFocusedSelectedColor = value;
        }
      }
    }
    [Category("Appearance"), Description("Get or set color of lines between rows")]
    public Color LineColor
    {
      get { return lineColor; }
      set
      {
        if (value != lineColor)
        {
          BeginUpdate();
          lineColor = value;
          EndUpdate();
        }
      }
    }
    [Category("Appearance"), Description("Get or set backColor of column headers")]
    public Color ColumnBackColor
    {
      get { return columnBackColor; }
      set
      {
        if (value != columnBackColor)
        {
          BeginUpdate();
          columnBackColor = value;
          EndUpdate();
        }
      }
    }
    [Category("Appearance"), Description("Get or set DashStyle of lines between rows")]
    public DashStyle DashStyle
    {
      get { return dashStyle; }
      set
      {

        if (value != dashStyle)
        {
          BeginUpdate();
          dashStyle = value;
          EndUpdate();
        }
      }
    }
    private BorderStyle borderStyle;
    [Category("Appearance"), Description("Get or set border of control")]
    public BorderStyle BorderStyle
    {
      get { return borderStyle; }
      // Any value other than None reserves a 1 px border on every side. Changing it runs OnResize
      // so that scrollbars and client area move inward.
      set
      {
        if (value != borderStyle)
        {
          borderStyle = value;
          OnResize(EventArgs.Empty);
        }
      }
    }
    /// <summary>
    /// Fixed row height that all vertical geometry is derived from: header, filter row, rows,
    /// editor height and hit tests.
    /// </summary>
    private int defaultRowHeight = 17;
    [Category("Appearance"), Description("Height of rows"), Browsable(false)]
    private int DefaultRowHeight
    {
      get { return defaultRowHeight; }
    }
    [Category("Appearance"), Description("Get maximum visiblerows count according to grid height"), Browsable(false)]
    public int VisibleRowsCount
    {
      // Counts only whole rows. Example: client height 200 with RowsTop 17 gives 183/17 = 10 rows;
      // the partial row is dropped.
      get { return (ClientRectangle.Height - RowsTop) / DefaultRowHeight; }
    }
    [Category("Misc"), Description("Ask Sam what does it mean")]
    public bool ConfigActive
    {
      get { return m_configActive; }
      set { m_configActive = value; }
    }
    private bool showExportExcel = true;
    public bool ShowExportExcel
    {
      get { return showExportExcel; }
      set { showExportExcel = value; }
    }

    /// <summary>
    /// Offscreen canvas that Draw renders into and OnPaintBackground copies to the screen;
    /// OnResizeCore recreates both at client size.
    /// </summary>
    private Bitmap t_bitmap;
    private Graphics t_graphics;

    /// <summary>
    /// Caches of brushes and pens keyed by colour (pens also by dash style). Inside this class they
    /// hide the System.Drawing Brushes and Pens classes.
    /// </summary>
    private TzGridBrushCollection Brushes = new TzGridBrushCollection();
    private TzGridPenCollection Pens = new TzGridPenCollection();

    /// <summary>
    /// Scratch rectangle for DrawColumns and DrawRows. Rectangle is a struct, so the helpers get
    /// copies and their adjustments do not leak back.
    /// </summary>
    private Rectangle t_rect = Rectangle.Empty;

    // eigene Kopie: GenericTypographic ist ein gemeinsames GDI+-Objekt (Mono zeichnet damit den Text der TextBoxen)
    private StringFormat t_StrFormat = (StringFormat)StringFormat.GenericTypographic.Clone();

    /// <summary>
    /// Used only by DrawLines while a column is being resized, to erase and redraw the splitter on
    /// the window.
    /// </summary>
    private Bitmap t_saveBitmap;
    private Graphics t_control_graphics;

    [TzConfigItem, DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Editor(typeof(TzColumnCollectionEditor), typeof(UITypeEditor)), Description("Get column collection"), Category("Data")]
    public virtual TzColumnCollectionReadOnly Columns
    {
      get { return columnCollection; }
    }
    private TzColumnCollectionReadOnly columnCollection;

    /// <summary>
    /// Inner grid area in control coordinates; its origin is the 1 px border offset when a border
    /// is shown.
    /// </summary>
    private Rectangle clientRectangle = Rectangle.Empty;
    /// <summary>
    /// Inclusive range of visible view positions; the initial 0..-1 means no rows are visible.
    /// </summary>
    private int _firstVisibleRowIndex = 0;
    private int _lastVisibleRowIndex = -1;
    /// <summary>
    /// Id column used by GetDataRowByID and by the selecting SetDataSource overload.
    /// </summary>
    protected string dataSouceIdColumnName = string.Empty;
    protected DataTable dt = null;
    /// <summary>
    /// Header mouse-down point; OnMouseMove measures from it to decide when a column drag starts.
    /// </summary>
    private Point _movingPoint = Point.Empty;
    ToolTip toolTip = new ToolTip();
    private object toolTipObject;
    /// <summary>
    /// Column under the last mouse-down. The sort and remove menu handlers act on it, the resize
    /// code changes its width, and the drag code moves it.
    /// </summary>
    private TzColumnReadOnly _ResizingColumn;
    /// <summary>
    /// Target index for a dropped column, computed in OnDragOver and used by OnDragDrop.
    /// </summary>
    private int _NDDEndColumn = -1;
    /// <summary>
    /// Offset of the pointer from the column's left edge when resizing starts, then the new width
    /// while the splitter moves; OnMouseUp applies it.
    /// </summary>
    private int _SplitterSize = 0;
    private int int_vs_oldPosition = 0;
    private int int_vs_newPosition = 0;
    /// <summary>
    /// Horizontal scroll offset as a non-positive x: the left of the first column.
    /// </summary>
    private int columnsLeft = 0;
    private TzMouseState _MState = TzMouseState.None;

    /// <summary>
    /// Maps each column name to its left x after horizontal scrolling. Drawing, hit tests and
    /// editor placement read it, and CheckColumnsLeftRight rebuilds it after any change to width,
    /// visibility, order or scroll.
    /// </summary>
    private Dictionary<string, int> ht_ColumnsLeft = new Dictionary<string, int>();
    /// <summary>
    /// Rule per menu item deciding whether it is offered on right-click; the key must be the same
    /// item object stored in MenuItems.
    /// </summary>
    private Dictionary<ToolStripItem, TzContextMenuItemEnabled> ht_ContextMenu = new Dictionary<ToolStripItem, TzContextMenuItemEnabled>();
    private TzLocalizationString t_DeleteCaption;
    private TzLocalizationString t_DeleteMessage;
    private bool allowFiltering = true;
    private bool sortable = true;
    private bool allowDelete = true;
    private bool confirmDelete = true;
    private bool canSearch = false;
    /// <summary>
    /// Modifier state for click selection. OnKeyDown sets it only while the grid itself has focus;
    /// key up, leaving or losing focus clears it.
    /// </summary>
    private bool isCtrlPressed = false;
    private bool isShiftPressed = false;
    /// <summary>
    /// Held while a mouse click focuses the grid, so OnEnter does not auto-select row 0 before the
    /// click selects its own row.
    /// </summary>
    private TzEventLocker lockSelectFirstRow = new TzEventLocker(true, null);
    private bool isUserMenu = true;
    private bool allowMultiSelect = true;
    
    /// <summary>
    /// updateLock defers drawing until the outer EndUpdate; refreshLock suspends resize and
    /// row-range layout until EndRefresh.
    /// </summary>
    TzEventLocker updateLock = new TzEventLocker(true, null);
    TzEventLocker refreshLock = new TzEventLocker(true, null);
    private bool m_configActive = true;

    private bool isMethodSetVScrollValueCalled = false;
    private bool isDisposing = false;
    private bool isDisposed = false;
    private Form parentForm;
    /// <summary>
    /// Last visible part of the grid on its screen, used by form_LocationChanged to find newly
    /// revealed strips; it starts as the primary screen bounds.
    /// </summary>
    Rectangle intersectRect = Screen.PrimaryScreen.Bounds;
    protected TzSearchControl searchControl = new TzSearchControl();
    /// <summary>
    /// Master list of menu items in display order. Right-click clears the menu and re-adds a
    /// filtered subset from this list.
    /// </summary>
    private ArrayList MenuItems = new ArrayList();

    #region Delete
    #region Events
    [Category("Editing grid"), Description("Raised after row edited,before data changed")]
    public event RowReadOnlyBeforeEditedEventHandler BeforeRowEdited;
    [Category("Editing grid"), Description("Raised after row edited")]
    public event RowReadOnlyAfterEditedEventHandler AfterRowEdited;
    /// <summary>
    /// Raised after the new value has already been written to the row. Setting args.Cancel makes
    /// info_ValueChanged write the old value back.
    /// </summary>
    protected virtual void OnBeforeRowEdited(GridEventArgs args, int rowIndex, string columnName)
    {
      if (BeforeRowEdited != null)
        BeforeRowEdited.Invoke(args, rowIndex, columnName);
    }
    protected virtual void OnAfterRowEdited(int rowIndex, string columnName)
    {
      if (AfterRowEdited != null)
        AfterRowEdited.Invoke(rowIndex, columnName);
    }
    protected virtual void OnCellActivated(TzRowReadOnly row, TzColumnReadOnly column)
    {
      if (CellActivated != null)
        CellActivated.Invoke(row, column);
    }
    protected virtual void OnCellDeactivated(TzRowReadOnly row, TzColumnReadOnly column)
    {
      if (CellDeactivated != null)
        CellDeactivated.Invoke(row, column);
    }
    #endregion
    private TzMenuItem itemRemove;
    private TzMenuItem itemFieldChooser;
    private TzMenuItem itemCopyCellValue;
    private TzMenuItem itemExportExcel;
    private TzMenuItem itemExportExcel_All;
    private TzMenuItem itemExportExcel_Selected;
    private TzMenuItem itemExportCSV;
    private TzMenuItem itemExportCSV_All;
    private TzMenuItem itemExportCSV_Selected;

    private HScrollBar hScrollBar;
    private TzVScrollBar vScrollBar;

    private TzContextMenuStrip cm_Columns;
    private TzMenuItem itemSortUp;
    private TzMenuItem itemSortDown;
    private TzMenuItem itemDelete;

    #endregion
    #region Methods

    /// <summary>
    /// A synthetic Scroll key-up resets the Ctrl/Shift flags when a scrollbar takes focus away,
    /// since the real key-up may never reach the grid.
    /// </summary>
    private void hScrollBar_LostFocus(object sender, EventArgs e)
    {
      OnKeyUp(new KeyEventArgs(Keys.Scroll));
    }
    private void vScrollBar_Leave(object sender, EventArgs e)
    {
      OnKeyUp(new KeyEventArgs(Keys.Scroll));
    }
    /// <summary>
    /// Restores the normal cursor when the pointer leaves the header for the scrollbar, in case
    /// header hovering had switched it to a splitter.
    /// </summary>
    private void vScrollBar_MouseEnter(object sender, EventArgs e)
    {
      if (Cursor != System.Windows.Forms.Cursors.Default)
        Cursor = System.Windows.Forms.Cursors.Default;
    }

    /// <summary>
    /// One handler serves both export items; the sender decides between selected rows and all
    /// filtered rows.
    /// </summary>
    private void itemExportExcel_OnItemClick(object sender, EventArgs e)
    {
      bool onlySelected = ((TzMenuItem)sender) == itemExportExcel_Selected;
      ExportToExcel(onlySelected);
    }
    private void itemExportCSV_OnItemClick(object sender, EventArgs e)
    {
      bool onlySelected = ((TzMenuItem)sender) == itemExportCSV_Selected;
      ExportToCSV(onlySelected);
    }
    private TzFieldChooserReadOnly FieldChooser = null;

    /// <summary>
    /// Creates the field chooser once, owned by the form, and refills it with the hidden columns
    /// each time. Listed widths are at least 100 px. The Closing handler is added on every show and
    /// removed again by FieldChooser_Closing, so it never stacks.
    /// </summary>
    private void FieldChooser_Click(object sender, EventArgs e)
    {
      if (FieldChooser == null)
      {
        FieldChooser = new TzFieldChooserReadOnly(this, GridDraw);
        FieldChooser.Name = Name + "_FieldChooser";
        FindForm().AddOwnedForm(FieldChooser);
      }
      FieldChooser.ListBox.Clear();
      for (int i = 0; i < Columns.Count; i++)
      {
        if (Columns[i].Visible == false)
        {
          if (Columns[i].Width > 100)
            FieldChooser.ListBox.AddField(new TzFieldInfoReadOnly(Columns[i].Name, Columns[i].Caption, Columns[i].Width, this));
          else
            FieldChooser.ListBox.AddField(new TzFieldInfoReadOnly(Columns[i].Name, Columns[i].Caption, 100, this));
        }
      }

      FieldChooser.Show(PointToScreen(new Point(15, 15)));
      FieldChooser.Closing += new CancelEventHandler(FieldChooser_Closing);
    }
    /// <summary>
    /// Sorts by the right-clicked column; the item is offered only on a sortable column, so
    /// _ResizingColumn is set.
    /// </summary>
    private void itemSortUp_Click(object sender, EventArgs e)
    {
      Sort(_ResizingColumn.Name, SortOrder.Ascending);
    }
    private void itemSortDown_Click(object sender, EventArgs e)
    {
      Sort(_ResizingColumn.Name, SortOrder.Descending);
    }
    /// <summary>
    /// Hides the right-clicked column and, if the chooser is open, lists it there so it can be
    /// dragged back.
    /// </summary>
    private void itemRemoveColumn_Click(object sender, EventArgs e)
    {
      if (FieldChooser != null)
      {
        FieldChooser.ListBox.AddField(new TzFieldInfoReadOnly(_ResizingColumn.Name, _ResizingColumn.Caption, _ResizingColumn.Width, this));
      }
      if (_ResizingColumn != null)
        _ResizingColumn.Visible = false;
    }
    /// <summary>
    /// Rebuilds the master list from the menu's current order; items later added to the menu
    /// directly are not in it.
    /// </summary>
    private void ReHashMenuItems()
    {
      MenuItems.Clear();
      foreach (ToolStripItem tss in cm_Columns.Items)
        MenuItems.Add(tss);
    }
    /// <summary>
    /// Adds a caller item at the top of the menu, together with its visibility rule. The first such
    /// call also inserts a separator above the built-in items. Adding the same item twice throws,
    /// because of Dictionary.Add.
    /// </summary>
    public void AddMenuItem(TzMenuItem item, TzContextMenuItemEnabled menuEnabled)
    {
      if (!isUserMenu)
      {
        ToolStripSeparator separator = new ToolStripSeparator();
        cm_Columns.Items.Insert(0, separator);
        isUserMenu = true;
      }

      cm_Columns.Items.Insert(0, item);
      ht_ContextMenu.Add(item, menuEnabled);
      ReHashMenuItems();
    }
    /// <summary>
    /// Appends an item at the bottom, optionally after a separator; the same duplicate rule
    /// applies.
    /// </summary>
    public void AddMenuItemToBottom(TzMenuItem item, TzContextMenuItemEnabled menuEnabled, bool withSplitter)
    {
      if (withSplitter)
      {
        ToolStripSeparator separator = new ToolStripSeparator();
        cm_Columns.Items.Add(separator);
        isUserMenu = true;
      }
      cm_Columns.Items.Add(item);
      ht_ContextMenu.Add(item, menuEnabled);
      ReHashMenuItems();
    }

    /// <summary>
    /// Static, so one subscription receives restore requests from every grid instance, and the
    /// handler holds the subscriber until removed.
    /// </summary>
    [Category("Config"), Description("Raised when user press 'Restore' button in fieldChooser")]
    public static event GridReadOnlyRestoreEventHandler GridRestoreRequired;

    protected virtual void OnContextMenuOpening(object sender, CancelEventArgs e)
    {
    }
    /// <summary>
    /// Converts a y coordinate to a view position. Example: RowsTop 17, y 60 gives (60-17)/17 = 2
    /// rows below the first visible row. The header, the filter row and y past the visible capacity
    /// give -1; a result past the last data row is possible and callers check it.
    /// </summary>
    public int GetRowIndexAt(int y)
    {
      if (y > RowsTop)
      {
        int columnY = (y - RowsTop) / DefaultRowHeight;
        if (columnY > -1 && columnY < this.VisibleRowsCount)
          return _firstVisibleRowIndex + columnY;
      }
      return -1;
    }
    /// <summary>
    /// Begin/EndRefresh pairs can wrap bulk changes. Once refreshLock reports unlocked, EndRefresh
    /// runs a full OnResize to catch up on the layout skipped in between.
    /// </summary>
    public virtual void BeginRefresh()
    {
      refreshLock.Lock();
    }
    public virtual void EndRefresh()
    {
      refreshLock.Unlock();
      if (refreshLock.Unlocked)
        OnResize(EventArgs.Empty);
    }
    public virtual void BeginUpdate()
    {
      updateLock.Lock();
    }
    /// <summary>
    /// Draws only when updateLock reports unlocked after this release, so nested update pairs end
    /// in a single redraw.
    /// </summary>
    public void EndUpdate()
    {
      updateLock.Unlock();
      if (updateLock.Unlocked)
        Draw();
    }
    #region Sorting
    public void Sort(string columnName)
    {
      Sort(Columns[columnName]);
    }
    public void Sort(int columnIndex)
    {
      Sort(Columns[columnIndex]);
    }
    public void Sort(string columnName, SortOrder sortType)
    {
      Sort(Columns[columnName], sortType);
    }
    public void Sort(int columnIndex, SortOrder sortType)
    {
      Sort(Columns[columnIndex], sortType);
    }
    /// <summary>
    /// Cycles None → Ascending → Descending → Ascending; it never returns to None. Only SortType
    /// changes here; the column must allow sorting and the grid must be Sortable.
    /// </summary>
    protected void Sort(TzColumnReadOnly column)
    {
      if (column != null)
        if (column.AllowSort && Sortable)
        {
          if (column.SortType == SortOrder.None)
            column.SortType = SortOrder.Ascending;
          else if (column.SortType == SortOrder.Ascending)
            column.SortType = SortOrder.Descending;
          else
            column.SortType = SortOrder.Ascending;
        }
    }
    private void Sort(TzColumnReadOnly column, SortOrder sortType)
    {
      if (column != null)
        if (column.AllowSort && Sortable)
        {
          column.SortType = sortType;
        }
    }
    #endregion
    /// <summary>
    /// Lets other controls forward wheel events so they scroll the grid.
    /// </summary>
    public void ProcessMouseWheel(MouseEventArgs e)
    {
      OnMouseWheel(e);
    }


    #region Filter
    #region Private
    /// <summary>
    /// Delete in the search control clears the filter of the column being edited.
    /// </summary>
    private void searchControl_DeletePressed(object sender, EventArgs e)
    {
      FilterDisable(_EditingColumn);
    }
    /// <summary>
    /// Handlers of SearchClicked can cancel before the filter dialog opens. The column's filter
    /// control is removed from the dialog before the dialog is disposed, because disposing a form
    /// disposes its child controls and the column still owns that control.
    /// </summary>
    private void searchControl_SearchClick(object sender, EventArgs e)
    {
      bool cancel = false;//raise event SearchClicked, if it was canceled,then we do not show filterForm
      OnSearchClicked(_EditingColumn, ref cancel);
      if (!cancel)
      {
        var filterControl = ((IControlsInfo)_EditingColumn.EditControl).FilterControl;
        if (filterControl != null)
        {
          var form = new TzFormFilterReadOnly(this, _EditingColumn, filterControl);
          form.ShowDialog();
          form.Controls.Remove(filterControl);
          form.Dispose();
        }
      }
    }
    /// <summary>
    /// Applies typed filter text. Blank text clears the column's filter. Text that ParseFilter
    /// accepts becomes an exact value or a range with flags; unparsable text returns false and
    /// leaves the filter unchanged.
    /// </summary>
    private bool searchControl_Filtered(string text)
    {
      if (_EditingColumn != null)
      {
        object value = null, min = null, max = null;
        bool isEqual = true, isInvert = false, isEmpty = false;
        var txt = text.Trim();
        if (string.IsNullOrEmpty(txt))
        {
          FilterDisable(_EditingColumn);
          return true;
        }
        if (_EditingColumn.IEditInfo.ParseFilter(txt, ref value, ref min, ref max, ref isEqual, ref isInvert, ref isEmpty))
        {
          Filter(_EditingColumn, value, min, max, isEqual, isInvert, isEmpty);
          return true;
        }
      }
      return false;
    }
    #endregion

    protected TzEventLocker lockFilter = new TzEventLocker(true, null);
    /// <summary>
    /// Clears filters in all columns.
    /// </summary>
    public void ClearFilters()
    {
      this.BeginUpdate();
      for (int i = 0; i < Columns.Count; i++)
      {
        TzColumnReadOnly column = Columns[i];
        if (column.Filter.Filtered)
          FilterDisableCore(column);
      }
      this.EndUpdate();
    }

    /// <summary>
    /// Clears filter for desired column.
    /// </summary>
    /// <param name="column">Desired column</param>
    public virtual void FilterDisable(TzColumnReadOnly column)
    {
      if (column.Filter.Filtered == false)
        return;
      BeginUpdate();

      FilterDisableCore(column);

      EndUpdate();
    }
    /// <summary>
    /// Sets isEscapeClicked so that closing the editor does not write its value back and reapply
    /// the filter. It then clears the filter, closes the editor and rebuilds the view filter.
    /// </summary>
    private void FilterDisableCore(TzColumnReadOnly column)
    {
      isEscapeClicked = true;
      column.Filter.Clear();
      ControlLostFocus(false);
      OnSetFilter();
    }
    /// <summary>
    /// Gets the current value from grid as a string
    /// </summary>
    /// <param name="column">Desired column of grid</param>
    /// <param name="obj">ID of current value</param>
    /// <returns>Currently accepted string value</returns>
    protected object GetStringForFilterObject(TzColumnReadOnly column, object obj)
    {
      if (obj == null)
        return null;
      if (column.EditControl.GetType() == typeof(TzGridComboBox))
      {
        TzGridComboBox control = (TzGridComboBox)column.EditControl;
        if (control.EnumValue && obj != null && obj is int)
          return control.Items[(int)obj];
      }
      return obj;
    }
    /// <summary>
    /// Performs filtration by the desired column using specified options: invert,empty and having no restrictions.
    /// </summary>
    /// <param name="column">Desired column</param>
    /// <param name="value">Desired value</param>
    /// <param name="isEqual">Equality flag</param>
    /// <param name="isInvert">Invertion flag</param>
    /// <param name="isEmpty">Emptiness flag</param>
    public void Filter(TzColumnReadOnly column, object value, bool isEqual, bool isInvert, bool isEmpty)
    {
      if (!AllowFiltering || Columns.IndexOf(column) == -1 || value == null)
        return;
      BeginUpdate();
      column.Filter.MinValue = column.Filter.MaxValue = null;
      column.Filter.Value = value;
      column.Filter.IsEqual = isEqual;
      column.Filter.IsInvert = isInvert;
      column.Filter.IsEmpty = isEmpty;
      OnSetFilter();
      if (column == _EditingColumn)
      {
        var info = new TzSearchInfo(GetStringForFilterObject(column, value), null, null, column.EditControl.GetType() == typeof(TzGridDatePicker), isEqual, isInvert, isEmpty);
        ((IControlsInfo)SearchControl).Value = info;
      }
      EndUpdate();
    }
    /// <summary>
    /// Performs filtration by the desired column using specified options: invert,empty and from min to max value.
    /// </summary>
    /// <param name="column">Desired column</param>
    /// <param name="minValue">Desired minimum value</param>
    /// <param name="maxValue">Desired maximum value</param>
    /// <param name="isEqual">Equality flag</param>
    /// <param name="isInvert">Invertion flag</param>
    /// <param name="isEmpty">Emptiness flag</param>
    public void Filter(TzColumnReadOnly column, object minValue, object maxValue, bool isEqual, bool isInvert, bool isEmpty)
    {
      if (!AllowFiltering || Columns.IndexOf(column) == -1 || (minValue == null && maxValue == null))
        return;
      BeginUpdate();
      column.Filter.Value = null;
      column.Filter.MinValue = minValue;
      column.Filter.MaxValue = maxValue;
      column.Filter.IsEqual = isEqual;
      column.Filter.IsInvert = isInvert;
      column.Filter.IsEmpty = isEmpty;
      OnSetFilter();
      if (column == _EditingColumn)
      {
        var info = new TzSearchInfo(null, GetStringForFilterObject(column, minValue), GetStringForFilterObject(column, maxValue), column.EditControl.GetType() == typeof(TzGridDatePicker), isEqual, isInvert, isEmpty);
        ((IControlsInfo)SearchControl).Value = info;
      }
      EndUpdate();
    }
    /// <summary>
    /// Performs filtration by the desired column using all of desired values and desired options.
    /// </summary>
    /// <param name="column">Desired column</param>
    /// <param name="Value">Desired value</param>
    /// <param name="minValue">Desired minimum value</param>
    /// <param name="maxValue">Desired maximum value</param>
    /// <param name="isEqual">Equality flag</param>
    /// <param name="isInvert">Invertion flag</param>
    /// <param name="isEmpty">Emptiness flag</param>
    public void Filter(TzColumnReadOnly column, object Value, object minValue, object maxValue, bool isEqual, bool isInvert, bool isEmpty)
    {
      if (Value != null)
        Filter(column, Value, isEqual, isInvert, isEmpty);
      else if (minValue != null || maxValue != null)
        Filter(column, minValue, maxValue, isEqual, isInvert, isEmpty);
      else
        FilterDisable(column);
    }
    #endregion

    /// <summary>
    /// Lets hosted editors send keys into the grid's command key handling, such as Tab or the arrow
    /// keys.
    /// </summary>
    public bool ProcessKeys(ref Message msg, Keys keyData)
    {
      return ProcessCmdKey(ref msg, keyData);
    }
    /// <summary>
    /// Edits a cell through its editor. It selects the row, replacing any selection, opens the
    /// column's editor, hands it the value and closes it again. The value reaches the row only
    /// through info_ValueChanged, and BeforeRowEdited can still revert it, so true means the editor
    /// took the value.
    /// </summary>
    public bool SetCellValue(int rowIndex, string columnName, object value)
    {
      if (!Columns.Contains(columnName) || rowIndex < 0 || rowIndex >= DataSourceRowsCount) return false;
      TzColumnReadOnly column = Columns[columnName];
      if (!column.AllowEdit) return false;
      SelectRow(rowIndex, true);
      SetControl(column, true);
      IControlsInfo info = this.ActiveControl as IControlsInfo;
      if (info != null)
      {
        info.Value = value;
        ControlLostFocus(false);
        return true;
      }
      return false;
    }

    bool onColumns = false;
    TzColumnReadOnly columnCurrentActive = null;
    public bool OnColumns
    {
      get { return onColumns; }
    }
    public TzColumnReadOnly ColumnCurrentActive
    {
      get { return columnCurrentActive; }
    }
    protected virtual void OnBeforeRightMouseClick(MouseEventArgs e)
    {

    }
    /// <summary>
    /// Handles a press. It first finds the column and band under the pointer. The left button then
    /// starts a header action, selects or edits rows, or raises the double-click event; the right
    /// button builds and shows the context menu.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      int x = e.X - ClientRectangle.Left;
      int y = e.Y - ClientRectangle.Top;

      // Focusing on a click would otherwise run OnEnter's auto-select of row 0; the lock keeps the
      // click's own selection.
      if (!Focused)
      {
        lockSelectFirstRow.Lock();
        Focus();
        lockSelectFirstRow.Unlock();
      }
      columnCurrentActive = columnByX(x);
      onColumns = false;
      // The header band is the row height just below the optional filter row, with both ends
      // exclusive.
      int canSearchY = CanSearch ? DefaultRowHeight : 0;
      if (y > canSearchY && y < canSearchY + DefaultRowHeight)
        onColumns = true;

      toolTip.RemoveAll();
      int rowIndex = GetRowIndexAt(y);
      switch (e.Button)
      {
        case MouseButtons.Left:
          if (onColumns == true)
          {
            // A press inside a header cell only records the state. OnMouseMove turns it into a
            // drag after 5 px; otherwise OnMouseUp turns it into a sort click.
            if (columnCurrentActive != null)
            {
              _movingPoint.X = e.X; _movingPoint.Y = e.Y;
              _MState = TzMouseState.DownColumn;
              _ResizingColumn = columnCurrentActive;
            }
            else if (e.X <= ColumnsWidth + 2)
            {
              columnCurrentActive = columnBorderByX(x);
              if (columnCurrentActive != null && columnCurrentActive.AllowResize)
              {
                _MState = TzMouseState.DownBorder;
                _SplitterSize = x - ht_ColumnsLeft[columnCurrentActive.Name];
                _ResizingColumn = columnCurrentActive;
                DrawLines(true, e.X);
              }
            }
          }
          else if (onColumns == false && e.Clicks == 1)
          {
            _ResizingColumn = columnCurrentActive;
            if (workControl != null)
            {
              if (!workControl.Bounds.Contains(e.X, e.Y))
                ControlLostFocus(false);
            }
            // A plain click selects only the clicked row. Clicking the filter row gives -1, and a
            // click below the data leaves the selection as it is, because SelectRow rejects the
            // index.
            if (!isCtrlPressed && !isShiftPressed)
            {
              SelectRow(rowIndex, true);
              if (columnCurrentActive != null)
              {
                // An editor opens for a click in the filter row when filtering is allowed, or on
                // an editable cell of a real row. DrawRowEvent handlers get a chance to hide the
                // cell first, which also prevents the editor.
                if ((CanSearch && AllowFiltering && e.Y < DefaultRowHeight) || (rowIndex != -1 && columnCurrentActive.AllowEdit && rowIndex < DataSourceRowsCount))
                {
                  bool openEditControl = true;
                  TzRowReadOnly row = null;
                  if (rowIndex != -1)
                  {
                    row = new TzRowReadOnly(DataSource[rowIndex]);
                    OnDrawRow(row);
                    openEditControl = row[columnCurrentActive.Name].Visible;
                  }
                  if (openEditControl)
                  {
                    BeginUpdate();
                    OnCellActivated(row, columnCurrentActive);
                    SetControl(columnCurrentActive, true);
                    EndUpdate();
                  }
                }
              }
            }
            else if (isCtrlPressed && rowIndex != -1)
            {
              BeginUpdate();

              if (SelectedRowIndexes.Contains(rowIndex))
                SelectedRowIndexes.Remove(rowIndex);
              else
                SelectedRowIndexes.Add(rowIndex);
              OnSelectedIndexChanged();
              EndUpdate();
            }
            else if (isShiftPressed && rowIndex != -1)
            {
              BeginUpdate();

              int max = Math.Min(rowIndex, RowsCount - 1);
              int min = rowIndex;
              foreach (int i in SelectedRowIndexes)
              {
                max = Math.Max(max, i);
                min = Math.Min(min, i);
              }
              for (int i = min; i <= max; i++)
                if (!SelectedRowIndexes.Contains(i))
                  SelectedRowIndexes.Add(i);

              OnSelectedIndexChanged();
              EndUpdate();
            }
            if (!Focused && workControl == null)
              this.Focus();
          }
          else if (onColumns == false && e.Clicks == 2)
          {
            //Double click
            if (e.Y > RowsTop)
            {
              OnMouseDoubleClicked(this, EventArgs.Empty);
              return;
            }

          }
          break;
        case MouseButtons.Right:
          // Right-click keeps an existing multi-selection when it hits a selected row; otherwise
          // it selects just the row under the pointer.
          if (!SelectedRowIndexes.Contains(rowIndex))
            SelectRow(rowIndex, true);
          OnBeforeRightMouseClick(e);
          bool rowSelected = rowIndex != -1;
          // True when the pointer is below the header band, whether or not a row is there; the
          // export items use it.
          bool anyRowSelected = y > canSearchY + DefaultRowHeight;

          // The menu is rebuilt from MenuItems on each right-click. Separators are always copied,
          // and those left at either end are trimmed below.
          cm_Columns.Items.Clear();
          foreach (ToolStripItem tss in MenuItems)
          {
            if (tss is TzMenuItem)
            {
              TzContextMenuItemEnabled itemType = ht_ContextMenu[tss];
              bool mustAdd = false;
              switch (itemType)
              {
                case TzContextMenuItemEnabled.Always:
                  mustAdd = true;
                  break;
                case TzContextMenuItemEnabled.OnColumn:
                  mustAdd = (onColumns == true && columnCurrentActive != null);
                  break;
                case TzContextMenuItemEnabled.OnColumnCanSort:
                  mustAdd = (onColumns == true && columnCurrentActive != null && columnCurrentActive.AllowSort);
                  break;
                case TzContextMenuItemEnabled.OnColumns:
                  mustAdd = onColumns;
                  break;
                case TzContextMenuItemEnabled.OnOneRow:
                  mustAdd = rowSelected;
                  // OnOneRow items are shown only over a row; their Enabled state is set to match.
                  tss.Enabled = rowIndex != -1;
                  break;
                case TzContextMenuItemEnabled.OnRow:
                  mustAdd = (rowIndex != -1);
                  if (tss == itemDelete)
                    mustAdd = mustAdd && AllowDelete;
                  break;
                case TzContextMenuItemEnabled.OnRows:
                  mustAdd = anyRowSelected;
                  break;
                case TzContextMenuItemEnabled.OnCell:
                  mustAdd = (rowSelected == true && columnCurrentActive != null);
                  if (mustAdd == true && tss == itemCopyCellValue)
                  {
                    mustAdd = true;
                  }
                  break;
              }
              if (mustAdd == true)
              {
                cm_Columns.Items.Add(tss);
              }
            }
            else
              cm_Columns.Items.Add(tss);
          }
          if (cm_Columns.Items.Count > 0 && cm_Columns.Items[0] is ToolStripSeparator)
            cm_Columns.Items.RemoveAt(0);
          if (cm_Columns.Items.Count > 0 && cm_Columns.Items[cm_Columns.Items.Count - 1] is ToolStripSeparator)
            cm_Columns.Items.RemoveAt(cm_Columns.Items.Count - 1);

          // Remembers the clicked column for the sort and remove menu handlers.
          _ResizingColumn = columnCurrentActive;
          if (cm_Columns.Items.Count > 0)
            cm_Columns.Show(this.PointToScreen(new Point(e.X, e.Y)));
          break;
      }

      base.OnMouseDown(e);

    }
    /// <summary>
    /// Finishes a press. A header press without a drag toggles the sort of the column under the
    /// release point. A resize applies the splitter width, or just redraws when the width did not
    /// change, since the splitter was painted on the window. A border press without movement
    /// invalidates to erase the first line.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      int x = e.X - ClientRectangle.Left;
      switch (_MState)
      {
        case TzMouseState.DownColumn:
          TzColumnReadOnly column = columnByX(x);
          if (column != null)
            if (column.AllowSort)
              Sort(column.Name);
          break;
        case TzMouseState.Move:
          if (_ResizingColumn.Width != _SplitterSize)
            _ResizingColumn.Width = _SplitterSize;
          else
          {
            BeginUpdate();
            EndUpdate();
          }
          Cursor = System.Windows.Forms.Cursors.Default;
          _ResizingColumn = null;
          break;
        case TzMouseState.DownBorder:
          this.Invalidate();
          break;
      }
      _MState = TzMouseState.None;
      base.OnMouseUp(e);
    }

    /// <summary>
    /// Advances the mouse state machine. Hovering the header sets OnBorder, which shows the split
    /// cursor between columns. A border press becomes Move on the first move. A header press
    /// becomes a drag once the pointer has travelled more than 5 px.
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);
      int x = e.X - ClientRectangle.Left;
      int y = e.Y - ClientRectangle.Top;
      int canSearchY = CanSearch ? DefaultRowHeight : 0;
      bool inColumns = (y > canSearchY && y < canSearchY + DefaultRowHeight);
      if (inColumns && _MState == TzMouseState.None)
        _MState = TzMouseState.OnBorder;
      TzColumnReadOnly column = columnByX(e.X);
      if (inColumns && column != null)
        ShowToolTip(column);

      switch (_MState)
      {
        case TzMouseState.DownBorder:
          _MState = TzMouseState.Move;
          break;
        case TzMouseState.DownColumn:
          // Manhattan distance: 3 px right plus 3 px down adds up to 6 and starts the drag.
          if (Math.Abs(e.X - _movingPoint.X) + Math.Abs(e.Y - _movingPoint.Y) > 5 && AllowDrop == true)
          {
            _MState = TzMouseState.None;
            TzFieldInfoReadOnly info;
            // The dragged field info and its floating image carry the column's width, but at least
            // 10 px.
            if (_ResizingColumn.Width > 10)
              info = new TzFieldInfoReadOnly(_ResizingColumn.Name, _ResizingColumn.Caption, _ResizingColumn.Width, this);
            else
              info = new TzFieldInfoReadOnly(_ResizingColumn.Name, _ResizingColumn.Caption, 10, this);

            GridDraw._dxdy.Height = DefaultRowHeight + 2;
            GridDraw._dxdy.Width = _ResizingColumn.Width / 2;
            GridDraw.DrawColumn(_ResizingColumn.Caption, _ResizingColumn.Width);
            GridDraw._formColumn.ColRectSize = new Size(_ResizingColumn.Width, 17);
            GridDraw._formArrows = new TzFormArrowsReadOnly(this);

            GridDraw._formColumn.SetCoordDrag(Control.MousePosition
              - GridDraw._dxdy);
            GridDraw._formColumn.Show();
            GridDraw._formColumn.BringToFront();
            _ResizingColumn = null;
            // DoDragDrop blocks until the drop or cancel, so the arrow form can be disposed right
            // after it returns.
            this.DoDragDrop(info, DragDropEffects.Move);
            GridDraw._formArrows.Dispose();
          }
          break;
        case TzMouseState.Move:
          // The new width is the pointer's distance from the column's left edge. It is accepted
          // only above 10 px while the pointer stays inside the client area.
          int joinColumnWidth = x - ht_ColumnsLeft[_ResizingColumn.Name];
          if (joinColumnWidth > 10 && e.X < ClientRectangle.Right)
          {
            _SplitterSize = joinColumnWidth;
            DrawLines(false, e.X);
          }
          break;
        case TzMouseState.OnBorder:
          if (inColumns && column == null && (x <= ColumnsWidth - hScrollBar.Value + 2) && (x > ClientRectangle.Left))
          {
            this.Cursor = Cursors.VSplit;
            break;
          }
          _MState = TzMouseState.None;
          this.Cursor = Cursors.Default;
          break;
      }
    }
    /// <summary>
    /// Moves one row per 120-unit notch: value 5 with delta -240 gives 7. Scrolling down stops at
    /// Maximum-LargeChange+1, the largest value that still shows a full page; scrolling up stops at
    /// 0.
    /// </summary>
    protected override void OnMouseWheel(MouseEventArgs e)
    {
      int d = vScrollBar.Value - e.Delta / 120;
      if (vScrollBar.Enabled && d >= 0)
        if (d <= vScrollBar.Maximum - vScrollBar.LargeChange + 1 || e.Delta > 0)
          vScrollBar.Value = d;
      base.OnMouseWheel(e);
    }
    /// <summary>
    /// Raised by F5 so the host can reload data.
    /// </summary>
    public event EventHandler DataNeeded;
    [Category("Action"), Description("Raised after double click")]
    public event EventHandler MouseDoubleClicked;
    protected virtual void OnMouseDoubleClicked(object sender, EventArgs args)
    {
      if (MouseDoubleClicked != null)
        MouseDoubleClicked.Invoke(sender, args);
    }
    [Category("Action"), Description("Occurs when user press button 'Filter' in search row and before filter form is shown")]
    public event ColumnReadOnlyCancelEventHandler SearchClicked;
    protected virtual void OnSearchClicked(TzColumnReadOnly column, ref bool cancel)
    {
      if (SearchClicked != null)
        SearchClicked.Invoke(column, ref cancel);
    }
    /// <summary>
    /// Handles only drags of this grid's own columns. Over the left half of a visible column the
    /// drop index is that column; over the right half it is the next one. Example: left 100, width
    /// 80 gives the column's index for x 100–140 and the next index for 140–180. Past the last
    /// column the index is Columns.Count.
    /// </summary>
    protected override void OnDragOver(DragEventArgs drgevent)
    {
      if (DesignMode)
        return;
      if (!this.AllowDrop)
        return;
      if (drgevent.Data.GetDataPresent(typeof(TzFieldInfoReadOnly))
        && ((TzFieldInfoReadOnly)drgevent.Data.GetData(typeof(TzFieldInfoReadOnly))).Grid == this)
      {
        int x = 0;
        int halfColWidth = 0;
        int left = 0;
        int right = 0;
        bool columnFounded = false;

        Point pnt = this.PointToClient(Control.MousePosition);

        foreach (TzColumnReadOnly column in Columns)
        {
          if (column.Visible == true)
          {
            left = ht_ColumnsLeft[column.Name];
            halfColWidth = left + column.Width / 2;
            right = left + column.Width;
            if (pnt.X >= left && pnt.X <= halfColWidth)
            {
              columnFounded = true;
              _NDDEndColumn = Columns.IndexOf(column);
              break;
            }
            else if (pnt.X >= halfColWidth && pnt.X <= right)
            {
              columnFounded = true;
              _NDDEndColumn = Columns.IndexOf(column) + 1;
              break;
            }
          }
        }

        if (!columnFounded && pnt.X > right)
          _NDDEndColumn = Columns.Count;

        // The arrows mark the left edge of the target column, or the right edge of the last column
        // for an append.
        if (_NDDEndColumn < Columns.Count)
          x = ht_ColumnsLeft[Columns[_NDDEndColumn].Name];
        else
          x = ht_ColumnsLeft[Columns[_NDDEndColumn - 1].Name] + Columns[_NDDEndColumn - 1].Width;

        // Arrows show only when the insertion x lies left of the vertical scrollbar.
        if (x < Width - vScrollBar.Width)
        {
          TzFieldInfoReadOnly info = drgevent.Data.GetData(typeof(TzFieldInfoReadOnly)) as TzFieldInfoReadOnly;
          if (info != null && Columns.Contains(Columns[info.Name]))
          {
            drgevent.Effect = DragDropEffects.Move;
            if (GridDraw._formArrows.Visible == false)
              GridDraw._formArrows.Show();
          }
        }
        else
        {
          GridDraw._formArrows.Hide();
        }
        // -12 places the arrows just above the header's top edge, one row lower when the filter
        // row is shown.
        int addY = -12;
        if (CanSearch)
          addY += DefaultRowHeight;
        GridDraw._formArrows.SetCoordArrows(PointToScreen(new Point(x - 5, addY)));
      }
      else
        base.OnDragOver(drgevent);
    }
    /// <summary>
    /// Drops a column at the index computed in OnDragOver. The column is made visible and
    /// resizable, so a drag out of the field chooser also restores a hidden column.
    /// </summary>
    protected override void OnDragDrop(DragEventArgs drgevent)
    {
      if (DesignMode)
        return;
      if (!this.AllowDrop)
        return;
      if (drgevent.Data.GetDataPresent(typeof(TzFieldInfoReadOnly)))
      {
        TzFieldInfoReadOnly info = drgevent.Data.GetData(typeof(TzFieldInfoReadOnly)) as TzFieldInfoReadOnly;
        if (info != null)
          if (_NDDEndColumn != -1)
          {
            BeginUpdate();

            info.IsMoved = true;

            int oldColumnIndex = Columns.IndexOf(Columns[info.Name]);
            Columns[info.Name].AllowResize = true;
            Columns[info.Name].Visible = true;
            Columns.ChangePlace(oldColumnIndex, _NDDEndColumn);
            EndUpdate();
          }
      }
      else
        base.OnDragDrop(drgevent);
    }
    /// <summary>
    /// The arrow form is a separate window, so moving onto it raises DragLeave; it is hidden only
    /// when the pointer is really outside it.
    /// </summary>
    protected override void OnDragLeave(EventArgs e)
    {
      if (DesignMode)
        return;
      if (!this.AllowDrop)
        return;
      if (!GridDraw._formArrows.Region.IsVisible(Control.MousePosition))
        GridDraw._formArrows.Hide();
      base.OnDragLeave(e);
    }
    protected override void OnDragEnter(DragEventArgs drgevent)
    {
      if (DesignMode)
        return;
      if (!this.AllowDrop)
        return;
      if (drgevent.Data.GetDataPresent(typeof(TzFieldInfoReadOnly)) && ((TzFieldInfoReadOnly)drgevent.Data.GetData(typeof(TzFieldInfoReadOnly))).Grid == this)
        GridDraw._formArrows.Show();
      base.OnDragEnter(drgevent);
    }
    /// <summary>
    /// While the drag continues, the floating column follows the pointer, offset by _dxdy. When the
    /// drag ends or is cancelled, the floating column hides, and the arrows hide unless the pointer
    /// is over them.
    /// </summary>
    protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
    {
      if (DesignMode)
        return;
      if (!this.AllowDrop)
        return;
      if (qcdevent.Action != DragAction.Continue)
      {
        GridDraw._formColumn.Hide();
        if (GridDraw == null || GridDraw._formArrows == null || GridDraw._formArrows.Region == null)
          return;
        if (!GridDraw._formArrows.Region.IsVisible(Control.MousePosition))
        {
          GridDraw._formArrows.Hide();
          return;
        }
      }
      else
        GridDraw._formColumn.SetCoordDrag(Control.MousePosition - GridDraw._dxdy);
    }
    /// <summary>
    /// Relayouts when the control becomes visible, but not in the middle of an update.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      if (Visible == true && updateLock.Unlocked)
      {
        BeginUpdate();
        OnResize(EventArgs.Empty);
        EndUpdate();
      }
    }
    /// <summary>
    /// Skipped while refreshLock is held; EndRefresh calls it once unlocked.
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
      if (refreshLock.Locked == true)
        return;
      OnResizeCore();
      base.OnResize(e);
    }
    /// <summary>
    /// Places both scrollbars inside the border and sizes the client area (at least 1 px wide).
    /// ResizeHor runs before the height is computed, because the horizontal bar's visibility
    /// changes the height. The bitmap is then recreated, since a Bitmap needs positive dimensions
    /// matching the client area.
    /// </summary>
    private void OnResizeCore()
    {
      BeginUpdate();
      int b = 0;
      if (BorderStyle != BorderStyle.None)
        b = 1;

      vScrollBar.Location = new Point(Width - vScrollBar.Width - b, b);
      vScrollBar.Height = Height - 2 * b;

      hScrollBar.Location = new Point(b, Height - hScrollBar.Height - b);
      hScrollBar.Width = Width - vScrollBar.Width - 2 * b;

      clientRectangle.X = clientRectangle.Y = b;
      clientRectangle.Width = Width - vScrollBar.Width - 2 * b;

      if (clientRectangle.Width < 1)
        clientRectangle.Width = 1;

      ResizeHor();
      hScrollBar_VisibleChanged(null, EventArgs.Empty);

      if (t_bitmap != null)
      {
        t_bitmap.Dispose();
        t_bitmap = null;
      }
      if (t_graphics != null)
      {
        t_graphics.Dispose();
        t_graphics = null;
      }
      t_bitmap = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
      t_graphics = Graphics.FromImage(t_bitmap);
      EndUpdate();
    }
    /// <summary>
    /// Switches back to the focused selection colour. When focus arrives other than by a click and
    /// nothing is selected, row 0 is selected; with no rows, SelectRow does nothing.
    /// </summary>
    protected override void OnEnter(EventArgs e)
    {

      SelectedRowColor = defSelectedRowColor;
      base.OnEnter(e);
      if (lockSelectFirstRow.Unlocked && SelectedRowIndexes.Count == 0)
        SelectRow(0, true);
    }

    /// <summary>
    /// Tells ControlLostFocus to discard the editor's value once; the flag is reset after that one
    /// close.
    /// </summary>
    bool isEscapeClicked = false;
    /// <summary>
    /// Ctrl is checked before Shift, so a Ctrl+Shift press only sets isCtrlPressed.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
      if (Focused == true)
      {
        if (e.Control)
          isCtrlPressed = true;
        else if (e.Shift)
          isShiftPressed = true;
      }
      base.OnKeyDown(e);

    }
    protected override void OnKeyUp(KeyEventArgs e)
    {
      isCtrlPressed = false;
      isShiftPressed = false;
      
      base.OnKeyUp(e);
    }
    #region EditorSupport
    /// <summary>
    /// Cell value when the editor opened, written back when BeforeRowEdited cancels.
    /// </summary>
    object temp_cancel = null;

    TzColumnReadOnly _EditingColumn;
    Control workControl;

    /// <summary>
    /// Grid keyboard commands. Handled keys return true so they are not processed further; the
    /// others fall through to the base.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      switch (keyData)
      {
        // Enter commits and closes an open editor; with no editor it falls through.
        case Keys.Enter://ENTER
          if (workControl != null)
          {
            ControlLostFocus(false);
            return true;
          }
          break;
        case Keys.Escape://ESCAPE
          // Escape collapses a multi-row selection to nothing; a single selection stays.
          if (SelectedRowIndexes.Count > 1)
          {
            BeginUpdate();
            SelectedRowIndexes.Clear();
            OnSelectedIndexChanged();
            EndUpdate();
          }
          break;
        // Delete, with or without Shift or Ctrl, goes through RemoveRows and its AllowDelete and
        // confirmation checks.
        case Keys.Delete://DELETE
        case Keys.Delete | Keys.Shift://SHIFT + DELETE
        case Keys.Delete | Keys.Control://CTRL + DELETE
          RemoveRows();
          break;
        case Keys.Tab | Keys.Shift://SHIFT + TAB
          if (workControl != null)
          {
            FindPreviousCell();
            return true;
          }
          break;
        case Keys.Tab://TAB
          if (workControl != null)
          {
            FindNextCell();
            return true;
          }
          break;
        // Up moves a single selection one row and always returns true. Example: [5] first scrolls
        // row 4 into view, then becomes [4]. With nothing selected, index becomes the row count,
        // so the last row is selected. Row 0, the filter row and multi-selections stay as they
        // are. An open editor is closed and reopened on the same column in the new row.
        case Keys.Up://UP
          int index = -1;
          if (SelectedRowIndexes.Count > 0)
          {
            if (SelectedRowIndexes[0] > 0)
            {
              SelectRow(SelectedRowIndexes[0] - 1, false, false);
            }
          }
          index = SelectedRowIndexes.Count == 1 && SelectedRowIndexes[0] > 0 ? SelectedRowIndexes[0] : -1;
          if (index == -1 && SelectedRowIndexes.Count == 0)
          {
            if (DataSourceRowsCount > 0)
              index = DataSourceRowsCount;//after decrease, it will be zero and selected first row
          }

          if (index > 0)
          {
            BeginUpdate();
            TzColumnReadOnly column = _EditingColumn;
            if (column != null)
              ControlLostFocus(false);
            if (SelectedRowIndexes.Count == 0)
              SelectedRowIndexes.Add(index - 1);
            else
              SelectedRowIndexes[0] = index - 1;
            if (column != null)
              SetControl(column, false);
            EndUpdate();
          }
          return true;
        // Down mirrors Up. [3] becomes [4]. With nothing selected and more than one row, index2
        // becomes 0 and row 1 is selected. The last row, the filter row and multi-selections stay
        // as they are.
        case Keys.Down://DOWN
          {
            if (SelectedRowIndexes.Count > 0)
            {
              if (SelectedRowIndexes[0] < DataSourceRowsCount - 1)
              {
                SelectRow(SelectedRowIndexes[0] + 1, false, false);
              }
            }
            int index2 = SelectedRowIndexes.Count == 1 && SelectedRowIndexes[0] < DataSourceRowsCount - 1 ? SelectedRowIndexes[0] : -1;
            if (index2 == -1 && SelectedRowIndexes.Count == 0)
            {
              if (DataSourceRowsCount > 1)
                index2 = 0;
            }

            if (index2 > -1)
            {
              BeginUpdate();

              TzColumnReadOnly column = _EditingColumn;
              if (column != null)
                ControlLostFocus(false);
              if (SelectedRowIndexes.Count == 0)
                SelectedRowIndexes.Add(index2 + 1);
              else
                SelectedRowIndexes[0] = index2 + 1;
              if (column != null)
                SetControl(column, false);
              EndUpdate();
            }
            return true;
          }
        // Page Down moves a single selection by one page, clamped to the last row: selected 3, 10
        // visible, 8 rows gives 7.
        case Keys.Next:
          if (SelectedRowIndexes.Count == 1 && DataSource != null)
          {
            int newSelectedRow = Math.Min(DataSourceRowsCount - 1, SelectedRowIndexes[0] + VisibleRowsCount);
            ControlLostFocus(false);
            SelectRow(newSelectedRow, true);
          }
          return true;
        case Keys.Prior:
          if (SelectedRowIndexes.Count == 1 && DataSource != null)
          {
            int newSelectedRow = Math.Max(0, SelectedRowIndexes[0] - VisibleRowsCount);
            ControlLostFocus(false);
            SelectRow(newSelectedRow, true);
          }
          return true;
        case Keys.Home | Keys.Space | Keys.Control://Ctrl + Home
          if (DataSourceRowsCount > 0)
            SelectRow(0, true);
          return true;
        case Keys.End | Keys.Space | Keys.Control://Ctrl + end
          if (DataSourceRowsCount > 0)
            SelectRow(DataSourceRowsCount - 1, true);
          return true;
        // The menu key opens the context menu at the pointer, and only when the pointer is over
        // the grid area.
        case Keys.Apps://Menu
          {
            Point zero = this.PointToScreen(System.Drawing.Point.Empty);
            Rectangle rc = new Rectangle(clientRectangle.Location, clientRectangle.Size);
            rc.Offset(zero);
            if (rc.Contains(Cursor.Position))
            {
              Point parentPnt = this.PointToClient(Cursor.Position);
              MouseEventArgs ma = new MouseEventArgs(MouseButtons.Right, 1, parentPnt.X, parentPnt.Y, 0);
              OnMouseDown(ma);
            }

          }
          break;
        // Ctrl+Insert and Ctrl+C are consumed without copying; the menu's copy item is the copy
        // path.
        case Keys.Insert | Keys.Control://Ctrl + Insert
        case Keys.C | Keys.Control://Ctrl + C
          return true;
        case Keys.A | Keys.Control:
          if (DataSource != null)
          {
            BeginUpdate();
            SelectedRowIndexes.Clear();
            for (int i = 0; i < DataSourceRowsCount; i++)
              SelectedRowIndexes.Add(i);
            OnSelectedIndexChanged();
            EndUpdate();
          }
          break;
        case Keys.E | Keys.Control:
          itemExportExcel_All.PerformClick();
          return true;
        case Keys.F5:
          if (DataNeeded != null)
            DataNeeded.Invoke(this, EventArgs.Empty);
          break;
        // Right and Left scroll the columns by 1 px while no editor is open. Right stops once the
        // visible page reaches Maximum.
        case Keys.Right:
          if (workControl == null && hScrollBar.Enabled == true)
          {
            if (hScrollBar.Value + hScrollBar.LargeChange < hScrollBar.Maximum)
              hScrollBar.Value++;
            return true;
          }
          break;
        case Keys.Left:
          if (workControl == null && hScrollBar.Enabled == true)
          {
            if (hScrollBar.Value > 0)
              hScrollBar.Value--;
            return true;
          }
          break;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Raised when selected row is changed
    /// </summary>
    [Category("Action"), Description("Raised when selected row is changed")]
    public event EventHandler SelectedIndexChanged;
    /// <summary>
    /// Disabled and enabled grids use different colours, so layout and drawing are refreshed.
    /// </summary>
    protected override void OnEnabledChanged(EventArgs e)
    {
      BeginUpdate();
      ResizeHor();
      ResizeVert();
      EndUpdate();
      base.OnEnabledChanged(e);
    }
    /// <summary>
    /// Closes the editor without pulling focus back, since focus is moving elsewhere, and shows the
    /// selection in the unfocused colour.
    /// </summary>
    protected override void OnLeave(EventArgs e)
    {
      isShiftPressed = false;
      isCtrlPressed = false;
      if (workControl != null)
        ControlLostFocus(false, false);

      SelectedRowColor = UnFocusedSelectedColor;
      base.OnLeave(e);
    }
    /// <summary>
    /// A column drag still running when focus is lost is cancelled through a synthetic cancelled
    /// QueryContinueDrag. _gridDraw is checked first so that the getter does not create one.
    /// </summary>
    protected override void OnLostFocus(EventArgs e)
    {
      isShiftPressed = false;
      isCtrlPressed = false;
      if (_gridDraw != null)
        if (GridDraw.StartDD)
        {
          GridDraw.StartDD = false;
          QueryContinueDragEventArgs ea = new QueryContinueDragEventArgs(0, false, DragAction.Cancel);
          OnQueryContinueDrag(ea);
        }
      base.OnLostFocus(e);
    }
    protected override void OnBackColorChanged(EventArgs e)
    {
      BeginUpdate();
      EndUpdate();
      base.OnBackColorChanged(e);
    }
    protected override void OnForeColorChanged(EventArgs e)
    {
      BeginUpdate();
      EndUpdate();
      base.OnForeColorChanged(e);
    }
    /// <summary>
    /// Loads the saved layout when attached to a parent and saves it when detached, except during
    /// disposal. It then starts tracking the parent form's moves, or stops when detached.
    /// </summary>
    protected override void OnParentChanged(EventArgs e)
    {
      if (ConfigActive == true)
      {
        if (Parent != null)
          LoadConfig();
        else if (!Disposing)
          SaveConfig();
      }

      base.OnParentChanged(e);
      if (Parent != null)
        Parent_ParentChanged(Parent, EventArgs.Empty);
      else
        if (parentForm != null)
        {
          parentForm.LocationChanged -= new EventHandler(form_LocationChanged);
          parentForm = null;
        }
    }
    #region Dispose
    protected override void Dispose(bool disposing)
    {
      if (disposing)
        DoneControl();
      base.Dispose(disposing);
    }
    #endregion
    /// <summary>
    /// Opens the editor for a column. It first scrolls the column fully into view, because changing
    /// the scroll value rebuilds ht_ColumnsLeft, which the position below is read from. A selected
    /// filter row (-1) uses the search control at the top row. A data row needs an editable column
    /// and exactly one selected row.
    /// </summary>
    private void SetControl(TzColumnReadOnly column, bool fromMouseClick)
    {
      CheckFutureColumnLeft(column);

      int plus = BorderStyle != BorderStyle.None ? 1 : 0;

      bool isRowsSelected = SelectedRowIndexes.Count == 1 && SelectedRowIndexes[0] == -1;

      Control control = null;
      Point point = Point.Empty;
      if (isRowsSelected)
      {
        point = new Point(ht_ColumnsLeft[column.Name] + 1 + plus, plus);
        // Search type 1 for boolean-style editors, 2 for the person role control, 0 for the rest.
        TzSearchType searchType = (TzSearchType)
          (column.EditControl.GetType() == typeof(TzGridCheckBox) ||
          column.EditControl.GetType() == typeof(TzGridRadioButton) ||
          column.EditControl.GetType() == typeof(TzGridBooleanPictureButton) ? 1 :
          column.EditControl.GetType() == typeof(TzPersonRoleControl) ? 2 : 0
          );
        searchControl.SearchType = searchType;
        searchControl.EditReadOnly = column.SearchEntryEnabled;
        control = SearchControl;
      }
      else
      {
        if (!column.AllowEdit)
          return;
        if (SelectedRowIndexes.Count != 1)
          return;

        // Example: RowsTop 34, selected row 12, first visible 10 gives top = 34 + 2*17 + 1 = 69.
        int top = RowsTop + (SelectedRowIndexes[0] - _firstVisibleRowIndex) * DefaultRowHeight + 1;
        point = new Point(ht_ColumnsLeft[column.Name] + 1 + plus, top);
        control = column.EditControl;
      }
      _EditingColumn = column;
      Size size = new Size(column.Width - 1, DefaultRowHeight - 1);
      if (control.Focused == true)
        Focus();
      SetActiveControl(control, point, size, Font, fromMouseClick);
    }
    /// <summary>
    /// Loads the editor with the column's filter object for the filter row, or with the cell value
    /// for a data row, and remembers that value for cancelling. It subscribes ValueChanged, moves
    /// the native window over the cell and focuses it. ControlLostFocus removes the subscription,
    /// so opens and closes must pair.
    /// </summary>
    private void SetActiveControl(Control control, Point location, Size size, Font font, bool fromMouseClick)
    {
      workControl = control;
      IControlsInfo info = control as IControlsInfo;
      if (info != null)
      {
        if (SelectedRowIndexes[0] == -1)
        {
          info.Value = _EditingColumn.Filter;
        }
        else
        {
          object value = DataSource[SelectedRowIndexes[0]][_EditingColumn.Name];
          info.Value = value;
          temp_cancel = value;
        }
        if (!control.Font.Equals(font))
          control.Font = font;
        info.ValueChanged += new EventHandler(info_ValueChanged);
        NativeWindowMethods.MoveWindow(control.Handle, location.X, location.Y, size.Width, size.Height, true);
        control.Visible = true;
        control.Focus();
      }
      // Sends a button click to the editor when its value is empty, or when the editor asks for an
      // emulated click and the editor was opened by a mouse click. Editors must implement
      // IControlsInfo, since info is read here unconditionally.
      if (info.Value == null || Convert.IsDBNull(info.Value) || (info.EmulateMouseClick & fromMouseClick))
        NativeWindowMethods.GenerateButtonClick(Point.Empty, control.Handle);
    }
    /// <summary>
    /// Closes the open editor. Unless Escape marked a discard, an editor that sets
    /// GenerateValueChangedOnLeaving commits its value first. For a real selected row,
    /// CellDeactivated is raised for the column under the last click. isLast and toFocus false both
    /// skip refocusing the grid.
    /// </summary>
    private void ControlLostFocus(bool isLast, bool toFocus = true)
    {
      if (workControl != null)
      {
        IControlsInfo info = workControl as IControlsInfo;
        if (info != null)
        {
          if (!isEscapeClicked && info.GenerateValueChangedOnLeaving)
            //Cell values changing handled by Control.ValueChanged event
            info_ValueChanged(workControl, EventArgs.Empty);
          else
            isEscapeClicked = false;
          info.ValueChanged -= new EventHandler(info_ValueChanged);

          if (SelectedRowIndexes.Count > 0)
            if (columnCurrentActive != null)
            {
              if (SelectedRowIndexes[0] >= 0)
              {
                TzRowReadOnly row = new TzRowReadOnly(DataSource[SelectedRowIndexes[0]]);
                OnCellDeactivated(row, columnCurrentActive);
              }
            }
        }
        _EditingColumn = null;
        if (!isLast && toFocus)
          this.Focus();
        if (workControl != null)
        {
          workControl.Visible = false;
          workControl = null;
        }
      }
    }
    /// <summary>
    /// Guards against re-entry: applying a filter can reset the search control's value, which
    /// raises ValueChanged again.
    /// </summary>
    bool valueChangedLocked = false;
    /// <summary>
    /// Commits the editor's value. It compares the value with the cell, or with the column filter
    /// for the filter row, and returns when they are equal or have the same text. Filter text is
    /// applied through searchControl_Filtered. Cell values are written first, then BeforeRowEdited
    /// may restore temp_cancel; otherwise AfterRowEdited is raised inside an update so the row
    /// redraws.
    /// </summary>
    private void info_ValueChanged(object sender, EventArgs e)
    {
      if (valueChangedLocked)
        return;
      object value = (workControl as IControlsInfo).Value;
      bool edited = false;
      bool isFilter = SelectedRowIndexes[0] == -1;
      int rowIndex = SelectedRowIndexes[0];
      object cell = isFilter ? _EditingColumn.Filter : DataSource[rowIndex][_EditingColumn.Name];

      if ((value == null && cell != null) || (value != null && !value.Equals(cell)))
      {
        if(value !=null && cell !=null && value.ToString() == cell.ToString())
          return;//true strings became equal, for case 520258: Opening main form is slowly, date string panel 
        edited = true;
        if (isFilter)
        {
          valueChangedLocked = true;
          searchControl_Filtered(value.ToString());
          valueChangedLocked = false;
        }
        else
          DataSource[rowIndex][_EditingColumn.Name] = value;

        if (!isFilter)
        {
          GridEventArgs args = new GridEventArgs();
          OnBeforeRowEdited(args, rowIndex, _EditingColumn.Name);
          if (args.Cancel)
          {
            DataSource[rowIndex][_EditingColumn.Name] = temp_cancel;
            edited = false;
          }
        }

        if (edited)
          if (_EditingColumn != null)
          {
            BeginUpdate();
            OnAfterRowEdited(rowIndex, _EditingColumn.Name);
            EndUpdate();
          }
          
      }
    }
    #endregion
    #endregion
    #endregion

    #region Config
    /// <summary>
    /// Reloads the saved layout. Unless useDefault is set, the current columns are first saved to
    /// the default store, and holding Ctrl+Shift skips the load. Order numbers are recorded,
    /// TzConfigManager loads the item, and SetColumnsOrder moves every column whose stored order
    /// differs from its index.
    /// </summary>
    public void LoadConfig(bool useDefault = false)
    {
      if (!useDefault)
      {
        if (Columns.Count > 0)
          SaveConfig(true);
        if (Control.ModifierKeys ==
          (Keys.Shift | Keys.Control))
          return;
      }
      GetColumnsOrder();
      this.BeginUpdate();

      TzConfigManager.Instance.LoadItem(this);

      SetColumnsOrder();
      OnLoadConfig();
      EndUpdate();
    }
    protected virtual void OnLoadConfig()
    {
    }
    /// <summary>
    /// Saves nothing once disposed. Holding Ctrl+Shift skips normal saves but not default ones, and
    /// the order numbers are refreshed before writing.
    /// </summary>
    public void SaveConfig(bool useDefault = false)
    {
      if (isDisposed)
        return;
      if (!useDefault)
      {
        if (Control.ModifierKeys ==
          (Keys.Shift | Keys.Control))
          return;
      }
      GetColumnsOrder();

      if (useDefault)
        TzConfigManager.DefaultInstance.SaveItem(this);
      else
        TzConfigManager.Instance.SaveItem(this);
    }
    public void GetColumnsOrder()
    {
      foreach (TzColumnReadOnly column in Columns)
      {
        column.OrderNumber = Columns.IndexOf(column);
      }
    }
    /// <summary>
    /// Collects the out-of-place columns first, because moving them while enumerating the
    /// collection would change it under the loop.
    /// </summary>
    public void SetColumnsOrder()
    {
      BeginUpdate();
      ArrayList columns = new ArrayList();
      foreach (TzColumnReadOnly column in Columns)
        if (column.OrderNumber != Columns.IndexOf(column))
          columns.Add(column);

      foreach (TzColumnReadOnly column in columns)
        Columns.ChangePlace(Columns.IndexOf(column), column.OrderNumber);
      EndUpdate();
    }
    #endregion

    #region Launching
    /// <summary>
    /// Builds the RowFilter from every active column filter, joining clauses with AND. An exact
    /// value gives =, or LIKE '*text*' for a string column that is not exact; an inverted value
    /// gives &lt;&gt;. A range uses &gt;=/&lt;= or &gt;/&lt;. Example: Age, 18 to 65, equal gives
    /// "Age &gt;= '18' AND Age &lt;= '65' ". Dates use the short date format, and quotes are
    /// doubled.
    /// </summary>
    protected virtual void OnSetFilter()
    {
      if (dt == null || Columns == null)
        return;
      BeginUpdate();
      // The refresh lock skips layout during the filter change; EndRefresh then runs OnResize once
      // on the filtered view.
      BeginRefresh();

      string result = string.Empty;
      foreach (TzColumnReadOnly column in Columns)
        if (column.Filter.Filtered)
        {
          if (result.Trim() != string.Empty)
            result += " AND ";
          result += column.Name;
          TzSearchInfo info = column.Filter;

          object value = info.Value;
          if (value != null)
          {
            string s = (value is DateTime ? ((DateTime)value).ToShortDateString() : value.ToString()).Replace("'", "''");
            result += info.IsInvert ? " <> '" + s + "'" :
              info.IsEqual || dt.Columns[column.Name].DataType != typeof(string) ? " = '" + s + "'" : " LIKE '*" + s + "*'";
          }
          else if (info.MinValue != null && info.MaxValue != null)
          {
            string min = (info.MinValue is DateTime ? ((DateTime)info.MinValue).ToShortDateString() : info.MinValue.ToString()).Replace("'", "''");
            string max = (info.MaxValue is DateTime ? ((DateTime)info.MaxValue).ToShortDateString() : info.MaxValue.ToString()).Replace("'", "''");
            result += (info.IsEqual ? " >= '" : " > '") + min + "' AND " +
              column.Name + (info.IsEqual ? " <= '" : " < '") + max + "'";
          }
          else if (info.MinValue != null)
          {
            string min = (info.MinValue is DateTime ? ((DateTime)info.MinValue).ToShortDateString() : info.MinValue.ToString()).Replace("'", "''");
            result += (info.IsEqual ? " >= '" : " > '") + min + "'";
          }
          else if (info.MaxValue != null)
          {
            string max = (info.MaxValue is DateTime ? ((DateTime)info.MaxValue).ToShortDateString() : info.MaxValue.ToString()).Replace("'", "''");
            result += (info.IsEqual ? " <= '" : " < '") + max + "'";
          }
          result += " ";
        }
      // An expression the view rejects is reported in a warning box instead of escaping to the
      // caller.
      try
      {
        DataSource.RowFilter = result;
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message,
          IxtaVik.TzLocalization.CreateText(520105, "Error setting filter", new object[0]),
          MessageBoxButtons.OK, MessageBoxIcon.Warning);

      }
      EndRefresh();

      EndUpdate();
      OnRowsCountChanged();
    }
    #endregion 

    #region Export Excel
    public void ExportToExcel(bool onlySelected)
    {
      TzTableDescriptor.TzExcelManager.ExportGrid(this, onlySelected, string.Empty);
    }
    public void ExportToCSV(bool onlySelected)
    {
      TzTableDescriptor.TzCSVManager.ExportGrid(this, onlySelected);
    }
    #endregion

    #region Fixing exceptions
    /// <summary>
    /// Raises the static restore event with this grid as the argument.
    /// </summary>
    public virtual void RestoreRequired()
    {
      if (GridRestoreRequired != null)
        GridRestoreRequired.Invoke(this);
    }
    #endregion

    #region DataNeedRequest
    protected virtual void OnDataNeedRequest(int firstVisiblePosition, ref bool processed, bool moveDown)
    {
    }
    protected virtual void OnGenerateDataNeedRequest()
    {
    }
    #endregion

    #region Parent Form Changed Event support

    /// <summary>
    /// Finds the form that hosts the grid. If the control tree is not on a form yet, it hooks
    /// ParentChanged on the topmost ancestor and retries when that gains a parent, unhooking each
    /// ancestor it leaves. Once found, it tracks the form's LocationChanged.
    /// </summary>
    private void Parent_ParentChanged(object sender, EventArgs e)
    {
      if (isDisposed)
        return;
      Control ctrl = sender as Control;
      if (ctrl == null)
        return;
      ctrl.ParentChanged -= new EventHandler(Parent_ParentChanged);
      parentForm = FindForm();
      if (parentForm == null)
      {
        while (ctrl.Parent != null)
          ctrl = ctrl.Parent;
        ctrl.ParentChanged += new EventHandler(Parent_ParentChanged);
        return;
      }
      parentForm.LocationChanged += new EventHandler(form_LocationChanged);
    }
    /// <summary>
    /// When the form moves a partly off-screen grid, invalidates only the strips newly revealed
    /// compared with the last visible part. Example: visible width growing from 200 to 260
    /// invalidates x 200–260 over the full height. Vertical growth repaints from one row above the
    /// old edge.
    /// </summary>
    private void form_LocationChanged(object sender, EventArgs e)
    {
      if (isDisposed)
        return;

      Point pnt = this.PointToScreen(new Point(this.Left, this.Top));
      foreach (Screen screen in Screen.AllScreens)
      {
        if (screen.Bounds.Contains(pnt))
        {
          Rectangle r1, r2;
          r1 = new Rectangle(pnt.X, pnt.Y, this.Width, this.Height);
          r2 = Rectangle.Intersect(screen.Bounds, r1);

          if (r2 != Rectangle.Empty && r2 != r1)
          {

            Rectangle invalidate = Rectangle.Empty;
            if (intersectRect.Width > 0 && intersectRect.Width < r2.Width)
            {
              invalidate = new Rectangle(intersectRect.Width, 0, r2.Width - intersectRect.Width, this.Height);
              Invalidate(invalidate);
            }
            if (intersectRect.Height > 0 && intersectRect.Height < r2.Height)
            {
              int top = intersectRect.Height - defaultRowHeight > 0 ? intersectRect.Height - defaultRowHeight : 0;
              invalidate = new Rectangle(0, top, this.Width, r2.Height - intersectRect.Height + defaultRowHeight * 2);
              Invalidate(invalidate);
            }
            intersectRect = r2;
          }

        }
      }
    }
    #endregion

    #region Visible strings
    #region API
    [Browsable(false)]
    public string DeleteCaption
    {
      get { return t_DeleteCaption.Text; }
    }
    [Browsable(false)]
    public string DeleteMessage
    {
      get { return t_DeleteMessage.Text; }
    }
    [Browsable(false)]
    public int DeleteCaptionID
    {
      set { t_DeleteCaption.LocalizationID = value; }
    }
    [Browsable(false)]
    public int DeleteMessageID
    {
      set { t_DeleteMessage.LocalizationID = value; }
    }
    #endregion
    private void t_DeleteCaption_LocalizeString(object sender, TzLocalizeEventArgs args)
    {
    }
    private void t_DeleteMessage_LocalizeString(object sender, TzLocalizeEventArgs args)
    {
    }
    /// <summary>
    /// Localization may run on another thread, so BeginUpdate and EndUpdate are marshalled to the
    /// UI thread. The grid stays in an update between the two events and redraws once at the end;
    /// the events must come in pairs.
    /// </summary>
    private void TzLocalization_BeginLocalization(object sender, EventArgs e)
    {
      if (InvokeRequired)
      {
        NullEventHandler handler = new NullEventHandler(BeginUpdate);
        Invoke(handler);
        return;
      }
      BeginUpdate();
    }
    private void TzLocalization_EndLocalization(object sender, EventArgs e)
    {
      if (InvokeRequired)
      {
        NullEventHandler handler = new NullEventHandler(EndUpdate);
        Invoke(handler);
        return;
      }
      EndUpdate();
    }
    #endregion

    #region Option
    [Category("Behavior"), Description("Get or set to allow user select more then one row")]
    public bool AllowMultiSelect
    {
      get{return allowMultiSelect;}
      set { allowMultiSelect = value; }
    }
    [Category("Behavior"), Description("Get or set can user filter grid data")]
    public bool AllowFiltering
    {
      get { return allowFiltering; }
      // Turning filtering off clears each column's filter object and rechecks the vertical layout.
      set
      {
        if (value != allowFiltering)
        {
          allowFiltering = value;
          if (!value)
          {
            foreach (TzColumnReadOnly column in Columns)
              column.Filter.Clear();
            ResizeVert();
          }
        }
      }
    }
    [Category("Behavior"), Description("Is filter row visible")]
    public bool CanSearch
    {
      get { return canSearch; }
      // Shows or hides the filter row above the header; the change shifts RowsTop by one row
      // height.
      set
      {
        if (value != canSearch)
        {
          BeginUpdate();
          canSearch = value;
          EndUpdate();
        }
      }
    }
    [Category("Behavior"), Description("Get or set user can sort columns"), Browsable(false)]
    public bool Sortable
    {
      get { return sortable; }
      // Applies AllowSort to every column; turning it off also clears each column's sort
      // direction.
      set
      {
        sortable = value;
        foreach (TzColumnReadOnly column in Columns)
        {
          if (value == false && column.SortType != SortOrder.None)
            column.SortType = SortOrder.None;
          column.AllowSort = value;
        }
      }
    }

    [Category("Behavior"), Description("Get or set if user can delete rows")]
    public bool AllowDelete
    {
      get { return allowDelete; }
      set { allowDelete = value; }
    }
    [Category("Behavior"), Description("If set to true, messageBox will be shown to confirm deleting")]
    public bool ConfirmDelete
    {
      get { return confirmDelete; }
      set { confirmDelete = value; }
    }
    #endregion

    #region ID
    [Browsable(false)]
    public int MenuItemRemoveID
    {
      set { itemRemove.TextID = value; }
    }
    [Browsable(false)]
    public int MenuItemFieldChooserID
    {
      set { itemFieldChooser.TextID = value; }
    }
    [Browsable(false)]
    public int MenuItemSortDownID
    {
      set { itemSortDown.TextID = value; }
    }
    [Browsable(false)]
    public int MenuItemSortUpID
    {
      set { itemSortUp.TextID = value; }
    }
    [Browsable(false)]
    public int MenuItemDeleteID
    {
      set { itemDelete.TextID = value; }
    }
    #endregion
    /// <summary>
    /// Exposes the context menu. Right-click clears its items and rebuilds them from MenuItems, so
    /// items must be added through AddMenuItem or AddMenuItemToBottom to survive.
    /// </summary>
    [Browsable(false)]
    public TzContextMenuStrip ContextMenu
    {
      get { return cm_Columns; }
    }
    #region Public

    [Browsable(false)]
    public new bool DesignMode
    {
      get { return base.DesignMode; }
    }
    [Browsable(false)]
    public bool NowEditing
    {
      get
      {
        if (workControl != null)
          return true;
        return false;
      }
    }
    /// <summary>
    /// Same count as DataSourceRowsCount: rows passing the current filter.
    /// </summary>
    public int RowsCount
    {
      get
      {
        if (DataSource != null)
          return DataSource.Count;
        return 0;
      }
    }
    [Browsable(false)]
    public bool Filtered
    {
      get
      {
        foreach (TzColumnReadOnly column in Columns)
          if (column.Filter.Filtered == true)
            return true;
        return false;
      }
    }
    #endregion
    #region Methods
    #region Protected
    /// <summary>
    /// Keeps sorting single-column by clearing the sort direction of every other column.
    /// </summary>
    protected virtual void OnColumnSorted(TzColumnReadOnly column)
    {
      foreach (TzColumnReadOnly c in Columns)
      {
        if (c != column)
          if (c.SortType != SortOrder.None)
            c.SortType = SortOrder.None;
      }
    }
    #endregion
    #region Internal
    //Column
    #region Events
    internal void Columns_ChangedPlaces(TzColumnReadOnly column)
    {
      CheckColumnsLeftRight();
      ResizeHor();
    }
    internal void Grid_ClearColumns()
    {
      BeginUpdate();

      CheckColumnsLeftRight();
      ResizeHor();

      EndUpdate();
    }
    /// <summary>
    /// Hosts the column's editor as a hidden child, so it can later be moved over a cell.
    /// </summary>
    internal void Grid_AddedColumn(TzColumnReadOnly column)
    {
      BeginUpdate();
      Control c = column.EditControl;
      if (!this.Controls.Contains(c))
      {
        this.Controls.Add(c);
        c.Visible = false;
      }

      CheckColumnsLeftRight();
      ResizeHor();

      EndUpdate();
    }
    internal void Grid_RemovedColumn(TzColumnReadOnly column, int index)
    {
      //Removed,so everything will go to left
      BeginUpdate();

      CheckColumnsLeftRight();
      EndUpdate();
    }
    /// <summary>
    /// A width change alters the total column width, so the full resize recomputes the horizontal
    /// bar, the client area and the bitmap.
    /// </summary>
    internal void Grid_ColumnWidthChanged(TzColumnReadOnly column)
    {
      BeginUpdate();

      CheckColumnsLeftRight();
      OnResize(EventArgs.Empty);

      EndUpdate();
    }
    /// <summary>
    /// Builds the sort clause for the helper column, for example "SORT_ORDER DESC"; derived grids
    /// can override it.
    /// </summary>
    protected virtual string OnDataSourceSort(TzColumnReadOnly column, string sortName)
    {
      return sortName + (column.SortType == SortOrder.Ascending ? " ASC" : " DESC");
    }
    /// <summary>
    /// Applies a column's sort to the view: it closes any editor, clears the other columns' sort,
    /// rebuilds the helper column from this column's values with its type and default, and sorts
    /// the view by it. A None sort type does nothing.
    /// </summary>
    internal void Grid_Sorted(TzColumnReadOnly column)
    {
      if (column.SortType == SortOrder.None)
        return;
      ControlLostFocus(false);
      BeginUpdate();

      OnColumnSorted(column);

      string s = column.Name;

      if (DataSource != null)
        if (DataSource.Table.Columns.Contains(s))
        {
          DataSource.Sort = string.Empty;
          if (dt.Columns.Contains(ColumnSortName))
            dt.Columns.Remove(ColumnSortName);

          dt.Columns.Add(ColumnSortName, dt.Columns[s].DataType);
          dt.Columns[ColumnSortName].DefaultValue = dt.Columns[s].DefaultValue;
          int count = dt.Rows.Count;
          for (int i = 0; i < count; i++)
            dt.Rows[i][ColumnSortName] = dt.Rows[i][s];

          DataSource.Sort = OnDataSourceSort(column, ColumnSortName);
        }

      EndUpdate();
    }
    internal void Grid_ColumnNameChanged(TzColumnReadOnly column)
    {
      BeginUpdate();
      CheckColumnsLeftRight();
      EndUpdate();
    }
    internal void Grid_UpdateBounds(TzColumnReadOnly column)
    {
      Rectangle rect = Rectangle.Empty;
      if (column != null && this.Visible == true)
      {
        int lineX2 = columnRight(column);
        int lineX1 = lineX2 - column.Width;
        if (lineX2 > 1 && lineX1 < ClientRectangle.Width)
        {
          rect.Size = new Size(column.Width - 3, defaultRowHeight - 2);
          rect.Y = CanSearch ? DefaultRowHeight : 0;
          rect.X = lineX1 + 1;
          rect.Location = this.PointToScreen(rect.Location);
        }
      }
    }
    internal void Grid_ColumnVisibleChanged(TzColumnReadOnly column)
    {
      BeginUpdate();
      CheckColumnsLeftRight();
      OnResize(EventArgs.Empty);
      EndUpdate();
    }
    internal void Grid_FilterAllowChanged(TzColumnReadOnly column)
    {

    }
    #endregion
    #region ColumnsLeftRight
    /// <summary>
    /// Rebuilds the left positions from the scroll offset, in collection order. Example: offset
    /// -150, A 100 wide, B hidden, C 80 wide gives A -150, B -50, C -50.
    /// </summary>
    private void CheckColumnsLeftRight()
    {
      ht_ColumnsLeft.Clear();
      int tempColumnLeft = ColumnsLeft;
      for (int i = 0; i < Columns.Count; i++)
      {
        TzColumnReadOnly column = Columns[i];
        ht_ColumnsLeft.Add(column.Name, tempColumnLeft);
        tempColumnLeft += GetColumnVisibleWidth(column);
      }
    }
    /// <summary>
    /// Scrolls so that the column is fully visible. A column starting left of the view resets the
    /// scroll to 0. One ending past the client width scrolls by the overflow: a right edge at 340
    /// in 300 px adds 40.
    /// </summary>
    private void CheckFutureColumnLeft(TzColumnReadOnly column)
    {
      if (ht_ColumnsLeft[column.Name] < 0)
      {
        hScrollBar.Value = 0;
        return;
      }
      int colsRight = columnRight(column) - ClientRectangle.Width;
      if (colsRight > 0)
        //Column is not completely seen
        hScrollBar.Value += colsRight;
    }
    #endregion
    //Rows
    #region Events
    public event EventHandler RowsCountChanged;
    protected virtual void OnRowsCountChanged()
    {
      if (RowsCountChanged != null)
        RowsCountChanged.Invoke(this, EventArgs.Empty);
    }
    /// <summary>
    /// Relayouts after the rows change and scrolls a single selected row back into view when it
    /// lies outside the visible page, using the same step as SelectRow. RowsCountChanged is raised
    /// afterwards.
    /// </summary>
    internal void Rows_CountChanged()
    {
      if (isDisposing == true)
        return;
      BeginUpdate();
      ResizeVert();
      if (vScrollBar != null)
        if (vScrollBar.Enabled == true)
          if (SelectedRowIndexes.Count == 1 && VisibleRowsCount <= RowsCount)
            if (_firstVisibleRowIndex > SelectedRowIndexes[0] || (_firstVisibleRowIndex + VisibleRowsCount) < SelectedRowIndexes[0])
            {
              int newPos = SelectedRowIndexes[0];
              vScrollBar.Value += newPos - (newPos < vScrollBar.Value ? _firstVisibleRowIndex : _lastVisibleRowIndex);
            }
      EndUpdate();
      OnRowsCountChanged();
    }
    /// <summary>
    /// Recomputes the visible range after the rows were reordered.
    /// </summary>
    internal void Rows_Sorted()
    {
      CheckVisibleRows();
    }
    protected virtual void OnFieldChooserClosed()
    {
    }
    /// <summary>
    /// Removes its own subscription so that the next FieldChooser_Click can add it again without
    /// duplicates.
    /// </summary>
    private void FieldChooser_Closing(object sender, CancelEventArgs e)
    {
      FieldChooser.Closing -= FieldChooser_Closing;
      OnFieldChooserClosed();
    }
    #endregion
    #endregion
    #endregion//Methods

    /// <summary>
    /// States of the mouse state machine. None and OnBorder come from hovering the header.
    /// DownColumn is a press in a header cell, which becomes a drag or a sort click. DownBorder is
    /// a press on a border, which becomes Move while the splitter is dragged.
    /// </summary>
    private enum TzMouseState
    {
      None,
      DownColumn,
      DownBorder,
      DD,
      OnBorder,
      Move
    }
  }
}
