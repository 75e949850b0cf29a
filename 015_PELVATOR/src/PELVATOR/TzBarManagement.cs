/*
 * Runs a toolbar of speed links: users fill it by dragging tree nodes onto it, reorder it by
 * dragging its buttons, and rename or remove buttons through the parent's context menu; a small
 * class beside it carries a report's Guid, filter ID and file path. A link with no sub-links
 * becomes a plain button, and a link with sub-links becomes a split button whose drop-down is
 * built recursively. Every link item keeps its ISpeedLink in Tag, so a click calls Go on it.
 * During a drag the pointer is turned into an insert slot (dragIndex), a marker is drawn there,
 * and the drop inserts or moves at dragIndex + 1 and raises Changed. Renaming swaps a button for
 * one shared text box and installs an application message filter until the edit is committed or
 * cancelled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
  /// <summary>
  /// Holds the identity of a selected report for other code: the report Guid, a filter ID that is
  /// -1 when no filter applies, and a file path that starts empty and is set directly by callers.
  /// </summary>
  public class TzReportIDs
  {
    /// <summary>
    /// Gets the ID of the selected report (extern usage)
    /// </summary>
    public Guid ReportID { get { return reportID; } }

    /// <summary>
    /// Gets the FilterID of the selected report (extern usage)
    /// </summary>
    public int ReportFilterID { get { return reportFilterID; } }

    /// <summary>
    /// ID of the selected report
    /// </summary>
    private Guid reportID = Guid.Empty;

    /// <summary>
    /// ID of the selected filter (-1 if no filter is selected)
    /// </summary>
    private readonly int reportFilterID = -1;

    /// <summary>
    /// Path of the Report
    /// </summary>
    public string FilePath = "";

    /// <summary>
    /// Initializes a new instance of the <see cref="TzReportIDs" /> class.
    /// </summary>
    /// <param name="reportID">ID of the Report.</param>
    /// <param name="reportFilterID">FilterID of Report. -1 if there is no filter</param>
    public TzReportIDs(Guid reportID, int reportFilterID)
    {
      this.reportID = reportID;
      this.reportFilterID = reportFilterID;
    }
  }

  public class TzBarManagement : TzToolStrip, IMessageFilter
  {
    /// <summary>
    /// Raised after a drop, after a single link is removed and after all links are cleared;
    /// renaming does not raise it.
    /// </summary>
    public event NullEventHandler Changed;

    private TzClientUI m_Parent;
    /// <summary>
    /// Mouse position at the last left press; a drag starts only once the mouse has moved more than
    /// 5 away from it.
    /// </summary>
    private Point dragPoint = Point.Empty;
    /// <summary>
    /// Item under the last left press, or null when the press hit no tagged item; it is cleared as
    /// soon as a drag starts.
    /// </summary>
    private ToolStripItem dragItem;
    /// <summary>
    /// Width used while the bar is empty, so that the hint text shows and the bar stays wide enough
    /// to take drops.
    /// </summary>
    private int minWidth = 240;
    /// <summary>
    /// Insert slot for the current drag: -2 means no valid target, -1 means before the first item,
    /// and any other value is the index of the item the new one goes after.
    /// </summary>
    private int dragIndex = -2;
    /// <summary>
    /// Area where the insert marker was last drawn; it is Empty when no marker is shown.
    /// </summary>
    private Rectangle arrowRect = Rectangle.Empty;
    /// <summary>
    /// One text box reused for every rename; while an edit runs it takes the renamed button's place
    /// in Items, and its Tag holds that button.
    /// </summary>
    private ToolStripTextBox tb_Renamer;
    private bool isShowIcons = true;

    private TzMenuItem mi_Rename;
    private TzMenuItem mi_RemoveLink;
    private TzMenuItem mi_RemoveAllLinks;

    private TzMenuItem mi_ShowIcons;

    private ToolStripSeparator mi_separator1;
    private ToolStripSeparator mi_separator2;

    /// <summary>
    /// Items this bar adds to the parent's context menu, kept here so that DoneControl can dispose
    /// them.
    /// </summary>
    private System.Collections.Generic.List<ToolStripItem> listItems = new System.Collections.Generic.List<ToolStripItem>();

    public TzBarManagement(TzClientUI parent)
    {
      this.m_Parent = parent;

      this.InitControl();
    }

    public bool ShowSpeedLinkIcons
    {
      get { return this.isShowIcons; }
      // Only a real change does any work; it updates the menu check mark and then resets each
      // item's image from its link, so icons come back without rebuilding the buttons.
      set
      {
        if (this.isShowIcons != value)
        {
          this.isShowIcons = value;
          this.mi_ShowIcons.Checked = value as bool? ?? false;

          this.SuspendLayout();
          foreach (ToolStripItem item in this.Items)
          {
            ISpeedLink link = item.Tag as ISpeedLink;

            item.Image = (this.isShowIcons ? link.Image : null);
            // Without an image an item falls back to text only, so hidden icons do not leave an
            // empty image slot.
            item.DisplayStyle = (item.Image != null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text);
          }
          // Layout is suspended for the loop so that the bar is laid out once, not once per item.
          this.ResumeLayout(true);
        }
      }
    }

    private void InitControl()
    {
      // Needed so that OnDragEnter, OnDragOver and OnDragDrop fire for tree nodes and bar buttons.
      this.AllowDrop = true;

      // The bar starts empty, so it starts at the minimum width.
      this.SetMinSize(this.minWidth);

      this.mi_Rename = new TzMenuItem("Rename");
      this.mi_Rename.TextID = 312;
      this.mi_Rename.ShortcutKeys = Keys.F2;
      this.mi_Rename.Click += new EventHandler(this.mi_Rename_Click);
      this.mi_RemoveLink = new TzMenuItem("Remove link");
      this.mi_RemoveLink.TextID = 313;
      this.mi_RemoveLink.Click += new EventHandler(this.mi_RemoveLink_Click);
      this.mi_RemoveAllLinks = new TzMenuItem("Remove all links");
      this.mi_RemoveAllLinks.TextID = 314;
      this.mi_RemoveAllLinks.Click += new EventHandler(this.mi_RemoveAllLinks_Click);

      this.mi_ShowIcons = new TzMenuItem("Show icons");
      this.mi_ShowIcons.TextID = 315;
      this.mi_ShowIcons.Click += new EventHandler(this.mi_ShowIcons_Click);
      // Starts the check mark in line with the initial icon setting.
      this.mi_ShowIcons.Checked = this.isShowIcons as bool? ?? false;

      this.mi_separator1 = new ToolStripSeparator();
      this.mi_separator2 = new ToolStripSeparator();

      // Order here is the order in which the items are appended to the context menu in
      // OnParentChanged.
      this.listItems.AddRange(new ToolStripItem[] {
          this.mi_separator1,
          this.mi_Rename,
          this.mi_RemoveLink,
          this.mi_RemoveAllLinks,
          this.mi_separator2,
          this.mi_ShowIcons
      });

      this.tb_Renamer = new ToolStripTextBox();
    }

    private void DoneControl()
    {
      while (this.listItems.Count > 0)
      {
        this.listItems[0].Dispose();
        this.listItems.RemoveAt(0);
      }
      if (this.tb_Renamer != null)
      {
        this.tb_Renamer.Dispose();
        this.tb_Renamer = null;
      }
    }

    private void HideSeparators()
    {
    }

    private void ShowSeparators()
    {
    }

    /// <summary>
    /// Keeps the current height and changes only the width limit; a width of 0 removes the limit
    /// but leaves the size alone, so the bar can shrink to fit its items.
    /// </summary>
    private void SetMinSize(int width)
    {
      this.MinimumSize = new Size(width, this.Height);

      if (width > 0)
      {
        this.Size = this.MinimumSize;
      }
    }

    /// <summary>
    /// Returns false only when the bar has items and the pointer is over none of them, which
    /// callers turn into DragDropEffects.None. The marker is redrawn only when the slot changes, so
    /// repeated drag-over events in the same half of an item cost nothing. On an empty bar the
    /// marker is drawn once and dragIndex stays at -2.
    /// </summary>
    private bool ProcessArrow(DragEventArgs drgevent)
    {
      if (this.Items.Count > 0)
      {
        Point localPoint = this.PointToClient(new Point(drgevent.X, drgevent.Y));
        int index = this.FindNewItemIndex(localPoint);
        if (index == -2)
        {
          this.HideArrow();
          return false;
        }

        if (this.dragIndex != index)
        {
          this.dragIndex = index;
          this.ShowArrow();
        }
      }
      else if (this.arrowRect == Rectangle.Empty)
      {
        this.ShowArrow();
      }

      return true;
    }

    /// <summary>
    /// Invalidates the old marker area first so the next repaint erases it, then works out a
    /// 6-pixel-wide strip: at x 6 on an empty bar, on the left edge of the first item for slot -1,
    /// or on the right edge of the slot's item otherwise.
    /// </summary>
    private void ShowArrow()
    {
      if (this.arrowRect != Rectangle.Empty)
      {
        this.Invalidate(this.arrowRect);
      }
      if (this.Items.Count == 0)
      {
        this.arrowRect = new Rectangle(6, 1, 6, this.Height - 3);
      }
      else if (this.dragIndex == -1)
      {
        ToolStripItem item = this.Items[0];
        this.arrowRect = new Rectangle(item.Bounds.Left, 1, 6, this.Height - 3);
      }
      else
      {
        ToolStripItem item = this.Items[dragIndex];
        this.arrowRect = new Rectangle(item.Bounds.Right - 6, 1, 6, this.Height - 3);
      }

      // The marker is drawn straight onto the control, outside OnPaint, so any repaint of that
      // area clears it; HideArrow depends on this. Example: with Height 25 on an empty bar the
      // strip is (6,1,6,22), the centre x is 9, and the solid bar runs from y 4 for 17 pixels
      // between two short caps.
      using (Graphics g = this.CreateGraphics())
      {
        Point p = new Point(this.arrowRect.Left + this.arrowRect.Width / 2, this.arrowRect.Top);
        int h = this.arrowRect.Height;

        g.DrawLine(Pens.Black, p.X - 2, p.Y + 2, p.X + 1, p.Y + 2);
        g.DrawLine(Pens.Black, p.X - 3, p.Y + 1, p.X + 2, p.Y + 1);

        g.DrawLine(Pens.Black, p.X - 2, p.Y + h - 2, p.X + 1, p.Y + h - 2);
        g.DrawLine(Pens.Black, p.X - 3, p.Y + h - 1, p.X + 2, p.Y + h - 1);

        g.FillRectangle(Brushes.Black, new Rectangle(p.X - 1, p.Y + 3, 2, h - 5));
      }
    }

    /// <summary>
    /// Also resets dragIndex to -2 so a stale slot is not used by the next drop; it does nothing
    /// when no marker is shown.
    /// </summary>
    private void HideArrow()
    {
      if (this.arrowRect != Rectangle.Empty)
      {
        this.Invalidate(this.arrowRect);
        this.arrowRect = Rectangle.Empty;
        this.dragIndex = -2;
      }
    }

    private void StartRename(ToolStripItem item)
    {
      // A text box that already has an owner means an edit is in progress, so a second rename is
      // ignored.
      if (this.tb_Renamer.Owner != null || item.Tag == null)
        return;

      if (!(item.Tag is ISpeedLink))
        return;

      this.tb_Renamer.Tag = item;
      this.tb_Renamer.Text = item.Text;
      this.tb_Renamer.KeyPress += new KeyPressEventHandler(this.tb_Renamer_KeyPress);
      this.tb_Renamer.LostFocus += new EventHandler(this.tb_Renamer_LostFocus);

      // The text box takes the button's exact index, so the edit appears where the button was.
      int index = this.Items.IndexOf(item);
      this.Items.RemoveAt(index);
      this.Items.Insert(index, this.tb_Renamer);
      this.tb_Renamer.Focus();

      // From here PreFilterMessage sees every application message, so a click outside the bar can
      // end the edit.
      Application.AddMessageFilter(this);
    }

    /// <summary>
    /// isRename true commits the typed text and false restores the button unchanged. The filter and
    /// handlers are removed before the text box leaves Items, so the focus loss that the swap
    /// causes cannot call this method a second time.
    /// </summary>
    private void FinishRename(bool isRename)
    {
      Application.RemoveMessageFilter(this);

      this.tb_Renamer.KeyPress -= this.tb_Renamer_KeyPress;
      this.tb_Renamer.LostFocus -= this.tb_Renamer_LostFocus;

      ToolStripItem item = this.tb_Renamer.Tag as ToolStripItem;

      if (isRename)
      {
        string text = this.tb_Renamer.Text.Trim();
        ILocItem locItem = item as ILocItem;
        ISpeedLink link = item.Tag as ISpeedLink;

        // Empty or unchanged text goes back to the link's own text and TextID, so the label stays
        // localized; any other text is stored with TextID 0 as a custom label.
        if ((text == string.Empty) || (link.Text == text))
        {
          locItem.Text = link.Text;
          locItem.TextID = (int)link.TextID;
        }
        else
        {
          locItem.TextID = 0;
          locItem.Text = text;
        }
      }

      // The original button goes back into the text box's slot, then takes focus and selection so
      // keyboard use continues from it.
      int index = this.Items.IndexOf(this.tb_Renamer);
      this.Items.RemoveAt(index);
      this.Items.Insert(index, item);
      this.Focus();
      item.Select();
      this.tb_Renamer.Tag = null;
    }

    public ToolStripItem AddSpeedLink(ISpeedLink link)
    {
      return AddSpeedLink(link, -1);
    }

    /// <summary>
    /// Add speedlink to bar at the specified index.
    /// </summary>
    /// <param name="link">Speedlink object</param>
    /// <param name="index">Insert index in bar</param>
    public ToolStripItem AddSpeedLink(ISpeedLink link, int index)
    {
      // The choice depends only on sub-links. For example, a link with no sub-links becomes a
      // plain button, and one with two sub-links becomes a split button whose main part runs the
      // link and whose drop-down lists the two.
      ToolStripItem newItem = null;

      if (link.Links.Count == 0)
      {
        TzToolStripButton btn = new TzToolStripButton();
        btn.replaceText = true;
        btn.Click += new EventHandler(this.btn_Click);
        btn.Text = link.Text;
        btn.TextID = link.TextID;
        newItem = btn;
      }
      else
      {
        TzToolStripSplitButton btn = new TzToolStripSplitButton();
        btn.replaceText = true;
        btn.ButtonClick += new EventHandler(this.btn_Click);
        btn.Text = link.Text;
        btn.TextID = link.TextID;
        this.ProcessSubLinks(link, btn.DropDownItems);
        newItem = btn;
      }
      newItem.Tag = link;
      if (this.isShowIcons)
        newItem.Image = link.Image;
      // The display style follows whether an image was actually set, so a link without an image
      // stays text-only even when icons are shown.
      if (newItem.Image != null)
        newItem.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
      else
        newItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
      newItem.ToolTipText = link.Text;
      // Right-clicks on each button go through btn_MouseDown so that Rename and Remove link act on
      // that button.
      newItem.MouseDown += new MouseEventHandler(this.btn_MouseDown);
      // -1 means append; every other value is passed to Insert unchanged.
      if (index == -1)
        index = this.Items.Count;
      this.Items.Insert(index, newItem);


      return newItem;
    }

    /// <summary>
    /// Remove speedlink from bar
    /// </summary>
    /// <param name="link">speedlink object</param>
    public void RemoveSpeedLink(ISpeedLink link)
    {
      throw new Exception("TODO");
    }

    /// <summary>
    /// A null item is ignored. The parent is told through HideBarManagement, and then Changed is
    /// raised.
    /// </summary>
    public void RemoveItem(ToolStripItem itemToRemove)
    {
      if (itemToRemove == null)
        return;

      this.Items.Remove(itemToRemove);
      this.ShowSeparators();
      if (m_Parent != null)
        m_Parent.HideBarManagement();

      this.Changed?.Invoke();
    }

    /// <summary>
    /// Builds one menu item per sub-link and recurses into that item's own drop-down, so the menu
    /// depth matches the depth of the link tree; each item runs its link through item_Click.
    /// </summary>
    public void ProcessSubLinks(ISpeedLink link, ToolStripItemCollection items)
    {
      foreach (ISpeedLink subLink in link.Links)
      {
        TzMenuItem btn = new TzMenuItem(subLink.Text);
        btn.replaceText = true;
        btn.Tag = subLink;
        btn.Text = subLink.Text;
        btn.TextID = subLink.TextID;
        btn.Click += new EventHandler(this.item_Click);

        if (subLink.Links.Count > 0)
          this.ProcessSubLinks(subLink, btn.DropDownItems);

        items.Add(btn);
      }
    }

    /// <summary>
    /// Skips items with no Tag, so a press on anything without a link cannot start a drag.
    /// </summary>
    public ToolStripItem FindItem(Point p)
    {
      foreach (ToolStripItem item in this.Items)
      {
        if (item.Tag == null)
          continue;
        if (item.Bounds.Contains(p))
          return item;
      }
      return null;
    }

    /// <summary>
    /// Unlike FindItem this checks every item; it returns -1 when the point is over none of them.
    /// </summary>
    public int FindItemIndex(Point p)
    {
      foreach (ToolStripItem item in this.Items)
      {
        if (item.Bounds.Contains(p))
          return this.Items.IndexOf(item);
      }
      return -1;
    }

    /// <summary>
    /// Maps a point to a slot: the left half of an item gives the slot before it, and the right
    /// half gives the item itself. Example: with item 0 covering x 0 to 40 and item 1 covering x 40
    /// to 100, x 50 gives 0, x 80 gives 1, x 10 gives -1, and a point over no item gives -2.
    /// </summary>
    public int FindNewItemIndex(Point p)
    {
      int index = this.FindItemIndex(p);

      if (index == -1)
        return -2;

      ToolStripItem item = this.Items[index];

      if (p.X < item.Bounds.Left + item.Bounds.Width / 2)
        index--;

      return index;
    }

    protected override void OnParentChanged(EventArgs e)
    {
      base.OnParentChanged(e);

      // The bar shares the parent's context menu instead of having its own. Rename and Remove link
      // start hidden and are shown only for a right-click on a button.
      if (this.Parent != null)
      {
        this.mi_Rename.Visible = false;
        this.mi_RemoveLink.Visible = false;

        this.ContextMenuStrip = this.Parent.ContextMenuStrip;
        this.ContextMenuStrip.Items.AddRange(this.listItems.ToArray());
      }
    }

    protected override void OnItemAdded(ToolStripItemEventArgs e)
    {
      base.OnItemAdded(e);
      // Once the bar has any item, the width limit is dropped so the bar fits its buttons.
      if (this.Items.Count > 0)
        this.SetMinSize(0);
    }

    protected override void OnItemRemoved(ToolStripItemEventArgs e)
    {
      base.OnItemRemoved(e);
      // An empty bar goes back to the fixed minimum width so that it stays a visible drop target.
      if (this.Items.Count == 0)
        this.SetMinSize(this.minWidth);
    }

    protected override void OnMouseDown(MouseEventArgs mea)
    {
      base.OnMouseDown(mea);
      if (mea.Button == MouseButtons.Left)
      {
        this.dragPoint = mea.Location;
        this.dragItem = this.FindItem(mea.Location);
      }
    }

    protected override void OnMouseMove(MouseEventArgs mea)
    {
      base.OnMouseMove(mea);
      // The 5 threshold keeps an ordinary click from starting a drag. dragItem is cleared before
      // DoDragDrop so that one press starts only one drag.
      if ((mea.Button == MouseButtons.Left) && (dragItem != null) && (TzUtils.Distance(mea.Location, this.dragPoint) > 5))
      {
        object item = this.dragItem;
        this.dragItem = null;
        this.DoDragDrop(item, DragDropEffects.Move);
      }
    }

    protected override void OnDragDrop(DragEventArgs drgevent)
    {
      base.OnDragDrop(drgevent);
      // Tree nodes are added as new links, and a TzReportInfo or a report-filter data row is first
      // wrapped in a TzReportLink.
      if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
      {
        ISpeedLink l = null;
        TreeNode node = drgevent.Data.GetData(typeof(TreeNode)) as TreeNode;

        if (node.Tag is ISpeedLink)
        {
          l = node.Tag as ISpeedLink;
        }
        else if (node.Tag is TzReportInfo)
        {
          l = new TzReportLink(node.Tag as TzReportInfo);
        }
        else if (node.Tag is TzDataRow)
        {
          TzDataRow dr = node.Tag as TzDataRow;
          if (dr.TableEnum.Equals(TzTable.ReportFilter))
            l = new TzReportLink(new TzReportFilterDataRow(dr));
        }

        if (l != null)
        {
          this.SuspendLayout();
          // dragIndex + 1 turns the slot into an insert position: slot -1 inserts at 0, and on an
          // empty bar slot -2 gives -1, which appends.
          this.AddSpeedLink(l, this.dragIndex + 1);
          this.ShowSeparators();
          this.ResumeLayout();
        }
      }
      else if (drgevent.Data.GetDataPresent(typeof(TzToolStripButton)) || drgevent.Data.GetDataPresent(typeof(TzToolStripSplitButton)))
      {
        ToolStripItem item = null;
        if (drgevent.Data.GetDataPresent(typeof(TzToolStripButton)))
          item = drgevent.Data.GetData(typeof(TzToolStripButton)) as TzToolStripButton;
        else if (drgevent.Data.GetDataPresent(typeof(TzToolStripSplitButton)))
          item = drgevent.Data.GetData(typeof(TzToolStripSplitButton)) as TzToolStripSplitButton;

        if (item != null)
        {
          this.SuspendLayout();
          // The target item is looked up again after the dragged item is removed, because removal
          // shifts indexes. Example: with A, B, C, dropping A in slot 1 (after B) removes A, finds
          // B at 0 and inserts A at 1, giving B, A, C. Dropping an item onto its own slot leaves
          // it where it is.
          ToolStripItem existingItem = this.dragIndex == -1 ? null : this.Items[this.dragIndex];
          if (item != existingItem)
          {
            this.Items.Remove(item);
            int index = existingItem == null ? -1 : this.Items.IndexOf(existingItem);
            this.Items.Insert(index + 1, item);
          }
          this.ShowSeparators();
          this.ResumeLayout();
        }
      }

      // The marker is cleared and Changed is raised after every drop, including one that added
      // nothing.
      this.HideArrow();
      this.Changed?.Invoke();
    }

    protected override void OnDragEnter(DragEventArgs drgevent)
    {
      base.OnDragEnter(drgevent);
      this.HideSeparators();

      // Tree nodes are offered as Link when their Tag is a speed link, report info or a
      // report-filter row; buttons dragged within the bar are offered as Move. Either way the
      // effect becomes None when the pointer is on no slot.
      if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
      {
        TreeNode node = drgevent.Data.GetData(typeof(TreeNode)) as TreeNode;

        var bSuccess = false;

        if (node.Tag is ISpeedLink)
        {
          bSuccess = true;
        }
        else if (node.Tag is TzReportInfo)
        {
          TzReportInfo info = node.Tag as TzReportInfo;
          bSuccess = true;
        }
        else if (node.Tag is TzDataRow && (node.Tag as TzDataRow).TableEnum.Equals(TzTable.ReportFilter))
        {
          bSuccess = true;
        }

        if (bSuccess)
        {
          drgevent.Effect = DragDropEffects.Link;
          if (this.ProcessArrow(drgevent))
            drgevent.Effect = DragDropEffects.Link;
          else
            drgevent.Effect = DragDropEffects.None;
        }
        else
          drgevent.Effect = DragDropEffects.None;
      }
      else if ((drgevent.Data.GetDataPresent(typeof(TzToolStripButton))) || (drgevent.Data.GetDataPresent(typeof(TzToolStripSplitButton))))
      {
        if (this.ProcessArrow(drgevent))
          drgevent.Effect = DragDropEffects.Move;
        else
          drgevent.Effect = DragDropEffects.None;
      }
    }

    /// <summary>
    /// Uses the same acceptance rules as OnDragEnter, repeated on every move so that the marker
    /// follows the pointer.
    /// </summary>
    protected override void OnDragOver(DragEventArgs drgevent)
    {
      base.OnDragOver(drgevent);
      if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
      {
        TreeNode node = drgevent.Data.GetData(typeof(TreeNode)) as TreeNode;

        var bSuccess = false;

        if (node.Tag is ISpeedLink)
        {
          bSuccess = true;
        }
        else if (node.Tag is TzReportInfo)
        {
          TzReportInfo info = node.Tag as TzReportInfo;
          bSuccess = true;
        }
        else if (node.Tag is TzDataRow && (node.Tag as TzDataRow).TableEnum.Equals(TzTable.ReportFilter))
        {
          bSuccess = true;
        }

        if (bSuccess)
        {
          drgevent.Effect = DragDropEffects.Link;
          if (this.ProcessArrow(drgevent))
            drgevent.Effect = DragDropEffects.Link;
          else
            drgevent.Effect = DragDropEffects.None;
        }
        else
          drgevent.Effect = DragDropEffects.None;
      }
      else if ((drgevent.Data.GetDataPresent(typeof(TzToolStripButton))) || (drgevent.Data.GetDataPresent(typeof(TzToolStripSplitButton))))
      {
        if (this.ProcessArrow(drgevent))
          drgevent.Effect = DragDropEffects.Move;
        else
          drgevent.Effect = DragDropEffects.None;
      }
    }

    /// <summary>
    /// Removes the marker when the drag leaves, so no stale marker or slot is left behind.
    /// </summary>
    protected override void OnDragLeave(EventArgs e)
    {
      base.OnDragLeave(e);
      this.HideArrow();
      this.ShowSeparators();
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
      base.OnPaintBackground(e);

      // An empty bar shows a centred, non-wrapping hint in the menu font.
      if (this.Items.Count == 0)
      {
        StringFormat sf = new StringFormat();
        sf.Alignment = StringAlignment.Center;
        sf.LineAlignment = StringAlignment.Center;
        sf.FormatFlags = StringFormatFlags.NoWrap;
        e.Graphics.DrawString(TzLocalization.CreateText(520093, "   Drag items here ...   "),
            SystemFonts.MenuFont, SystemBrushes.ControlText, new Rectangle(0, 0, Width, Height), sf);
      }
    }

    protected override bool ProcessCmdKey(ref Message m, Keys keyData)
    {
      // F2 starts renaming the first selected item that holds a speed link; the key is still
      // passed to the base class afterwards.
      if (keyData == Keys.F2)
      {
        foreach (ToolStripItem item in this.Items)
        {
          if (item.Selected)
          {
            if (item.Tag != null)
            {
              if (item.Tag is ISpeedLink)
              {
                this.StartRename(item);
                break;
              }
            }
          }
        }
      }
      return base.ProcessCmdKey(ref m, keyData);
    }

    protected override void Dispose(bool disposing)
    {
      // DoneControl runs after the base class, and only for an explicit dispose, to free the menu
      // items and the text box created in InitControl.
      base.Dispose(disposing);
      if (disposing)
        this.DoneControl();
    }

    private void btn_MouseDown(object sender, MouseEventArgs e)
    {
      // The clicked button is stored in each menu item's Tag for the click handlers. Closed is
      // hooked so that the two items are hidden again when the menu closes.
      if (e.Button == MouseButtons.Right)
      {
        this.mi_Rename.Visible = this.mi_Rename.Enabled = true;
        this.mi_Rename.Tag = sender;
        this.mi_RemoveLink.Visible = this.mi_RemoveLink.Enabled = true;
        this.mi_RemoveLink.Tag = sender;

        if (this.ContextMenuStrip != null)
          this.ContextMenuStrip.Closed += new ToolStripDropDownClosedEventHandler(this.cm_Closed);
      }
    }

    private void cm_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
      // Unhooks itself on every close, so one right-click adds exactly one handler. The new
      // delegate matches the old one because both have the same target and method.
      if (this.ContextMenuStrip != null)
        this.ContextMenuStrip.Closed -= new ToolStripDropDownClosedEventHandler(this.cm_Closed);

      this.mi_RemoveLink.Visible = this.mi_RemoveLink.Enabled = false;
      this.mi_Rename.Visible = this.mi_Rename.Enabled = false;
    }

    private void mi_ShowIcons_Click(object sender, EventArgs e)
    {
      // Toggles through the property, which also updates the check mark and every item's image.
      this.ShowSpeedLinkIcons = !this.isShowIcons as bool? ?? false;
    }

    private void btn_Click(object sender, EventArgs e)
    {
      ToolStripItem item = sender as ToolStripItem;
      ISpeedLink link = item.Tag as ISpeedLink;
      link.Go();
    }

    private void mi_Rename_Click(object sender, EventArgs e)
    {
      ToolStripItem item = sender as ToolStripItem;
      if (item == null)
        return;
      // The menu item's Tag is the button set by btn_MouseDown; without one there is nothing to
      // rename.
      ToolStripItem origin = item.Tag as ToolStripItem;
      if (origin == null)
        return;

      this.StartRename(origin);
    }

    private void tb_Renamer_KeyPress(object sender, KeyPressEventArgs e)
    {
      // A carriage return commits the edit, code 27 cancels it, and every other key is left to the
      // text box.
      if (e.KeyChar == '\r')
      {
        this.FinishRename(true);
        return;
      }
      if (e.KeyChar == (char)27)
      {
        this.FinishRename(false);
        return;
      }
    }

    private void tb_Renamer_LostFocus(object sender, EventArgs e)
    {
      // Moving focus away commits, just as Enter does.
      this.FinishRename(true);
    }

    private void mi_RemoveLink_Click(object sender, EventArgs e)
    {
      // The menu item's Tag holds the button that was right-clicked.
      ToolStripItem linkToRemove = (sender as ToolStripItem).Tag as ToolStripItem;
      this.RemoveItem(linkToRemove);
    }

    private void mi_RemoveAllLinks_Click(object sender, EventArgs e)
    {
      // Clearing happens only after the user confirms with OK.
      if (MessageBox.Show(TzLocalization.CreateToolTipText(316, "Do you really want to delete all links?"),
          TzLocalization.CreateText(316, "Remove All Links"),
          MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
      {
        this.Items.Clear();
        if (m_Parent != null)
          m_Parent.HideBarManagement();
        this.Changed?.Invoke();
      }
    }

    private void item_Click(object sender, EventArgs e)
    {
      ToolStripItem item = sender as ToolStripItem;
      ISpeedLink link = item.Tag as ISpeedLink;
      link.Go();
    }

    private void TopToolStripPanel_MouseDown(object sender, MouseEventArgs e)
    {
      this.FinishRename(true);
    }

    /// <summary>
    /// While a rename runs, messages 513 or 516 aimed at any window other than the bar or the text
    /// box commit the edit. Returning false lets every message go on as normal.
    /// </summary>
    public bool PreFilterMessage(ref Message m)
    {
      if (this.tb_Renamer != null)
      {
        if ((m.HWnd != this.Handle) && (m.HWnd != this.tb_Renamer.TextBox.Handle))
        {
          if ((m.Msg == 513) || (m.Msg == 516))
          {
            this.FinishRename(true);
          }
        }
      }
      return false;
    }
  }
}
