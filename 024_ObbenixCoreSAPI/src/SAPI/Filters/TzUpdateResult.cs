/*
 * Update check outcomes: error is -1, none is 0, and updateExists and upatesNotExists are 1 and 2.
 */
namespace IxtaVik
{
    public enum TzUpdateResult
    {
        error = -1,
        none = 0,
        updateExists = 1,
        upatesNotExists = 2
    }
}
