/*
 * Grid cell type that shows a picture as a button image and lets derived classes supply filtering.
 * Draw takes the picture from the cell value and centres it; a null or DBNull value uses the
 * control's own Image only when UseDefaultImage is true. An Icon is turned into a temporary bitmap
 * that is disposed after drawing. FilterControl and ParseFilter forward to the virtual
 * OnGetFilterControl and OnParseFilter, which by default give no filter editor and reject every
 * filter text. Value and DefaultValue always read null and ignore writes, and Sort orders a list
 * by first appearance through TzGridPictureButtonComparer.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using IxtaVik;

namespace PelriDor
{

    public class TzGridPictureButton : PictureBox, IControlsInfo
    {
        #region Variables

        /// <summary>
        /// When false, a null or DBNull cell draws nothing instead of the control's Image.
        /// </summary>
        public bool UseDefaultImage { get; set; } = true;

        #endregion

        #region Constructor & destructor

        public TzGridPictureButton()
        {
            // Starts with no fixed image size, so Draw uses each image's own size and skips images
            // larger than the cell.
            ImageRectangle = null;

            InitializeComponent();

            // CenterImage only affects how the PictureBox shows its own Image; Draw does its own
            // centring for cells.
            SizeMode = PictureBoxSizeMode.CenterImage;
        }

        #endregion

        #region Public methods

        /// <returns>
        /// The filter control showing the filter editor.
        /// If you want no filter editor then return null.
        /// </returns>
        protected virtual TzFilterControl OnGetFilterControl() 
        {
            return null; 
        }

        /// <summary>
        /// Override to accept filter text. The base version returns false and leaves every ref
        /// argument unchanged.
        /// </summary>
        protected virtual bool OnParseFilter(string text, ref object value, ref object minValue, ref object maxValue,
            ref bool isEqual, ref bool isInvert, ref bool isEmpty)
        {
            return false;
        }
        /// <summary>
        /// if the size of an image more than the size cell.
        /// </summary>
        public Rectangle? ImageRectangle { get; set; }

        #endregion

        #region Other methods

        private void InitializeComponent()
        {
        }
        #endregion

        #region IControlsInfo Members

        public string ToolTipText { get { return String.Empty; } }
        public bool IsBindingGrid { get { return false; } set { } }
        public bool EmulateMouseClick { get { return false; } }
        #region Filter

        public TzFilterControl FilterControl { get { return OnGetFilterControl(); } }
        public bool ParseFilter(string text, ref object value, ref object minValue, ref object maxValue, 
            ref bool isEqual, ref bool isInvert, ref bool isEmpty)
        {
            return OnParseFilter(text, ref value, ref minValue, ref maxValue, ref isEqual, ref isInvert, ref isEmpty);
        }

        #endregion

        public event EventHandler ValueChanged;
        public bool GenerateValueChangedOnLeaving { get { return false; } }
        public object DefaultValue { get { return null; } set { } }
        public bool IsDefaultDrawing { get { return false; } }
        public object Value { get { return null; } set { } }

        /// <summary>
        /// Only null maps to null; DBNull and every other value pass through unchanged, unlike
        /// TzGridPicture.IsCorrectValue.
        /// </summary>
        public object IsCorrectValue(object value)
        {
            if (value == null)
            {
                return null;
            }

            return value;
        }

        public string TextValue(object value)
        {
            return String.Empty;
        }

        public void Draw(Graphics g, Rectangle DisplayRectangle, object value, Font font, Color foreColor, Color backColor, bool editable)
        {
            bool toDispose = false;
            Image img = null;

            try
            {
                if (value == null || value.GetType() == typeof(DBNull))
                {
                    if (UseDefaultImage)
                        img = this.Image;
                }
                else if (value is Icon)
                {
                    img = (value as Icon).ToBitmap();
                    toDispose = true;
                }
                else if (value is Bitmap)
                {
                    img = value as Bitmap;
                }
                else
                {
                    return;
                }

                if (img == null)
                    return;


                // The control itself is resized to the cell and takes the cell's back colour
                // before painting.
                this.Size = DisplayRectangle.Size;
                this.BackColor = backColor;

                // ImageRectangle supplies only the drawn size. The image is stretched to it and
                // centred on the cell, so it can extend outside the cell.
                if (ImageRectangle != null)
                {
                    int x_offset = DisplayRectangle.X + DisplayRectangle.Width / 2 - ImageRectangle.Value.Width / 2;
                    int y_offset = DisplayRectangle.Y + DisplayRectangle.Height / 2 - ImageRectangle.Value.Height / 2;
                    g.DrawImage(
                        img,
                        new Rectangle(x_offset, y_offset, ImageRectangle.Value.Width, ImageRectangle.Value.Height));
                    return;
                }

                // Without ImageRectangle, an image larger than the cell in either direction is not
                // drawn. For example, a 24x24 image in a cell 20 pixels high is skipped.
                if (img.Width > DisplayRectangle.Width || img.Height > DisplayRectangle.Height)
                    return;


                {
                    // Half-sizes use integer division. For example, a 40x18 cell at (0, 0) and a
                    // 15x15 image give x = 20 - 7 = 13 and y = 9 - 7 = 2.
                    int x_offset = DisplayRectangle.X + DisplayRectangle.Width / 2 - img.Width / 2;
                    int y_offset = DisplayRectangle.Y + DisplayRectangle.Height / 2 - img.Height / 2;
                    {
                        g.DrawImage(
                            img,
                            new Rectangle(x_offset, y_offset, img.Width, img.Height));
                    }
                }
            }
            finally
            {
                // Disposes only the bitmap that was created from an Icon.
                if (toDispose && img != null) img.Dispose();
            }
        }

        public void Filtering(TzGrid grid, TzColumn column)
        {
        }
        #endregion

        #region Private variables & methods

        private void Done()
        {
            // Raises ValueChanged with empty arguments when at least one handler is attached.
            if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }

        public void Sort(ArrayList list)
        {
            // The comparer is released right after sorting.
            using (TzGridPictureButtonComparer cmp = new TzGridPictureButtonComparer(list))
            {
                list.Sort(cmp);
            }
        }
        #endregion
    }

    /// <summary>
    /// Ranks items the same way as TzGridPictureComparer. Distinct non-null items are numbered by
    /// first appearance after string.Empty at 0, and nulls compare as string.Empty. A value not in
    /// the constructor's list throws KeyNotFoundException.
    /// </summary>
    public class TzGridPictureButtonComparer : IComparer, IDisposable
    {
        private Dictionary<object, int> dict;
        private int index;

        public TzGridPictureButtonComparer(ArrayList list)
        {
            dict = new Dictionary<object, int>();
            dict.Add(string.Empty, index++);
            foreach (var item in list)
            {
                if (item == null) continue;
                if (!dict.ContainsKey(item))
                {
                    dict.Add(item, index++);
                }
            }
        }

        public int Compare(object x, object y)
        {
            if (x == null) x = string.Empty;
            if (y == null) y = string.Empty;

            return dict[x].CompareTo(dict[y]);
        }

        public void Dispose()
        {
            if (dict != null)
            {
                dict.Clear();
                dict = null;
            }
        }
    }
}
