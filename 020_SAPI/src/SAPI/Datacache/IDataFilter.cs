/*
 * Declares an internal contract that reports, as a bool, whether a given object counts as equal.
 */
namespace DradaVel.DataCache
{
    internal interface IDataFilter
    {
        bool IsEquals(object data);
    }
}
