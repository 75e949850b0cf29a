/*
 * Declares an internal class with no fields or methods.
 */
namespace PelvaTor.Controls.TzDataView
{
    internal class TzCostCenterDVManager
    {
        /// <summary>
        /// Takes no arguments and sets no state.
        /// </summary>
        public TzCostCenterDVManager()
        {
        }
    }
}
