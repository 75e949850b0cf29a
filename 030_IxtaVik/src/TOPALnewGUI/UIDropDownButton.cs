/*
 * A drop-down tool button that can reserve a 10-pixel strip on its right edge for an arrow. With
 * UseCustomButton on, MeasureItem widens the button by 10, Draw paints the arrow over the base
 * drawing, and a mouse press opens the menu only inside that strip, unless UseSameAction lets the
 * whole button open it. PerformClick is skipped while the cursor is over the strip, so a press
 * there opens the menu without also running the button's click. The Pushed getter reports whether
 * the menu is open.
 */
using System;
using System.ComponentModel;

namespace PelriDor
{
    /// <summary>
    /// コンテキストメニューを持つツールボタンコンポーネント
    /// </summary>
    public class UIDropDownButton : UIDropDownButtonBase
    {
        private System.ComponentModel.Container components = null;
        private bool m_useSameAction;
        private bool m_useCustomButton = true;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="text">表示テキスト</param>
        public UIDropDownButton(String text) : base(text)
        {
            this.Text = text;
            InitializeComponent();
        }//UIDropDownButton()


        /// <summary>
        /// コンポーネント初期化
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }//InitializeComponent()


        /// <summary>
        /// この拡張ボタンに表示されるドロップアロー部分を抜き差しします
        /// </summary>
        public bool UseCustomButton
        {
            get { return this.m_useCustomButton; }
            set
            {
                this.m_useCustomButton = value;
                // The redraw makes the arrow appear or disappear at once.
                this.DrawItem();
            }
        }//UseCustomButton


        //--------------------------------------------------
        /// <summary>
        /// 拡張ボタン全体をインポートメニュー発動ボタンにするか
        /// </summary>
        public bool UseSameAction
        {
            get { return this.m_useSameAction; }
            // Read only in OnMouseDown, and only while UseCustomButton is on.
            set { this.m_useSameAction = value; }
        }//UseSameAction


        //--------------------------------------------------
        /// <summary>
        /// ボタン押し下げたまま状態フラグ取得・設定
        /// </summary>
        public bool Pushed
        {
            get
            {
                // The getter returns whether the drop-down menu is visible, not the value passed
                // to the setter, so reading Pushed back after setting it may give a different
                // result.
                return this.Expanded;
            }
            set
            {
                base.Pushed = value;
            }
        }//Pushed


        //--------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }//Dispose()


        //--------------------------------------------------
        public override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            if (m_useCustomButton)
            {
                // GetButtonRectangle is built from Location, so this check treats e.X and e.Y as
                // coordinates of the parent bar. Example: a button at X=100 with width 60 opens
                // its menu only for presses with X from 150 to 159.
                if (GetButtonRectangle().Contains(e.X, e.Y) || m_useSameAction)
                {
                    base.OnMouseDown(e);
                }
            }
            else
            {
                base.OnMouseDown(e);
            }
            // The button is marked pushed and redrawn whether or not the menu was opened.
            this.Pushed = true;
            this.DrawItem();
        }//OnMouseDown()


        //--------------------------------------------------
        public override void PerformClick(EventArgs e)
        {
            // Cursor.Position is in screen coordinates; PointToClient maps it into the parent's
            // space, the same space GetButtonRectangle uses, before testing for the arrow strip.
            if (GetButtonRectangle().Contains(this.Parent.PointToClient(
                System.Windows.Forms.Cursor.Position)))
            {
                return;
            }
            base.PerformClick(e);
        }//PerformClick()


        //--------------------------------------------------
        /// <summary>
        /// オーバーライド描画ルーチン
        /// </summary>
        /// <param name="g">デバイス</param>
        public override void Draw(System.Drawing.Graphics g)
        {
            base.Draw(g);
            if (this.m_useCustomButton)
            {
                // Painted after the base drawing so the arrow lies on top of the button face.
                TzUIDrawManager.DrawManager.DrawBarDropDownButton(this, g);
            }
        }//OnDraw(Graphics)


        //--------------------------------------------------
        public override void MeasureItem()
        {
            base.MeasureItem();
            if (m_useCustomButton)
            {
                // The extra 10 pixels match the strip width used by GetButtonRectangle.
                Size = new System.Drawing.Size(Size.Width + 10, Size.Height);
            }
        }//MeasureItem()


        //--------------------------------------------------
        public override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }//OnMouseUp()


        //--------------------------------------------------
        public System.Drawing.Rectangle GetButtonRectangle()
        {
            // The strip is the rightmost 10 pixels at full height, in the parent's coordinates.
            return new System.Drawing.Rectangle(this.Location.X + this.Width - 10,
                this.Location.Y, 10, this.Height);
        }

    }
}
