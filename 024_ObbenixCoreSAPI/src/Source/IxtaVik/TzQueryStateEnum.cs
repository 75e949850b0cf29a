namespace IxtaVik
{
    public enum TzQueryStateEnum
    {
        NONE = 0,
        OK = 1,
        RESET = 2,
        BREAK = 3,
        NODATA = 4,
        TIMEOUT = 5,
        WRONG_HEADER = 6,
        WRONG_VERSION = 7
    }
}
