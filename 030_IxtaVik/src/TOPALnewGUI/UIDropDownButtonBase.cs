/*
 * An abstract base for bar buttons that own a context menu and pop it up beside themselves. The
 * constructor creates the menu and subscribes to its VisibleChanged event, so the button redraws
 * whenever the menu opens or closes; Dispose removes that subscription. OnMouseDown toggles the
 * menu, closing it if it is open, or otherwise showing it on the side of the button chosen by the
 * bar's Position. Items exposes the menu's item collection, and Expanded reports whether the menu
 * is visible.
 */
using System;
using System.Windows.Forms;

namespace PelriDor
{
    /// <summary>
    /// ドロップダウン可能なボタンの基本クラス
    /// </summary>
    public abstract class UIDropDownButtonBase : UIToolButton
    {
        private System.ComponentModel.Container components = null;
        private UIContextMenu m_contextMenu;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">ボタンに表示する名称</param>
        public UIDropDownButtonBase(String name):base()
        {
            this.Text = name;
            // The name set here from the construction-time Text is replaced on each mouse press in
            // OnMouseDown.
            m_contextMenu = new UIContextMenu(Text + "ContextMenu");
            // Redrawing on this event keeps the button's look in step with the menu, even when the
            // menu closes without the button being pressed.
            m_contextMenu.VisibleChanged += new EventHandler(m_contextMenu_VisibleChanged);
            InitializeComponent();
        }//UIDropDownButtonBase()


        /// <summary>
        /// main Container initialize
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }//InitializeComponent()


        /// <summary>
        /// このボタン直下に表示されるメニューコレクションを取得します。
        /// </summary>
        public UIContextMenuItemsCollection Items
        {
            get { return this.m_contextMenu.Items; }
        }//UIDropDownButtonBase Items


        /// <summary>
        /// ドロップダウンの状態を取得します。
        /// </summary>
        public bool Expanded
        {
            get
            {
                return this.m_contextMenu.Visible;
            }
        }//Expandend


        protected override void Dispose(bool disposing)
        {
            if (this.m_contextMenu != null)
            {
                // Removing with a new delegate instance works because delegates compare equal when
                // they have the same target and method.
                this.m_contextMenu.VisibleChanged -= new EventHandler(m_contextMenu_VisibleChanged);
            }
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }//Disspose()


        #region Public メソッド
        public override void OnMouseDown(MouseEventArgs e)
        {
            // With no menu items, a press does nothing at all, not even a repaint.
            if (this.Items.Count == 0)
            {
                return;
            }
            if (this.m_contextMenu != null)
            {
                // The menu name is built from the parent's name and this button's index, for
                // example a parent named "MainBar" and index 3 give "MainBar3DropMenu".
                m_contextMenu.Name = Parent.Name + Parent.Items.IndexOf(this).ToString() + "DropMenu";
            }
            if (this.m_contextMenu.Visible)
            {
                // A second press on an open drop-down closes it.
                this.m_contextMenu.CascadeClose();
            }
            else
            {
                switch (this.Position)
                {
                    case UIBarPosition.Top:
                        // On a top bar the menu opens below the button's left edge; Bounds and
                        // Location are in parent coordinates, so they are converted to screen
                        // points.
                        m_contextMenu.Show(Parent.PointToScreen(new System.Drawing.Point(Location.X, Bounds.Bottom)));
                        break;
                    case UIBarPosition.Bottom:
                        // On a bottom bar the menu is raised by its own height so its lower edge
                        // meets the button's top; with Bounds.Top 0 and a menu 200 high, y is -200
                        // before conversion.
                        m_contextMenu.Show(Parent.PointToScreen(new System.Drawing.Point(Location.X, 
                            Bounds.Top - m_contextMenu.Height)));
                        break;
                    case UIBarPosition.Left:
                        // On a left bar the menu opens to the right of the button.
                        m_contextMenu.Show(Parent.PointToScreen(new System.Drawing.Point(Bounds.Right,
                            Bounds.Top)));
                        break;
                    case UIBarPosition.Right:
                        // On a right bar the menu is moved left by its own width so its right edge
                        // meets the button's left edge.
                        m_contextMenu.Show(Parent.PointToScreen(new System.Drawing.Point(Bounds.Left - m_contextMenu.Width,
                            Bounds.Top)));
                        break;
                    // With no docking side, the menu is shown only if the parent sits on a form;
                    // otherwise nothing opens.
                    case UIBarPosition.None:
                        //find owner form
                        System.Windows.Forms.Form ownerForm = Parent.FindForm();
                        System.Drawing.Point p = Parent.PointToScreen(new System.Drawing.Point(Bounds.X, Bounds.Y));
                        if (ownerForm != null)
                        {
                            // p is the button's top-left on screen; if the menu would pass the
                            // primary screen's bottom it opens above instead. Example: p.Y 900,
                            // menu height 300, screen bottom 1080 gives 1200 > 1080, so it opens
                            // upward.
                            if (p.Y + m_contextMenu.Height > Screen.PrimaryScreen.Bounds.Bottom)
                            {
                                m_contextMenu.Show(Parent.PointToScreen(new System.Drawing.Point(Location.X, 
                                    Bounds.Top - m_contextMenu.Height)));
                            }
                            else
                            {
                                m_contextMenu.Show(Parent.PointToScreen(new System.Drawing.Point(Location.X,
                                    Bounds.Bottom)));
                            }
                        }
                        break;
                    default:
                        // Any other position falls back to opening below the button.
                        m_contextMenu.Show(Parent.PointToScreen(
                            new System.Drawing.Point(Location.X, Bounds.Bottom)));
                        break;
                }
            }
            // Repaints just this button's area of the parent after the menu state changes.
            Parent.Invalidate(Bounds);
        }//OnMouseDown()


        /// <summary>
        /// ドロップダウンボタン本体を描画します。
        /// </summary>
        /// <param name="g">swiching device</param>
        public override void Draw(System.Drawing.Graphics g)
        {
            base.Draw(g);
        }//OnDraw()

        #endregion Public メソッド


        //#####################################################
        private void m_contextMenu_VisibleChanged(object sender, EventArgs e)
        {
            // Redrawing on each visibility change reflects the open or closed state on the button.
            DrawItem();
        }//m_contextMenu_VisibleChanged()

    }//public class UIDropDownButtonBase : UIToolButton

}//namespace PelriDor
