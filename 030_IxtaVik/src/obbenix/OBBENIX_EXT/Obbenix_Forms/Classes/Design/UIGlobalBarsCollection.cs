/*
 * Presents a bar manager's bars as one list. Add records the bar in this collection's own list and
 * passes it to the owner's AddBar, while Count and the indexer read the owner's Top, Left, Right
 * and Bottom containers instead.
 */
using System;
using System.Collections.Generic;

namespace PelriDor
{
    [Serializable]
    public class UIGlobalBarsCollection : System.Collections.CollectionBase
    {
        private UIBarManager m_owner;
        public UIGlobalBarsCollection( UIBarManager owner )
        {
            m_owner = owner;
        }
        public void Add( UIBarBase bar )
        {
            List.Add( bar );
            m_owner.AddBar( bar );
        }
        public void AddRange( UIBarBase[] bars )
        {
            for( int i = 0 ; i < bars.Length ; i++ )
                this.Add( bars[ i ] );
        }
        /// <summary>
        /// Hides CollectionBase.Count, so callers see the total across the four containers rather
        /// than the entries added here.
        /// </summary>
        public new int Count
        {
            get { return m_owner.TopContainer.Items.Count + 
                m_owner.LeftContainer.Items.Count + 
                m_owner.RightContainer.Items.Count + 
                m_owner.BottomContainer.Items.Count; }
        }
        public UIBarBase this[ int index ]
        {
            // Maps a flat index across the containers in the order Top, Left, Right, Bottom. With
            // 2 top bars and 1 left bar, index 2 gives the left bar and index 3 falls through to
            // Right.
            get
            {
                if(index < m_owner.TopContainer.Items.Count)
                    return m_owner.TopContainer.Items[ index ];

                index -= m_owner.TopContainer.Items.Count;

                if(index < m_owner.LeftContainer.Items.Count)
                    return m_owner.LeftContainer.Items[ index ];

                index -= m_owner.LeftContainer.Items.Count;

                if(index < m_owner.RightContainer.Items.Count)
                    return m_owner.RightContainer.Items[ index ];

                index -= m_owner.RightContainer.Items.Count;

                if(index < m_owner.BottomContainer.Items.Count)
                    return m_owner.BottomContainer.Items[ index ];

                throw new ArgumentOutOfRangeException();
            }
        }
    }
}
