/*
 * Tool bar separator that draws a divider through the draw manager and ignores mouse input through
 * empty overrides. Its measured size is 9 px along the bar's axis, with the other dimension left
 * unchanged.
 */
using System;
using System.Drawing;

namespace PelriDor
{
    /// <summary>
    /// ツールバー内で項目とを区切る線（セパレータ）を作成します。
    /// </summary>
    public class UIToolSeparator : UIButtonBase
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UIToolSeparator()
        {
        }//UIToolSeparator()

        #endregion

        /// <summary>
        /// セパレータを描画します。
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphics g)
        {
            // The draw manager draws the whole separator; no base drawing runs.
            TzUIDrawManager.DrawManager.DrawBarSeparator(this, g);
        }//OnDraw()


        //#####################################################
        public override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
        }//OnMouseDown()


        //#####################################################
        public override void PerformClick(EventArgs e)
        {
        }//PerformClick()


        //#####################################################
        public override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
        }//OnMouseUp()


        //#####################################################
        public override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
        }//OnMouseMove()


        //#####################################################
        public override void MeasureItem()
        {
            // A vertical bar gets a 9 px high separator and a horizontal bar a 9 px wide one.
            if (IsVertical)
            {
                Height = 9;
            }
            else
            {
                Width = 9;
            }

        }//MeasureItem()

    }//public class UIToolSeparator : UIButtonBase

}//namespace PelriDor
