/*
 * Returns the MD5 digest of a byte array as Base64 text.
 */
using System;
using System.Security.Cryptography;
using System.IO;

namespace JalraRex
{
    public class TzReportHashCalculator
    {
        public static string CalcHash(byte[] bytes)
        {
            using (var md5 = MD5.Create())
            {
                md5.ComputeHash(bytes);
                // The 16-byte digest always encodes to 24 characters ending in "==".
                return Convert.ToBase64String(md5.ComputeHash(bytes));
            }
        }
    }
}
