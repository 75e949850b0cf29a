/*
 * zlib window size, status and buffer-size constants; the status values match zlib's return codes,
 * with success 0 and errors negative.
 */
namespace LanviRa.EBICS
{
    public static class ZlibConstants
    {
        /// <summary>
        /// 15 window bits gives a history window of 2^15 = 32768 bytes.
        /// </summary>
        public const int WindowBitsMax = 15;
        public const int WindowBitsDefault = 15;

        public const int Z_OK = 0;
        public const int Z_STREAM_END = 1;
        public const int Z_NEED_DICT = 2;
        public const int Z_STREAM_ERROR = -2;
        public const int Z_DATA_ERROR = -3;
        public const int Z_BUF_ERROR = -5;

        public const int WorkingBufferSizeDefault = 16384;
        public const int WorkingBufferSizeMin = 1024;
    }
}
