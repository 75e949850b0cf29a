using System;
using System.Security.Cryptography;

namespace Obbenix.Core.Server.DocumentService
{
    /// <summary>
    /// Provider of hash code
    /// </summary>
    public interface IHashProvider: IDisposable
    {
        /// <summary>
        /// Add bytes for hashing
        /// </summary>
        /// <param name="bytes">Future content of hash</param>
        void AppendBytes(byte[] bytes);

        /// <summary>
        /// Calculate and take a hash
        /// </summary>
        /// <returns>Calculated hash</returns>
        string GetHash();
    }

    /// <summary>
    /// Hash provider interface factory
    /// </summary>
    public interface IHashProviderFactory
    {
        IHashProvider GetHashProvider();
    }
    
    /// <summary>
    /// Provider of hash code based on MD5 algoritm
    /// <see cref="IHashProvider"/>
    /// <see cref="MD5"/>
    /// </summary>
    public class HashProvider: IHashProvider
    {
        #region Fields

        private readonly HashAlgorithm _algorythm;

        #endregion

        #region Constructors

        public HashProvider(HashAlgorithm algorythm)
        {
            _algorythm = algorythm;
        }

        public HashProvider() : this(MD5.Create())
        {

        }

        #endregion

        #region Methods
        /// <inheritdoc/>        
        public void AppendBytes(byte[] bytes)
        {
            _algorythm.TransformBlock(bytes, 0, bytes.Length, bytes, 0);
        }

        /// <inheritdoc/>        
        public void Dispose()
        {
            _algorythm.Dispose();
        }

        /// <inheritdoc/>        
        public string GetHash()
        {
            _algorythm.TransformFinalBlock(new byte[0], 0, 0);
            return BitConverter.ToString(_algorythm.Hash).Replace("-", "").ToLowerInvariant();
        }
        #endregion
    }

    /// <summary>
    /// Provides factory for creating MD5 hash providers
    /// </summary>
    public class HashProviderFactory: IHashProviderFactory
    {
        /// <inheritdoc/>
        public IHashProvider GetHashProvider()
        {
            return new HashProvider();
        }
    }
}
