/*
 * Lists hash algorithm choices: none is 0, md5 is 2, sha1 3 and sha256 4.
 */
namespace IxtaVik
{
    public enum TzCrypthoAlgorithm { none, md5 = 2, sha1, sha256}
}
