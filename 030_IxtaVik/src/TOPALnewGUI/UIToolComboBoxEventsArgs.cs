using System;

namespace PelriDor
{
    /// <summary>
    /// コンボ項目クリック時に発生イベント引数クラス
    /// </summary>
    public class UIToolComboBoxEventsArgs : EventArgs
    {
        private UIComboBoxItem m_item;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="item"></param>
        public UIToolComboBoxEventsArgs(UIComboBoxItem item)
        {
            m_item = item;
        }//UIToolComboBoxEventsArgs(UIComboBoxItem)

        public UIComboBoxItem Item
        {
            get { return m_item; }
        }//UIToolComboBoxEventsArgs Item


    }

}//namespace PelriDor
