/*
 * Grid cell type that shows an integer percentage from 0 to 100 as a bar of separate blocks. The
 * Value setter and Draw both check values through IsCorrectValue, so a null, non-int or
 * out-of-range value throws in either place. The Value setter raises ValueChanged only when the
 * stored number actually changes. Filtering is not available: FilterControl and ParseFilter throw.
 */
using IxtaVik;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelriDor
{
    /// <summary>
    /// Applied in grids
    /// </summary>
    public class TzGridProgressBar : Control, IControlsInfo
    {
        #region Filter

        public TzFilterControl FilterControl
        {
            get { throw new Exception("TzGridProgressBar.FilterControl not implemented"); }
        }
        #endregion

        #region IControlsInfo Members

        private int value = 0;
        private Color m_color = Color.FromArgb(179, 209, 252);
        /// <summary>
        /// Cached background brush, replaced in Draw whenever the requested back colour differs.
        /// </summary>
        private SolidBrush backBrush = new SolidBrush(Color.White);

        public event EventHandler ValueChanged;

        public object Value
        {
            get { return value; }
            set
            {
                // Boxed types other than int, such as long or decimal, are rejected even when the
                // number is in range.
                int newValue = (int)IsCorrectValue(value);
                if (this.value != newValue)
                {
                    this.value = newValue;
                    if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool GenerateValueChangedOnLeaving { get { return false; } }
        public bool IsDefaultDrawing { get { return false; } }
        public bool EmulateMouseClick { get { return false; } }
        /// <summary>
        /// Always reads 0, and writes are ignored.
        /// </summary>
        public object DefaultValue { get { return 0; } set { } }

        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public object IsCorrectValue(object value)
        {
            if (value == null)
                throw new Exception("TzGridProgressBar.Value.set value == null");
            if (!(value is int))
                throw new Exception("TzGridProgressBar.Value.set value.GetType() == " + value.GetType().ToString() + " value == " + value.ToString());

            int i = (int)value;
            if (i < 0 || i > 100) throw new Exception("TzGridProgressBar.Value.set value == " + i.ToString());
            return i;
        }

        public string TextValue(object value)
        {
            // Convert.ToString gives an empty string for null and the plain number otherwise.
            return Convert.ToString(value);
        }

        /// <summary>
        /// Fills the whole cell, then draws blocks 6 pixels wide with 1-pixel gaps, starting one
        /// pixel inside the left edge.
        /// </summary>
        public void Draw(Graphics g, Rectangle DisplayRectangle, object value, System.Drawing.Font font, Color foreColor, Color backColor, bool editable)
        {
            if (!backBrush.Color.Equals(backColor))
            {
                backBrush.Dispose();
                backBrush = new System.Drawing.SolidBrush(backColor);
            }
            g.FillRectangle(backBrush, DisplayRectangle);

            int i = (int)IsCorrectValue(value);
            int w = DisplayRectangle.Width - 2;
            if (w < 2) return;

            // i * w / 100 is integer division before the decimal round, so the result is
            // truncated. For example, width 52 gives w = 50, and 50% gives progress 25.
            int progress = (int)decimal.Round((decimal)(i * w / 100), 0);
            int itemWidth = 6;
            int valueEnd = DisplayRectangle.X + 1;

            SolidBrush valBrush = new SolidBrush(m_color);
            // A block is drawn only if it fits within progress. For progress 25, blocks start at
            // X+1, X+8 and X+15; the next one, at X+22, would pass X+1+25. valueEnd keeps the
            // start of the last block.
            for (int valueX = DisplayRectangle.X + 1; valueX <= DisplayRectangle.X + 1 - itemWidth + progress; valueX += itemWidth + 1)
            {
                g.FillRectangle(valBrush, new Rectangle(valueX, DisplayRectangle.Y + 1, itemWidth, DisplayRectangle.Height - 2));
                valueEnd = valueX;
            }
            // At 100 the space after the last whole block is filled up to one pixel before the
            // right edge, so a full bar reaches the end when the width is not a multiple of 7. For
            // example, at width 52 the last block starts at X+43 and the filler starts at X+50 and
            // is 1 pixel wide.
            if (i == 100)
            {
                g.FillRectangle(valBrush, new Rectangle(valueEnd + itemWidth + 1, DisplayRectangle.Y + 1, DisplayRectangle.Right - 1 - valueEnd - itemWidth - 1, DisplayRectangle.Height - 2));                
            }
            valBrush.Dispose();
        }

        public bool ParseFilter(string text, ref object value, ref object minValue, ref object maxValue, 
            ref bool isEqual, ref bool isInvert, ref bool isEmpty)
        {
            throw new Exception("TzGridProgressBar.ParseFilter not implemented");
        }

        public bool IsBindingGrid
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        #endregion

        public string ToolTipText { get { return String.Empty; } }
    }
}
