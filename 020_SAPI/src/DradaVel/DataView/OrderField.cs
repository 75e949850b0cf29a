/*
 * Names a field to sort by and its direction; the Order methods of DataViewManager collect these.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaVel.DataView
{
    [ComVisible(false)]
    public class OrderField : Field
    {
        /// <summary>
        /// SetDataView fills this property, but GetDataView reads only IsAscending.
        /// </summary>
        public Boolean Ordered { get; set; }
        public Boolean IsAscending { get; set; }

        public OrderField()
        {
        }
    }
}
