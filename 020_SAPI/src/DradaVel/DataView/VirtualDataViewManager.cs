/*
 * Adds paging values to a manager. Its OnGetDataView override runs the base hook, then copies
 * TopValue onto the given view and switches that view to virtual mode.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel.DataView
{
    [ComVisible(false)]
    public abstract class VirtualDataViewManager<TDataView, TClass> : DataViewManager<TDataView, TClass>
        where TDataView : TzDataView, new()
        where TClass : new()
    {
        public Int32 TopValue { get; set; }
        public Int32 StartIndex { get; set; }

        protected override void OnGetDataView(TDataView dataView)
        {
            base.OnGetDataView(dataView);

            dataView.TopValue = this.TopValue;
            // TopValue is copied unchanged, so its default of 0 is passed on when the caller never
            // sets it.
            dataView.Mode = TzDataViewMode.Virtual;
        }
    }
}
