/*
 * Chooses the stream format: zlib, raw deflate or gzip. Without an access modifier, the enum is
 * internal to its assembly.
 */
namespace LanviRa.EBICS
{
    enum ZlibStreamFlavor
    {
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952,
    }
}
