/*
 * Wraps a HashAlgorithm, MD5 by default, for incremental hashing: AppendBytes feeds blocks,
 * GetHash finalizes and returns lowercase hex, and Dispose releases the algorithm.
 */
using System;
using System.Security.Cryptography;

namespace Obbenix.Core.Server.DocumentService
{
    public class HashProvider : IHashProvider, IDisposable
    {
        private readonly HashAlgorithm _algorythm;
        public HashProvider(HashAlgorithm algorythm) {
            _algorythm = algorythm;
        }
        public HashProvider() : this(MD5.Create()) { }
        public void AppendBytes(byte[] bytes)
        {
            _algorythm.TransformBlock(bytes, 0, bytes.Length, bytes, 0);
        }

        public void Dispose()
        {
            _algorythm.Dispose();
        }

        public string GetHash()
        {
            _algorythm.TransformFinalBlock(new byte[0], 0, 0);
            // BitConverter gives pairs such as "0A-FF", which become "0aff".
            return BitConverter.ToString(_algorythm.Hash).Replace("-", "").ToLowerInvariant();
        }
    }
}
