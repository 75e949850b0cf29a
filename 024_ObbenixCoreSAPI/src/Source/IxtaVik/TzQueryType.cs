/*
 * Lists three query kinds, each stored as a single byte.
 */
namespace IxtaVik
{
    public enum TzQueryType : byte
    {
        Data = 0,
        Abort = 1,
        System = 2
    }
}
