using System.Runtime.InteropServices;
using IxtaVik;

namespace IxtaVik.DataView
{
    /// <summary>
    /// Manager for TzDataView with unbounded number of items
    /// - Only a portion of the items are returned in the list
    /// </summary>
    /// <typeparam name="TDataView">DataView structure</typeparam>
    /// <typeparam name="TClass">Structure of result for accessing the DataView</typeparam>
    [ComVisible(false)]
    public abstract class VirtualDataViewManager<TDataView, TClass> : DataViewManager<TDataView, TClass>
        where TDataView : TzDataView, new() where TClass : new()
    {
        /// <summary>
        /// Top value used when limiting the result of the dataview
        /// </summary>
        public int TopValue { get; set; }

        /// <summary>
        /// Start value used when limiting the result of the dataview
        /// </summary>
        public int StartIndex { get; set; }

        /// <summary>
        /// Sets the top value and turns on the virtual grid mode
        /// </summary>
        /// <param name="dataView">obbenix dataview</param>
        protected override void OnGetDataView(TDataView dataView)
        {
            // Kept so that logic added to the base hook still runs before the paging values are
            // set.
            base.OnGetDataView(dataView);

            // Copied on every GetDataView call, so changes between calls apply to the next view.
            // Unset values are sent as 0.
            dataView.TopValue = TopValue;
            dataView.StartIndex = StartIndex;
            dataView.Mode = TzDataViewMode.VIRTUAL_GRID;
        }
    }
}
