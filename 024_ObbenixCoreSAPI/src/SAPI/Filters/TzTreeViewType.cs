/*
 * Holds tree view types; Report is the only member and has value 0.
 */
namespace IxtaVik
{
    public enum TzTreeViewType
    {
        Report
    }
}
