/*
 * Tool bar button item that sizes itself from its caption and image, draws through the shared draw
 * manager, and can act as a latched toggle. Changes to the caption or to whether it is shown ask
 * the parent bar to resize its items, because MeasureItem derives the button's size from the
 * measured text. A click runs the base click handling and then flips the latched state. That state
 * only reads as on while Seal is set, and setting it repaints the item.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelriDor
{
    /// <summary>
    /// ウインドウツール下端に表示されるボタン項目
    /// </summary>
    public class UIToolButton : UIButtonBase//Control
    {
        /// <summary>
        /// Designer container, created in InitializeComponent and released in Dispose.
        /// </summary>
        private Container components = null;

        private Font m_font;
        private Bitmap m_image;

        /// <summary>
        /// m_seal turns latching on; m_sealed holds the latched state, which the Sealed getter
        /// hides while m_seal is false.
        /// </summary>
        private bool m_seal;
        private bool m_sealed;
        private string m_text = String.Empty;
        private bool m_showCaption = true;




        public UIToolButton()
        {
            //
            // 必要なデザイナ変数です。
            //
            InitializeComponent();


        }
        public UIToolButton(String text)
        {
            this.Text = text;
        }

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        //--------------------------------------------------
        //アイテムプロパティリスト
        //--------------------------------------------------
        /// <summary>
        /// ボタンにテキストを表示するかどうかを設定します。
        /// </summary>
        public bool ShowCaption
        {
            get { return this.m_showCaption; }
            set
            {
                this.m_showCaption = value;
                // The parent bar re-lays out its items because the caption decides this button's
                // measured length; a button not yet on a bar skips this.
                if (this.Parent != null)
                {
                    Parent.ResizeItems();
                }
            }
        }

        //--------------------------------------------------

        /// <summary>
        /// ボタンに起動時に表示される画像を設定します。
        /// </summary>
        public System.Drawing.Bitmap Image
        {
            get { return this.m_image; }
            set { this.m_image = value; }
        }//UIToolButton Image


        //--------------------------------------------------
        /// <summary>
        /// ボタンが押し下げたままにするかどうかを設定します
        /// </summary>
        public bool Seal
        {
            get { return this.m_seal; }
            set { this.m_seal = value; }
        }

        //--------------------------------------------------
        /// <summary>
        /// ボタンが押し下げたままにするかどうかを取得/設定します。
        /// </summary>
        public bool Sealed
        {
            get
            {
                // With Seal off this reads false whatever was stored, so each click stores true
                // yet the button never shows as latched.
                if (!this.m_seal)
                {
                    return false;
                }
                else
                {
                    return this.m_sealed;
                }
            }
            set
            {
                this.m_sealed = value;
                // Repaint so the pressed look follows the new state.
                this.DrawItem();
            }
        }

        //--------------------------------------------------
        /// <summary>
        /// テキストが更新されたときにスタートエリコレクションの要素を更新します。
        /// </summary>
        public override void OnSetText()
        {
            // Base text handling runs first, then the bar re-lays out with the new caption size,
            // then the item repaints.
            base.OnSetText();

            if (Parent != null)
            {
                Parent.ResizeItems();
            }
            this.DrawItem();

        }//UIToolButton OnSetText()


        //--------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Only managed resources are released here, and only on the disposing path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_font != null)
                {
                    this.m_font.Dispose();
                }
            }
            base.Dispose(disposing);

        }//Dispose()


        //--------------------------------------------------
        /// <summary>
        /// ボタンを描画します。
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphics g)
        {
            // The base drawing runs before the draw manager paints the bar button face over it.
            base.Draw(g);
            TzUIDrawManager.DrawManager.DrawBarButtonBase(this, g);

        }//UIToolButton Draw()


        //--------------------------------------------------
        public override void MeasureItem()
        {
            // Measuring needs a Graphics from the parent bar, so Parent must be set before
            // MeasureItem is called.
            Graphics g = Parent.CreateGraphics();
            StringFormat strFormat = new StringFormat();
            strFormat.Alignment = StringAlignment.Center;
            strFormat.LineAlignment = StringAlignment.Center;
            // On a vertical bar the text runs vertically; on a horizontal bar wrapping is off so
            // the caption stays on one line.
            if (IsVertical)
            {
                strFormat.FormatFlags = StringFormatFlags.DirectionVertical;
            }
            else
            {
                strFormat.FormatFlags = StringFormatFlags.NoWrap;
            }
            Size strSize = new Size(0, 0);
            if (ShowCaption)
            {
                // The measured text is limited to the width of the bar's item area; with the
                // caption hidden the size stays 0 x 0.
                strSize = g.MeasureString(Text, Font, Parent.ItemsRectangle.Width, strFormat).ToSize();
            }
            strFormat.Dispose();
            g.Dispose();
            // Padding is added only along the bar's axis. Horizontally, a 40 x 13 caption becomes
            // 50 wide, and a 16 px wide image adds 21 more, giving 71 x 13. With no caption shown
            // only 5 px is added before the image. The cross-axis size stays the measured text
            // size.
            if (IsVertical)
            {

                if ((Text != String.Empty) && (ShowCaption))
                {
                    strSize.Height += 10;
                }
                else
                {
                    strSize.Height += 5;
                }
                if (m_image != null)
                {
                    strSize.Height += Image.Height + 5;
                }
            }
            else
            {

                if ((Text != String.Empty) && (ShowCaption))
                {
                    strSize.Width += 10;
                }
                else
                {
                    strSize.Width += 5;
                }
                if (m_image != null)
                {
                    strSize.Width += Image.Width + 5;
                }

            }
            Size = strSize;

        }//UIToolButton MeasureItem()


        //--------------------------------------------------
        public override void PerformClick(EventArgs e)
        {
            // Base click handling runs first, then the latch flips.
            base.PerformClick(e);
            this.Sealed = !Sealed;

        }//UIToolButton PerformClick()


    }
}
