/*
 * Gives derived report types a filter step that defers to the base class and a data step that
 * succeeds without doing anything.
 */
using JalraRex;
using IxtaVik;

namespace JalraRex
{
    internal abstract class TzOtherBaseReport : TzReportBase
    {
        #region Internal Methods

        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            // Any error from the base filter is returned as it is; otherwise the result is None.
            TzCommandError result = base.CreateFilter(TZ_CI);
            if (result != TzCommandError.None)
                return result;

            return TzCommandError.None;
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            return TzCommandError.None;
        }

        #endregion Internal Methods
    }
}
