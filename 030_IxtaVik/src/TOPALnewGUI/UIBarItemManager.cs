/*
 * A context menu that lists the items of a bar item collection and lets the user show or hide each
 * one. Every call to Show rebuilds the entries from the collection, so their check marks match the
 * items' current visibility. Each entry keeps its bar item in Tag, and clicking the entry inverts
 * that item's Visible flag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace PelriDor
{
    /// <summary>
    /// バーアイテムの表示・非表示を管理するためのメニュークラス
    /// </summary>
    public class UIBarItemManager : UIContextMenu
    {
        private System.ComponentModel.Container components = null;
        private UIBarBaseItemCollection m_items;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="items"></param>
        public UIBarItemManager(UIBarBaseItemCollection items):base("itemManager")
        {
            m_items = items;
            ClickClose = false;
            //
            // 必要なデザイナ変数です。
            //
            InitializeComponent();
            this.Name = "UIBarItemManager";
        }//UIBarItemManager(UIBarBaseItemCollection)


        private void CreateItems()
        {
            // CreateItems runs on every Show, so the old entries must be cleared first or each
            // opening would append a duplicate set.
            Items.Clear();
            UIMenuItem newItem = null;

            for (int i = 0; i < m_items.Count; i++)
            {
                newItem = new UIMenuItem();
                Type type = m_items[i].GetType();
                // Tool buttons and any subclass, such as drop-down buttons, copy their caption,
                // image and enabled state and become checkable; other item types get only a check
                // state and a Tag.
                if ((type.IsSubclassOf(typeof(UIToolButton))) || type.Equals(typeof(UIToolButton)))
                {
                    newItem.Text = (m_items[i] as UIToolButton).Text;
                    newItem.Image = (m_items[i] as UIToolButton).Image;
                    newItem.CanChecked = true;
                    newItem.Enabled = (m_items[i] as UIToolButton).Enabled;
                }
                //セパレータだけテキストを変更
                if (type.Equals(typeof(UIToolSeparator)))
                {
                    // Separators get "-" as their text instead of a caption.
                    newItem.Text = "-";
                }

                // The check mark is a snapshot of the item's visibility at the moment the menu is
                // built.
                newItem.Checked = m_items[i].Visible;
                // The click handler reads this Tag to find which bar item to toggle.
                newItem.Tag = m_items[i];
                newItem.OnItemClick += new EventHandler(newItem_OnItemClick);
                Items.Add(newItem);
            }
        }//CreateItems()


        //#####################################################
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


        //#####################################################
        public override void Show(Point location)
        {
            // Rebuilding before the base Show makes the menu reflect visibility changes made since
            // it was last opened.
            CreateItems();
            base.Show(location);
        }//Show(Point)

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// The Tag set in CreateItems is the bar item; its Visible flag is inverted, so a shown
        /// button becomes hidden and a hidden one shown.
        /// </summary>
        private void newItem_OnItemClick(object sender, EventArgs e)
        {
            ((sender as UIMenuItem).Tag as UIButtonBase).Visible = !((sender as UIMenuItem).Tag as UIButtonBase).Visible;
        }//newItem_OnItemClick()


    }//public class UIBarItemManager : UIContextMenu
}//namespace PelriDor
