/*
 * Sub is zero, so a default-initialised value reads as Sub; None is 2.
 */
namespace IxtaVik
{
    public enum TzTreeItemState
    {
        Sub = 0,
        Add,
        None
    }
}
