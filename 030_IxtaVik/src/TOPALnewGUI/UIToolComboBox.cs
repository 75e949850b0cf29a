/*
 * Tool bar item made of a caption and a drop-down box, with a nested pop-up form that lists the
 * items and reports the choice back. The item measures itself as caption rectangle plus box
 * rectangle. A press inside the narrow button strip at the box's far end opens the pop-up under
 * it. The pop-up draws and hit-tests the shared item collection, placing items by BorderWidth and
 * ItemsHeight, and scrolls with its own scroll bar when there are more than VisibleItemsCount.
 * Choosing an item hides the pop-up, updates SelectedIndex (raising OnSelectedIndexChanged) and
 * then raises OnClick. An application message filter closes the pop-up on certain messages while
 * the pointer is outside it.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace PelriDor
{
    /// <summary>
    /// 各ツールバーに表示される<b>UIToolComboBox</b>をあらわします。
    /// </summary>
    public class UIToolComboBox : UIToolButton
    {
        /// <summary>
        /// Item collection, created with this item as its owner in both constructors.
        /// </summary>
        private UIComboBoxItemsCollection m_items;
        /// <summary>
        /// Box width on a horizontal bar, box length on a vertical one, and the pop-up's width.
        /// </summary>
        private int m_comboBoxWidth = 100;
        /// <summary>
        /// Number of rows shown before the pop-up switches to scrolling.
        /// </summary>
        private int m_visibleItemCount = 10;
        private UIComboForm m_comboForm;
        private String m_text = String.Empty;
        /// <summary>
        /// -1 means nothing is selected; SelectedItem then returns null.
        /// </summary>
        private int m_selectedIndex = -1;
        /// <summary>
        /// Inset of the item rows from the pop-up's edges; it has no setter, so it stays 2.
        /// </summary>
        private int m_borderWidth = 2;
        private int m_itemsHeight;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// クリックされたとき呼ばれるイベントハンドラ
        /// </summary>
        public event UIToolComboBoxClickEventHandler OnClick;

        /// <summary>
        /// ボックス選択インデックス変更時によばれるイベントハンドラ
        /// </summary>
        public event UIToolComboBoxClickEventHandler OnSelectedIndexChanged;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="text">表示テキスト＝メンバ名</param>
        public UIToolComboBox(String text)
        {
            this.Text = text;
            m_itemsHeight = 15;
            m_items = new UIComboBoxItemsCollection(this);
            // Starting width only; MeasureItem replaces it once the item is on a bar.
            Width = 60;
            InitializeComponent();

        }//UIToolCombobox(String)


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UIToolComboBox()
        {
            m_itemsHeight = 15;
            m_items = new UIComboBoxItemsCollection(this);
            Width = 60;
            InitializeComponent();

        }//UIToolCombobox()


        //#####################################################
        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion

        //#####################################################
        /// <summary>
        /// ボタン外接矩形を取得します。
        /// </summary>
        /// <returns></returns>
        public Rectangle GetButtonRectangle()
        {
            // The drop-down button is an 11 px strip at the far end of the item. Horizontally, at
            // Location (100, 2) with Width 170 and Height 20, it is (258, 3, 11, 18). Vertically
            // it spans the box's width less 2 px across the bottom 12 px.
            if (IsVertical)
            {
                return new Rectangle(GetComboBoxRectangle().Location.X + 1, Location.Y + Height - 12,
                    GetComboBoxRectangle().Width - 2, 11);
            }
            else
            {
                return new System.Drawing.Rectangle(this.Location.X + Width - 12, this.Location.Y + 1,
                    11, Height - 2);

            }

        }//GetButtonRectangle()


        //#####################################################
        public Rectangle GetTextRectagle()
        {
            // Empty when the caption is hidden, so the box starts at the item's edge and
            // MeasureItem counts no label.
            if (!ShowCaption)
            {
                return new Rectangle(0, 0, 0, 0);
            }
            // Requires Parent, since the text is measured with the parent bar's Graphics.
            Graphics g = Parent.CreateGraphics();
            StringFormat strFormat = new StringFormat();
            strFormat.Alignment = StringAlignment.Center;
            strFormat.LineAlignment = StringAlignment.Center;
            if (IsVertical)
            {
                strFormat.FormatFlags = StringFormatFlags.DirectionVertical;
            }
            else
            {
                strFormat.FormatFlags = StringFormatFlags.NoWrap;
            }
            Size strSize = g.MeasureString(Text, Font, this.Parent.ItemsRectangle.Width, strFormat).ToSize();
            strFormat.Dispose();
            g.Dispose();
            if (IsVertical)
            {
                // Six pixels of padding are added along the bar's axis: a caption measured 40 wide
                // gives a 46 px label area.
                return new Rectangle(Bounds.Left, Location.Y, Width, strSize.Height + 6);
            }
            else
            {
                return new Rectangle(Bounds.Left, Location.Y, strSize.Width + 6, Height);
            }

        }//GetTextRectangle()


        //#####################################################
        public Rectangle GetComboBoxRectangle()
        {
            if (IsVertical)
            {
                // On a vertical bar m_comboBoxWidth becomes the box's height, and the box is inset
                // 4 px and made 6 px narrower than the item.
                return new Rectangle(Location.X + 4, Location.Y + GetTextRectagle().Height, Width - 6, m_comboBoxWidth);

            }
            else
            {
                return new Rectangle(Location.X + GetTextRectagle().Width, Location.Y, m_comboBoxWidth, Height);
            }

        }//GetComboBoxRectangle()


        #region Items
        //#####################################################
        //アイテムの位置
        public void RelocateItems()
        {
            // Rows stack from the border inset: with border 2 and row height 15, item 3 sits at
            // (2, 47).
            for (int i = 0; i < m_items.Count; i++)
            {
                this.m_items.GetComboBoxItem(i).Location = new Point(m_borderWidth, i * m_itemsHeight + m_borderWidth);
            }

        }//RelocateItems()

        //#####################################################
        public void InvalidateForm(Rectangle rect)
        {
            // Both overloads need the pop-up form, which exists only after the first press on the
            // drop-down button.
            m_comboForm.Invalidate(rect);

        }//InvalidateForm(Rect)


        //#####################################################
        public void InvalidateForm()
        {
            m_comboForm.Refresh();

        }//InvalidateForm()

        #endregion Items

        //#####################################################
        protected override void Dispose(bool disposing)
        {
            if (m_comboForm != null)
            {
                this.m_comboForm.Dispose();
            }
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);

        }//Dispose()

        #region Public メソッド


        //#####################################################
        /// <summary>
        /// コンボボックスを描画します。
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphics g)
        {
            // The draw manager paints the whole combo; the base drawing is not run.
            TzUIDrawManager.DrawManager.DrawBarComboBox(this, g);

        }//DrawItem()


        //#####################################################
        public override void OnMouseDown(MouseEventArgs e)
        {
            // A press while the pop-up is open only closes it, so the drop-down button toggles the
            // list.
            if ((m_comboForm != null) && m_comboForm.Visible)
            {
                this.m_comboForm.Hide();
                return;
            }
            // Without a parent bar there is no layout to hit-test or place the pop-up against.
            if (this.Parent == null)
            {
                return;
            }
            base.OnMouseDown(e);
            // Only the button strip opens the list; presses on the caption or box text get just
            // the base handling.
            if (GetButtonRectangle().Contains(e.X, e.Y))
            {
                if (m_comboForm == null)
                {
                    m_comboForm = new UIComboForm(this);
                }
                // The height fits the item count when no scrolling is needed; Show sets the final
                // height anyway.
                if (m_items.Count <= m_visibleItemCount)
                {
                    m_comboForm.Height = m_items.Count * m_itemsHeight;
                }

                // By default the pop-up opens just under the box. On Left or Right bar positions
                // it anchors at the item's bottom instead, and Right aligns the pop-up's right
                // edge with the button's right edge using the width from the last opening.
                Point startPoint = new Point(GetComboBoxRectangle().Left, GetComboBoxRectangle().Y + Height + 1);
                switch (Position)
                {
                    case UIBarPosition.Left:
                        startPoint = new Point(GetButtonRectangle().Left,
                            Bounds.Bottom);
                        break;
                    case UIBarPosition.Right:
                        startPoint = new Point(GetButtonRectangle().Right - m_comboForm.Width,
                            Bounds.Bottom);
                        break;
                }
                m_comboForm.Width = GetComboBoxRectangle().Width;
                // The start point is in the parent bar's client coordinates and is converted to
                // screen coordinates for the pop-up.
                m_comboForm.Show(Parent.PointToScreen(startPoint));
            }

        }//OnMouseDown()


        //#####################################################
        public override void OnMouseMove(MouseEventArgs e)
        {
            // The highlight applies only while the pointer is over the box part, not the caption.
            if (GetComboBoxRectangle().Contains(e.X, e.Y))
            {
                this.State |= DrawItemState.Selected;
            }
            else
            {
                this.State &= ~DrawItemState.Selected;
            }

        }//OnMouseMove()


        //#####################################################
        public override void OnMouseEnter(EventArgs e)
        {
            // The enter event carries no position, so the current cursor position is converted
            // into the bar's coordinates.
            if (GetComboBoxRectangle().Contains(this.Parent.PointToClient(Cursor.Position)))
            {
                this.State |= DrawItemState.Selected;
            }
            else
            {
                this.State &= ~DrawItemState.Selected;
            }

        }//OnMouseEnter()


        //#####################################################
        public override void MeasureItem()
        {
            if (!IsVertical)
            {
                // A 46 px caption area plus the default 100 px box gives a 146 px wide item; the
                // height is the item's current height.
                Size = new Size(GetTextRectagle().Width + GetComboBoxRectangle().Width, GetTextRectagle().Height);
            }
            else
            {
                // On a vertical bar the length is caption height plus box length, and the width is
                // the item's current width.
                Size = new Size(GetTextRectagle().Width, GetComboBoxRectangle().Height + GetTextRectagle().Height);
            }

        }//MeasureItem()


        #endregion Public メソッド


        #region ComboBox Members

        //#####################################################
        /// <summary>
        /// ドロップダウンの項目の高さを取得/設定します。
        /// </summary>
        public int ItemsHeight
        {
            get { return m_itemsHeight; }
            set { m_itemsHeight = value; }
        }

        #endregion ComboBox Members

        //###########################################
        //プロパティ
        //###########################################
        /// <summary>
        /// コントロールのアイテムコレクションを取得します。
        /// </summary>
        [Editor(typeof(UIComboBoxItemColectionEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UIComboBoxItemsCollection Items
        {
            get { return this.m_items; }
        }

        //#####################################################
        /// <summary>
        /// ドロップダウンの幅を設定/取得します。
        /// </summary>
        public int ComboBoxWidth
        {
            get { return m_comboBoxWidth; }
            set
            {
                m_comboBoxWidth = value;
            }
        }//ComboBoxWidth


        //#####################################################
        public int SelectedIndex
        {
            get
            {
                return m_selectedIndex;
            }
            set
            {
                // Only a real change raises the event and repaints; assigning the same index does
                // nothing. The event carries the item at the new index.
                if (m_selectedIndex != value)
                {
                    m_selectedIndex = value;
                    if (OnSelectedIndexChanged != null)
                    {
                        UIToolComboBoxEventsArgs upsEevet = new UIToolComboBoxEventsArgs(this.m_items.GetComboBoxItem(value));
                        this.OnSelectedIndexChanged(this, upsEevet);
                    }
                    this.DrawItem();
                }
            }
        }//SelectedIndex


        //#####################################################
        public Object SelectedItem
        {
            get
            {
                if (m_selectedIndex < 0)
                {
                    return null;
                }
                else
                {
                    return m_items[m_selectedIndex];
                }
            }
            set
            {
                // Goes through SelectedIndex so the change event and repaint happen; IndexOf
                // yields -1 for a value not in the collection.
                SelectedIndex = m_items.IndexOf(value);
            }

        }//SelectedItem


        //#####################################################
        public int VisibleItemsCount
        {
            get
            {
                return m_visibleItemCount;
            }
            set
            {
                m_visibleItemCount = value;
            }
        }//VisibleItemsCount


        //#####################################################
        public int BorderWidth
        {
            get
            {
                return m_borderWidth;
            }
        }//BorderWidth


        //#####################################################
        /// <summary>
        /// ドロップダウンの表示状態を取得/設定します。
        /// </summary>
        public bool Pushed
        {
            // Reports whether the pop-up is showing; false before the first opening.
            get
            {
                if (m_comboForm == null)
                {
                    return false;
                }
                return m_comboForm.Visible;
            }
            set
            {
                // Writes go to the base state only.
                base.Pushed = value;
            }
        }//Pushed


        //内部クラス
        //#####################################################
        private class UIComboForm : Form, IMessageFilter
        {
            /// <summary>
            /// Window style bits combined in CreateParams below.
            /// </summary>
            public const int WS_CHILDWINDOW = 0x40000000;
            public const int WS_VISIBLE = 0x10000000;
            public const int WS_CLIPSIBLINGS = 0x04000000;
            public const int WS_CLIPCHILDREN = 0x02000000;

            public const int WS_EX_TOOLWINDOW = 0x0080;
            public const int WS_EX_TOPMOST = 0x0008;

            public const int CS_DBLCLKS = 0x0008;

            public const int WS_EX_CONTROLPARENT = 0x00010000;

            /// <summary>
            /// Owning combo item whose items, sizes, selection and events this form uses.
            /// </summary>
            private UIToolComboBox m_parent;
            /// <summary>
            /// True while Show reconfigures the form; background painting is skipped meanwhile.
            /// </summary>
            private bool m_update;
            /// <summary>
            /// Scroll bar hidden until there are at least VisibleItemsCount items.
            /// </summary>
            private VScrollBar m_vscroll;
            /// <summary>
            /// Item under the pointer, or the preselected item when the list opens; null when none.
            /// </summary>
            private UIComboBoxItem m_currentItem;

            //#####################################################
            public UIComboForm(UIToolComboBox parentCombo)
            {
                // The form name is the combo's text with spaces removed plus a suffix.
                Name = parentCombo.Text.Replace(" ", String.Empty) + "ComboForm";
                m_parent = parentCombo;
                this.Width = m_parent.ComboBoxWidth;
                m_vscroll = new VScrollBar();
                m_vscroll.Visible = false;
                // Scrolling only repaints; the rows are repositioned during painting.
                m_vscroll.ValueChanged += new EventHandler(m_vscroll_ValueChanged);
                this.Controls.Add(m_vscroll);

                // The filter stays registered for the form's life and is removed in Dispose.
                Application.AddMessageFilter(this);

            }// UIComboForm(UIToolComboBox) 


            //#####################################################
            public bool Update
            {
                get
                {
                    return m_update;
                }
                set
                {
                    m_update = value;
                }

            }//Update


            //#####################################################
            protected override void Dispose(bool disposing)
            {
                try
                {
                    // The finally block makes the base dispose run even if removing the filter
                    // throws.
                    Application.RemoveMessageFilter(this);
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }//public override void Dispose()


            //#####################################################
            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams p = base.CreateParams;
                    // A child-window style with no parent handle, as a top-most tool window, lets
                    // the list float over other windows.
                    p.ClassStyle = CS_DBLCLKS;
                    p.Style = unchecked((int)(WS_CHILDWINDOW | WS_VISIBLE |
                    WS_CLIPSIBLINGS | WS_CLIPCHILDREN));
                    p.ExStyle = WS_EX_TOOLWINDOW + WS_EX_TOPMOST + WS_EX_CONTROLPARENT;
                    p.Parent = IntPtr.Zero;
                    return p;
                }
            }//CreateParams

            //#####################################################
            protected override void WndProc(ref Message m)
            {
                // Message 0x1C hides the pop-up instead of reaching the base handler.
                if (m.Msg == 0x1C)
                {
                    this.Hide();
                    return;
                }
                base.WndProc(ref m);
            }

            //#####################################################
            protected override void OnPaintBackground(PaintEventArgs pevent)
            {
                // Skipped while Show is still changing region, size and location.
                if (m_update)
                {
                    return;
                }
                // The border is drawn again after the items so it stays on top of them.
                TzUIDrawManager.DrawManager.DrawBarComboBoxBorder(this, pevent.Graphics);

                //Draw Items
                if (m_vscroll.Visible)
                {
                    // Only the visible window of rows is drawn: with Value 5 and 10 visible, items
                    // 5 to 14 are drawn and item 7 sits at y = (7 - 5) * 15 + 2 = 32. These
                    // Locations are also what FindItem hit-tests.
                    for (int i = (int)m_vscroll.Value; i < m_vscroll.Value + m_parent.VisibleItemsCount; i++)
                    {
                        m_parent.Items.GetComboBoxItem(i).Location = new Point(m_parent.BorderWidth,
                            (i - m_vscroll.Value) * m_parent.ItemsHeight + m_parent.BorderWidth);
                        TzUIDrawManager.DrawManager.DrawBarComboBoxItem(m_parent.Items.GetComboBoxItem(i), pevent.Graphics);
                    }

                }
                else
                {
                    // Without scrolling every item is stacked from the top inset.
                    for (int i = 0; i < m_parent.Items.Count; i++)
                    {
                        m_parent.Items.GetComboBoxItem(i).Location = new Point(m_parent.BorderWidth,
                            i * m_parent.ItemsHeight + m_parent.BorderWidth);
                        TzUIDrawManager.DrawManager.DrawBarComboBoxItem(m_parent.Items.GetComboBoxItem(i), pevent.Graphics);
                    }
                }
                TzUIDrawManager.DrawManager.DrawBarComboBoxBorder(this, pevent.Graphics);

            }//OnPaintBackground()

            //#####################################################
            protected override void OnClick(EventArgs e)
            {
                // The list hides first. A press with no hovered item just closes it. Otherwise the
                // selection is applied, so OnSelectedIndexChanged fires before OnClick.
                this.Hide();
                if (m_currentItem != null)
                {
                    m_parent.SelectedIndex = m_parent.Items.IndexOf(m_currentItem);
                    if (m_parent.OnClick != null)
                    {
                        UIToolComboBoxEventsArgs upsEevet = new UIToolComboBoxEventsArgs(m_currentItem);
                        m_parent.OnClick(m_parent, upsEevet);
                    }
                }
                base.OnClick(e);

            }//OnClick()

            //#####################################################
            protected override void OnVisibleChanged(EventArgs e)
            {
                // The combo's Selected state follows the pop-up's visibility, and hiding also
                // clears Pushed.
                if (this.Visible)
                {
                    m_parent.State |= DrawItemState.Selected;
                }
                else
                {
                    m_parent.State &= ~DrawItemState.Selected;
                    m_parent.Pushed = false;
                }
                base.OnVisibleChanged(e);

            }//OnVisibleChanged()

            //#####################################################
            protected override void OnMouseMove(MouseEventArgs e)
            {
                // Hover tracking has three steps: drop the current item if the pointer left its
                // bounds, forward the move if it is still inside, otherwise search from the first
                // visible index and send enter to any item found.
                if (m_currentItem != null)
                {
                    if (!m_currentItem.Bounds.Contains(e.X, e.Y))
                    {
                        this.m_currentItem.OnMouseLeave(EventArgs.Empty);
                        m_currentItem = null;
                    }
                }//if (m_CurrentItem != null)

                if (m_currentItem != null)
                {
                    if (m_currentItem.Bounds.Contains(e.X, e.Y))
                    {
                        this.m_currentItem.OnMouseMove(e);
                    }
                }//if (m_CurrentItem != null)

                if (m_currentItem == null)
                {
                    if (m_vscroll.Visible)
                    {
                        m_currentItem = this.FindItem(e.X, e.Y, m_vscroll.Value);

                        if (m_currentItem != null)
                        {
                            m_currentItem.OnMouseEnter(EventArgs.Empty);
                        }
                    }
                    else
                    {
                        m_currentItem = this.FindItem(e.X, e.Y, 0);

                        if (m_currentItem != null)
                        {
                            m_currentItem.OnMouseEnter(EventArgs.Empty);
                        }
                    }
                }
                base.OnMouseMove(e);
            }//OnMouseMove()


            //#####################################################
            /// <summary>
            /// ドロップダウンを指定した位置に表示します。
            /// </summary>
            /// <param name="location">表示位置</param>
            public void Show(Point location)
            {
                // Set before reconfiguring so painting waits until the form is placed.
                m_update = true;
                // The selected item starts out hovered so it is highlighted on opening; otherwise
                // any earlier hover is cleared.
                if (m_parent.SelectedIndex != -1)
                {
                    m_currentItem = m_parent.Items.GetComboBoxItem(m_parent.SelectedIndex);
                    m_currentItem.OnMouseEnter(EventArgs.Empty);
                }
                else
                {
                    if (m_currentItem != null)
                    {
                        this.m_currentItem.OnMouseLeave(EventArgs.Empty);
                    }
                    m_currentItem = null;
                }

                GraphicsPath gp = new GraphicsPath();
                // Rows of 15 px and border 2: 4 items give a 64 px high region. Twenty-five items
                // with 10 visible give 154 px, a scroll bar inside the right border, and Maximum
                // 15; with LargeChange 1 the Value can reach 15, showing items 15 to 24.
                if (m_parent.Items.Count < m_parent.VisibleItemsCount)
                {
                    gp.AddRectangle(new Rectangle(0, 0, m_parent.ComboBoxWidth,
                        m_parent.Items.Count * m_parent.ItemsHeight + 2 * m_parent.BorderWidth));
                    m_vscroll.Visible = false;
                }
                else
                {
                    gp.AddRectangle(new Rectangle(0, 0, m_parent.ComboBoxWidth,
                        m_parent.VisibleItemsCount * m_parent.ItemsHeight + 2 * m_parent.BorderWidth));
                    m_vscroll.Location = new Point(m_parent.ComboBoxWidth - m_vscroll.Width - m_parent.BorderWidth,
                        m_parent.BorderWidth);
                    m_vscroll.Size = new Size(m_vscroll.Width, m_parent.VisibleItemsCount * m_parent.ItemsHeight);
                    m_vscroll.Minimum = 0;
                    m_vscroll.Maximum = m_parent.Items.Count - m_parent.VisibleItemsCount;
                    m_vscroll.SmallChange = 1;
                    m_vscroll.LargeChange = 1;
                    // With an item past the first selected, the previous scroll position is kept
                    // but clamped to the new maximum; otherwise the list scrolls back to the top.
                    if (m_parent.SelectedIndex > 0)
                    {
                        if (m_vscroll.Value > (m_parent.Items.Count - m_parent.VisibleItemsCount))
                        {
                            m_vscroll.Value = m_parent.Items.Count - m_parent.VisibleItemsCount;
                        }
                    }
                    else
                    {
                        m_vscroll.Value = 0;
                    }
                    m_vscroll.Visible = true;
                }

                // The form is clipped to the computed rectangle.
                this.Region = new Region(gp);


                this.Height = GetRectangle().Height;
                this.Width = m_parent.ComboBoxWidth;
                // The form is shown before it is moved, then repainted once m_update is cleared.
                base.Show();
                this.Location = location;
                m_update = false;
                this.Invalidate();

            }//Show(Point)


            //#####################################################
            public Rectangle GetRectangle()
            {
                Rectangle rect;
                // The rectangle is 4 px larger than the rows: 100 px wide and 4 items of 15 px
                // give 104 x 64.
                if (m_parent.Items.Count <= m_parent.VisibleItemsCount)
                {
                    rect = new Rectangle(0, 0, m_parent.ComboBoxWidth + 4,
                        m_parent.Items.Count * m_parent.ItemsHeight + 4);
                }
                else
                {
                    rect = new Rectangle(0, 0, m_parent.ComboBoxWidth + 4,
                        m_parent.VisibleItemsCount * m_parent.ItemsHeight + 4);
                }
                return rect;

            }//GetRectangle()


            //#####################################################
            private UIComboBoxItem FindItem(int x, int y, int firstIndex)
            {
                // Returns the first item from firstIndex whose bounds contain the point, or null.
                // It relies on the Locations set by the last paint.
                UIComboBoxItem item = null;

                for (int i = firstIndex; (i < m_parent.Items.Count) && (item == null); i++)
                {
                    if (m_parent.Items.GetComboBoxItem(i).Bounds.Contains(x, y))
                    {
                        item = m_parent.Items.GetComboBoxItem(i);
                    }
                }
                return item;

            }//FindItem()


            #region IMessageFilter Members
            
            //#####################################################
            public bool PreFilterMessage(ref Message m)
            {
                // A hidden pop-up ignores all messages.
                if (!this.Visible)
                {
                    return false;
                }
                switch (m.Msg)
                {
                    case 0xA1:
                    case 0xA4:
                    case 0x201:
                    case 0x204:
                        // For these messages the pop-up closes only when the pointer is outside
                        // its region and outside the combo's button strip. Presses on the strip
                        // are left to OnMouseDown, which closes an open list; hiding here first
                        // would make it reopen.
                        if (!this.Region.GetBounds(CreateGraphics()).Contains(PointToClient(Cursor.Position)))
                        {
                            if (!m_parent.GetButtonRectangle().Contains(m_parent.Parent.PointToClient(Cursor.Position)))
                            {
                                if (m_currentItem != null)
                                {
                                    m_currentItem.OnMouseLeave(EventArgs.Empty);
                                    m_currentItem = null;
                                }
                                Hide();
                                m_parent.Pushed = false;
                            }
                        }
                        break;
                }
                // Always false, so every message is still dispatched normally.
                return false;

            }//PreFilterMessage()

            #endregion IMessageFilter Members

            //#####################################################
            private void m_vscroll_ValueChanged(object sender, EventArgs e)
            {
                Invalidate();
            }//m_vscroll_ValueChanged()

        }//private class UIComboForm : Form, IMessageFilter

    }//public class UIToolComboBox : UIToolButton

}//namespace PelriDor
