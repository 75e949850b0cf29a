/*
 * Holds grid columns and can reorder them by the position each column has on screen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PelriDor
{
    public class DisplayColumns : List<DataGridViewColumn>
    {
        /// <summary>
        /// Sorts the list by DisplayIndex in ascending order. List sorting is not stable, so
        /// columns with equal indices may swap places.
        /// </summary>
        public void Sort()
        {
            Sort(new ColumnComparer());
        }

        public class ColumnComparer : IComparer<DataGridViewColumn>
        {
            public int Compare(DataGridViewColumn x, DataGridViewColumn y)
            {
                return x.DisplayIndex.CompareTo(y.DisplayIndex);
            }
        }
    }
} // PelriDor
