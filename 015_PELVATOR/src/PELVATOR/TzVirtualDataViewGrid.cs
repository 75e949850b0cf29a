/*
 * Shows the data view in virtual mode, keeping only a window of rows around DataView.StartIndex.
 * InitDataViewGrid sets the total row count, clamps StartIndex, and positions both the scrollbar
 * and the first visible row inside the loaded buffer. Scrolling updates StartIndex through
 * OnDataNeedRequest, and OnGenerateDataNeedRequest saves the view so that the manager reloads it.
 */
using System.Data;
using System.Windows.Forms;
using TelbeNix;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
    public class TzVirtualDataViewGrid : TzDataViewGrid
    {
        public TzVirtualDataViewGrid()
            : base()
        {

        }

        public override void InitDataViewGrid(DataSet ds)
        {
            base.InitDataViewGrid(ds);

            VirtualMode = true;

            // In last-entries mode with NextEntries state, the fetched count is added to the
            // existing total; in every other case it replaces the total.
            if(!DataView.IsLastEntriesMode || DataView.State != TzDataViewState.NextEntries)
                RowsCount = DataView.RowsCount;
            else
                RowsCount += DataView.RowsCount;

            RowsCountToSendRequest = 0;

            // Keeps the last page full: with 100 rows, 20 visible and StartIndex 90, StartIndex
            // becomes 80.
            if (RowsCount - VisibleRowsCount > 0 && DataView.StartIndex > RowsCount - VisibleRowsCount)
                DataView.StartIndex = RowsCount - VisibleRowsCount;

            SetVScrollValue(DataView.StartIndex);

            if (!DataView.TopSelectionMode)
            {
                // FirstVisibleRowNumber is relative to the loaded window of up to 2*BufferSize
                // rows. With BufferSize 50, 1000 rows, StartIndex 980 and 20 visible rows, it is
                // 100-20=80, which is also the cap of 100-20. A StartIndex in the middle of the
                // data gives 50.
                if (DataView.StartIndex < DataView.BufferSize || RowsCount < 2 * DataView.BufferSize)
                    FirstVisibleRowNumber = DataView.StartIndex;
                else
                    if (DataView.StartIndex > RowsCount - DataView.BufferSize)
                    {
                        FirstVisibleRowNumber = 2 * DataView.BufferSize - (RowsCount - DataView.StartIndex);
                        if (FirstVisibleRowNumber > (2 * DataView.BufferSize - VisibleRowsCount))
                            FirstVisibleRowNumber = 2 * DataView.BufferSize - VisibleRowsCount;
                    }
                    else
                        FirstVisibleRowNumber = DataView.BufferSize;
            }
            else
            {
                FirstVisibleRowNumber = 0;
                SetVScrollValue(0);
            }
        }

        protected override void OnDataNeedRequest(int firstVisiblePosition, ref bool processed, bool moveDown)
        {
            // Nothing happens without a view, or when the position is unchanged and a full
            // 2*BufferSize window is already loaded.
            if (DataView == null || DataView.StartIndex == firstVisiblePosition && (Rows.Count == 2 * DataView.BufferSize || DataView.RowsCount == 2 * DataView.BufferSize))
                return;
            DataView.StartIndex = firstVisiblePosition;
            processed = true;
        }

        protected override void OnGenerateDataNeedRequest()
        {
            DataViewManager.SaveDataView();
        }
    }
}
