/*
 * Defines a chart control built on a split container with one vertically oriented panel and two
 * header lines, plus an argument class carrying a context menu, a cancel flag, the menu's position
 * and the mouse location.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PelriDor
{
    #region EventArgs

    public class TzChartEventArgs : EventArgs
    {
        /// <summary>
        /// Marks which area of the chart the context menu belongs to: the grid, the header or the
        /// sum line.
        /// </summary>
        public enum MenuPosEnum { Grid, Header, SumLine }
        public ContextMenu ContextMenu;
        public bool Cancel = false;
        public MenuPosEnum MenuPos;
        public Point MouseLocation;
    }

    public delegate void TzChartEventHandler(TzChartSelectionChangedArgs args);

    #endregion


    #region TzChart

    public class TzChart : TzAnchorSplitContainer
    {
        public TzChart()
            : base()
        {
            base.PanelsOrientation = Orientation.Vertical;
            Panels = 1;
            // Hooks the first panel's resize event so panel0_OnResize runs whenever that panel
            // changes size.
            panel0.OnResize += new TzScrollPanelResizeEventHandler(panel0_OnResize);
            HeaderLines = 2;
        }

        #region Event Handlers

        public TzChartEventArgs args = new TzChartEventArgs();
        public event TzChartEventHandler OnSelectionChanged;

        #endregion
    }

    #endregion
}
