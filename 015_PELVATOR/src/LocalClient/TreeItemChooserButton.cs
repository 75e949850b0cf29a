/*
 * A windowless button drawn by its owning TreeItemChooser. The constructor builds a TreeItem from
 * a new LocTreeItems data row: ID -1 with GROUP true for Group, or ID 0 with GROUP false for Item.
 * Most state setters ask the parent to repaint the button's rectangle, and Draw paints it with
 * UISchema colors chosen by state. Parent must be set before any repainting setter runs.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace MivaVan
{
    public class TreeItemChooserButton : IDisposable
    {
        #region class members

        private TreeItemChooser m_Parent;

        private int m_Top;
        private int m_Left;

        private string m_Caption;
        private Image m_Image;

        private bool m_Selected = false;
        private bool m_Focused = false;

        private TreeItem m_Item;

        #endregion

        #region constructors

        /// <summary>
        /// Any other type value leaves ID and GROUP at the row's defaults.
        /// </summary>
        public TreeItemChooserButton(string caption, TreeItemType type)
        {
            m_Caption = caption;

            TzDataRow DataRow = new TzDataRow(TzTable.LocTreeItems);
            switch (type)
            {
                case TreeItemType.Group:
                    DataRow[TzLocTreeItemFilter.ID].Value = -1;
                    DataRow[TzLocTreeItemFilter.GROUP].Value = true;
                    break;

                case TreeItemType.Item:
                    DataRow[TzLocTreeItemFilter.ID].Value = 0;
                    DataRow[TzLocTreeItemFilter.GROUP].Value = false;
                    break;
            }

            m_Item = new TreeItem(DataRow);
        }

        #endregion

        #region properties

        public TreeItemChooser Parent
        {
            set
            {
                m_Parent = value;
            }

            get
            {
                return m_Parent;
            }
        }

        public bool Focused
        {
            set
            {
                if (m_Focused != value)
                {
                    m_Focused = value;
                    this.Invalidate();
                }
            }

            get
            {
                return m_Focused;
            }
        }

        /// <summary>
        /// Selecting clears hover; Draw gives Selected priority in any case.
        /// </summary>
        public bool Selected
        {
            set
            {
                if (m_Selected != value)
                {
                    m_Selected = value;
                    if (value) m_Focused = false;
                    this.Invalidate();
                }
            }

            get
            {
                return m_Selected;
            }
        }

        public bool Enabled
        {
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    this.Invalidate();
                }
            }

            get
            {
                return m_Enabled;
            }
        }

        /// <summary>
        /// Unlike the other setters, this one does not repaint.
        /// </summary>
        public bool Visible
        {
            set
            {
                m_Visible = value;
            }

            get
            {
                return m_Visible;
            }
        }

        #endregion

        #region size and location

        // Metrics ---------------------------------------------------------------
        private int m_Width = 50;
        private bool m_Visible = true;
        private bool m_Enabled = true;

        /// <summary>
        /// Rectangle in the chooser's client coordinates; the chooser hit-tests mouse points
        /// against it.
        /// </summary>
        public Rectangle Rect
        {
            get
            {
                return new Rectangle(m_Left, m_Top, m_Width, m_Height);
            }
        }

        public Size Size
        {
            set
            {
                m_Width = value.Width;
                m_Height = value.Height;

                this.Invalidate();
            }

            get
            {
                return new Size(m_Width, m_Height);
            }
        }

        public Point Location
        {
            set
            {
                m_Left = value.X;
                m_Top = value.Y;

                this.Invalidate();
            }

            get
            {
                return new Point(m_Left, m_Top);
            }
        }

        private int m_Height = 20;

        public int Width
        {
            set
            {
                m_Width = value;
                this.Invalidate();
            }

            get
            {
                return m_Width;
            }
        }

        public int Height
        {
            set
            {
                m_Height = value;
                this.Invalidate();
            }

            get
            {
                return m_Height;
            }
        }

        #endregion

        #region data

        public Image Image
        {
            set
            {
                m_Image = value;
                this.Invalidate();
            }

            get
            {
                return m_Image;
            }
        }

        public TreeItem TreeItem
        {
            get
            {
                return m_Item;
            }
        }

        #endregion

        #region class methods

        /// <summary>
        /// Repaints only this button's area; it throws if Parent is still null.
        /// </summary>
        public void Invalidate()
        {
            m_Parent.Invalidate(new Rectangle(this.Location, this.Size));
        }

        public void Draw(Graphics g)
        {
            this.DrawButton(g);
        }

        private void DrawButton(Graphics g)
        {
            #region prepare

            int X = 0;
            int Y = 0;

            int Left;
            int Top;
            int Width;
            int Height;

            RectangleF StringRect;
            StringFormat StrFormat;

            LinearGradientBrush Brush;
            SolidBrush StringBrush;

            #endregion

            // background
            if (this.Selected && this.Enabled)
            {
                Brush = new LinearGradientBrush(this.Rect, (Color)UISchema.Current.NavigationButtonSelectedColorOne, (Color)UISchema.Current.NavigationButtonSelectedColorTwo, LinearGradientMode.Vertical);
            }
            else if (this.Focused && this.Enabled)
            {
                Brush = new LinearGradientBrush(this.Rect, (Color)UISchema.Current.NavigationButtonGotColorOne, (Color)UISchema.Current.NavigationButtonGotColorTwo, LinearGradientMode.Vertical);
            }
            else
            {
                Brush = new LinearGradientBrush(this.Rect, (Color)UISchema.Current.NavigationButtonLostColorOne, (Color)UISchema.Current.NavigationButtonLostColorTwo, LinearGradientMode.Vertical);
            }

            // font
            if (this.Enabled)
            {
                StringBrush = new SolidBrush(Color.Black);
            }
            else
            {
                StringBrush = new SolidBrush(SystemColors.ControlDark);
            }

            // draw
            g.FillRectangle(Brush, m_Left + 1, m_Top + 1, this.Width - 2, this.Height - 2);
            g.DrawRectangle(UISchema.Current.BorderColor.Pen, m_Left + 1, m_Top + 1, this.Width - 2, this.Height - 2);

            // image
            if (m_Image != null)
            {
                X = m_Left + 4;
                Y = m_Top + ((this.Height / 2) - (m_Image.Height / 2));

                g.DrawImage(m_Image, X, Y);
            }

            // caption
            Left = (m_Image != null) ? m_Left + (X * 2) + (m_Image.Height) : m_Left;
            Width = this.Width - Left;
            Top = m_Top;
            Height = this.Height;

            StringRect = new RectangleF(Left + 1, Top + 1, Width - 2, (Height - 2));

            StrFormat = new StringFormat();
            StrFormat.Alignment = StringAlignment.Near;
            StrFormat.LineAlignment = StringAlignment.Center;
            StrFormat.FormatFlags = StringFormatFlags.NoWrap;
            StrFormat.Trimming = StringTrimming.EllipsisCharacter;

            g.DrawString(m_Caption, UISchema.Current.NavigationButtonTextFont, StringBrush, StringRect, StrFormat);

            // The format and both brushes are created on every draw and disposed here.
            StrFormat.Dispose();

            // release
            StringBrush.Dispose();
            Brush.Dispose();
        }

        private void Caption_LocalizeString(object sender, TzLocalizeEventArgs args)
        {
            this.Invalidate();
        }

        #endregion

        #region IDisposable members

        /// <summary>
        /// Only the image is released; the parent and TreeItem are left alone.
        /// </summary>
        public void Dispose()
        {
            if (m_Image != null) m_Image.Dispose();
        }

        #endregion
    }
}
