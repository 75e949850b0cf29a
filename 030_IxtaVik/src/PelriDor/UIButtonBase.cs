/*
 * Base class for an item hosted on a UIBarBase. It keeps its own location, size, text, font and
 * DrawItemState flags, and turns each visible change into a repaint request on the owning bar.
 * Mouse handlers called by the bar toggle the Selected bit and the pushed flag, and show or remove
 * the tooltip. PerformClick raises OnClick only while the Disabled bit is clear. Text can also
 * arrive from a TzLocalizationString, whose LocalizeString event writes back through the Text
 * setter so the bar re-lays out its items. Subclasses override Draw, OnSetText and MeasureItem to
 * change painting and layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;
using static PelriDor.TzUIDrawManager;

namespace PelriDor
{
    /// <summary>
    /// Summary description for UIButtonBase.
    /// </summary>
    public abstract class UIButtonBase : Component
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        /// <summary>
        /// Text shown on the button; the LocalizeString handler replaces it through the Text
        /// setter.
        /// </summary>
        private string m_text = string.Empty;

        private bool m_visible = true;

        private Point m_location;

        private Size m_size;

        private UIBarBase m_parentBar;

        /// <summary>
        /// Bit flags; Enabled reads and writes the Disabled bit, and the mouse handlers set and
        /// clear the Selected bit.
        /// </summary>
        private DrawItemState m_state;

        /// <summary>
        /// Font set on the item itself; when null, the Font getter falls back to the parent bar or
        /// a default.
        /// </summary>
        private Font m_font;

        private object m_tag;

        /// <summary>
        /// Set on mouse-down and cleared on mouse-up or mouse-leave; writing it through Pushed
        /// repaints the item.
        /// </summary>
        private bool m_pushed;

        private bool m_showToolTip;

        /// <summary>
        /// Localization holder created in InitControl and released in DoneControl; TextID writes
        /// through it, so it must exist before TextID is set.
        /// </summary>
        private TzLocalizationString m_Text;

        /// <summary>
        /// click event
        /// </summary>
        public event System.EventHandler OnClick;

        /// <summary>
        /// resource id text for localized toolbar button
        /// </summary>
        public int TextID
        {
            set { m_Text.LocalizationID = value; }
        }

        public bool ShowToolTip
        {
            set { m_showToolTip = value; }
            get { return m_showToolTip; }
        }

        public bool Pushed
        {
            get { return m_pushed; }
            set
            {
                m_pushed = value;
                this.DrawItem();
            }
        }

        public Point Location
        {
            get { return m_location; }
            // The parent bar is repainted only when the item moves left, so the strip it leaves
            // behind is cleared. Example: X going from 40 to 30 invalidates the whole bar, while X
            // going from 30 to 40, or a purely vertical move, only stores the value.
            set
            {
                bool bInflate = false;
                if (value.X < m_location.X)
                {
                    bInflate = true;
                }
                m_location = value;
                if (bInflate)
                {
                    if (Parent != null)
                    {
                        Parent.Invalidate();
                    }
                    else
                    {
                        this.DrawItem();
                    }
                }
            }
        }

        public Size Size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        public UIBarBase Parent
        {
            get { return m_parentBar; }
            set { m_parentBar = value; }
        }

        public int Width
        {
            get { return this.Size.Width; }
            // Shrinking invalidates the whole bar, or just the item when there is no bar, so the
            // pixels the item no longer covers are repainted. Example: 100 to 80 repaints, while
            // 80 to 100 only stores the new size.
            set
            {
                bool bInflate = false;
                if (value < this.Size.Width)
                {
                    bInflate = true;
                }
                this.Size = new Size(value, this.Size.Height);
                if (bInflate)
                {
                    if (Parent != null)
                    {
                        Parent.Invalidate();
                    }
                    else
                    {
                        this.DrawItem();
                    }
                }
            }
        }

        public int Height
        {
            get { return this.Size.Height; }
            set
            {
                this.Size = new Size(Size.Width, value);
                this.DrawItem();
            }
        }

        public System.Drawing.Rectangle Bounds
        {
            get { return new Rectangle(m_location, this.Size); }
        }

        public virtual DrawItemState State
        {
            get { return m_state; }
            set
            {
                // Returning on an equal value avoids a repaint when a flag is set that is already
                // set.
                if (m_state == value)
                {
                    return;
                }
                m_state = value;
                this.DrawItem();
            }
        }

        public Font Font
        {
            // A new font can change text width, so the bar re-lays out all items before this item
            // repaints.
            set
            {
                m_font = value;
                if (Parent != null)
                {
                    Parent.ResizeItems();
                }
                this.DrawItem();
            }
            get
            {
                // Lookup order: the item's own font, then the parent bar's font, then a new
                // 8.25-point default stored in m_font. Once stored, the default keeps being
                // returned even after a parent bar is assigned.
                if (m_font != null)
                {
                    return m_font;
                }
                else
                {
                    if (m_parentBar != null)
                    {
                        return Parent.Font;
                    }
                    else
                    {
                        m_font = new Font("Microsoft Sans Serif", 8.25f);
                        return m_font;
                    }
                }
            }
        }

        public bool Enabled
        {
            // Derived from the Disabled bit rather than stored; for example, State
            // Selected|Disabled gives false.
            get { return (State & DrawItemState.Disabled) == 0; }
            set
            {
                // Going through the State setter means a repaint happens only when the bit
                // actually changes.
                if (value)
                {
                    State = State & ~DrawItemState.Disabled; //any mask
                }
                else
                {
                    State = State | DrawItemState.Disabled; // disabled mask
                }
            }
        }

        public UIBarPosition Position
        {
            get
            {
                // With no parent bar the position is None, so IsVertical returns false.
                if (m_parentBar == null) return UIBarPosition.None;
                return m_parentBar.Position;
            }
        }

        /// <summary>
        /// item text
        /// </summary>
        public string Text
        {
            set
            {
                m_text = value;
                this.OnSetText();
            }
            get { return m_text; }
        }

        public object Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set
            {
                m_visible = value;
                // Visibility changes the layout, so the bar re-lays out its items; on showing, the
                // bar is also asked to pick its current item again.
                if (m_parentBar != null)
                {
                    m_parentBar.ResizeItems();
                    if (m_visible)
                    {
                        m_parentBar.ChangeCurrentItem(new EventArgs());
                    }
                }
            }
        }

        public bool IsVertical
        {
            get
            {
                if (this.Position == UIBarPosition.Left || this.Position == UIBarPosition.Right)
                {
                    return true;
                }
                return false;
            }
        }

        public UIButtonBase()
        {
            // Both setters run while there is no parent bar. Height only stores its value, and the
            // Width of 16 is not smaller than the initial 0, so nothing is invalidated.
            Height = 16;
            Width = 16;
            InitializeComponent();
            InitControl();
        }

        public UIButtonBase(int width, int height)
        {
            Width = width;
            Height = height;
            InitControl();
        }

        private void InitControl()
        {
            // Seeded with Text, which is still empty when called from these constructors.
            m_Text = new TzLocalizationString( Text );
            m_Text.LocalizeString += new TzLocalizeStringEventHandler(Text_LocalizeString);
            m_Text.UpdateBoundsRequired += new TzLocalizeStringEventHandler(Text_UpdateBoundsRequired);
        }
        
        private void DoneControl()
        {
            // Both handlers are removed before disposal so the localization object holds no
            // delegates back to this button; nulling the field makes a second call do nothing.
            if( m_Text != null )
            {
                m_Text.LocalizeString -= new TzLocalizeStringEventHandler(Text_LocalizeString);
                m_Text.UpdateBoundsRequired -= new TzLocalizeStringEventHandler(Text_UpdateBoundsRequired);
    
                m_Text.Dispose();
                m_Text = null;
            }
        }

        /// <summary>
        /// Marks the item's bounds, grown by 2 pixels on each side, as dirty on the bar, and
        /// painting happens later through Draw. Example: bounds (10,0,16,16) become (8,-2,20,20).
        /// Nothing happens without a parent bar.
        /// </summary>
        public void DrawItem()
        {
            if (m_parentBar != null)
            {
                m_parentBar.Invalidate(System.Drawing.Rectangle.Inflate(this.Bounds, 2, 2));
            }
        }

        /// <summary>
        /// Runs after each Text assignment: the bar recomputes item sizes for the new text, then
        /// this item repaints.
        /// </summary>
        public virtual void OnSetText()
        {
            if (Parent != null)
            {
                Parent.ResizeItems();
            }
            this.DrawItem();
        }

        public virtual void Draw(Graphics g)
        {
            TzUIDrawManager.DrawManager.DrawBarItemBase(this, g);
        }

        public virtual void MeasureItem()
        {
        }

        /// <summary>
        /// The bar is refreshed before the event fires, so its current look is painted first; a
        /// parent bar is expected here. Handlers run only when at least one is attached and the
        /// item is enabled.
        /// </summary>
        public virtual void PerformClick(EventArgs e)
        {
            m_parentBar.Refresh();
            if (OnClick != null && this.Enabled == true)
            {
                OnClick(this, e);
            }
        }

        public virtual void OnMouseDown(MouseEventArgs e)
        {
            // Pushed repaints the item, and focus moves to the bar; this also expects a parent
            // bar.
            Pushed = true;
            m_parentBar.Focus();
            this.DrawItem();
        }

        public virtual void OnMouseEnter(EventArgs e)
        {
            if (m_parentBar != null)
            {
                // Shows the tooltip text held by the localization object.
                m_parentBar.SetTooltip(m_Text.ToolTipText);
            }

            // Writes the field directly, bypassing the State setter, so the repaint is requested
            // explicitly on the next line.
            m_state |= DrawItemState.Selected;
            this.DrawItem();
        }

        public virtual void OnMouseHover(EventArgs e)
        {
        }

        public virtual void OnMouseLeave(EventArgs e)
        {
            if (m_parentBar != null)
            {
                m_parentBar.DelTooltip();
            }
            // Clearing Selected and Pushed together means a press dragged off the item is not left
            // drawn as pushed.
            m_state = State & ~DrawItemState.Selected;
            this.Pushed = false;
            this.DrawItem();
        }

        public virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(MouseEventArgs e)
        {
            this.Pushed = false;
            this.DrawItem();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only explicit disposal detaches and releases the localization object.
                DoneControl();
            }
            base.Dispose(disposing);
        }

        private void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
        {
            // Going through the Text setter makes OnSetText re-lay out the bar and repaint.
            Text = args.Text;
        }

        /// <summary>
        /// Buttons leave the bounds request unanswered; UIMenuItem fills args.Bounds in its own
        /// handler.
        /// </summary>
        private void Text_UpdateBoundsRequired(object sender, TzLocalizeEventArgs args)
        {
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion
    }
}
