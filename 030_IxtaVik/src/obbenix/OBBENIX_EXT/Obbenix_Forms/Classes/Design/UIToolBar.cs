/*
 * A toolbar that reserves a 10-pixel strip at its far end as a custom button. Mouse moves track
 * whether the pointer is over the strip and repaint just that strip when the state changes. A
 * press while the strip is highlighted opens an item manager for the bar's Items at the cursor's
 * screen position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelriDor
{
    [Serializable]
    [TypeConverter(typeof(UIToolBarConverter))]
    [Designer(typeof(UIBarDesigner))]
    public class UIToolBar : UIBarBase
    {
        private bool m_btnSelected;
        public UIToolBar(string text, UIBarPosition position)
        {
            Position = position;
            Text = text;
        }
        public UIToolBar(string text)
        {
            Text = text;
        }
        /// <summary>
        /// With no text given, the bar's Name is used as its caption.
        /// </summary>
        public UIToolBar()
        {
            Text = Name.ToString();
        }
        public UIToolBar(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            Text = Name.ToString();
        }
        public Rectangle CustomButtonRectangle
        {
            // Vertical bars put the strip along the bottom edge and horizontal bars along the
            // right edge, each spanning the full other dimension.
            get
            {
                if (IsVertical)
                    return new Rectangle(ClientRectangle.Left, ClientRectangle.Bottom - 10, Width, 10);
                else
                    return new Rectangle(ClientRectangle.Width - 10, ClientRectangle.Top, 10, ClientRectangle.Height);
            }
        }
        public bool CustomButtonSelected
        {
            get { return m_btnSelected; }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TzUIDrawManager.DrawManager.DrawToolBar(this, e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Invalidating only when the hover flag flips limits repaints of the 10-pixel strip to
            // state changes rather than every move.
            if (CustomButtonRectangle.Contains(e.X, e.Y))
            {
                Cursor = Cursors.Default;
                if (!m_btnSelected)
                {
                    m_btnSelected = true;
                    Invalidate(CustomButtonRectangle);
                }
            }
            else
            {
                if (m_btnSelected)
                {
                    m_btnSelected = false;
                    Invalidate(CustomButtonRectangle);
                }
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            // Clears the highlight when the pointer leaves, since OnMouseMove no longer fires to
            // do it.
            if (m_btnSelected)
            {
                m_btnSelected = false;
                Invalidate(CustomButtonRectangle);
            }
            base.OnMouseLeave(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (m_btnSelected)
            {
                UIBarItemManager manager = new UIBarItemManager(Items);
                manager.Show(System.Windows.Forms.Cursor.Position);
            }
            base.OnMouseDown(e);
        }
    }
}
