using System;
using System.Collections.Generic;
using System.Drawing;

namespace TordaVo.Core.Adapters
{
    /// <summary>
    /// Yields Bitmap objects one by one, and whoever holds the source must dispose it.
    /// </summary>
    public interface IImageSource : IEnumerable<Bitmap>, IDisposable
    {
        string ImagePath { get; }
    }

    public interface IImageSourceFactory
    {
        /// <summary>
        /// Takes two separate paths, which must not be confused.
        /// </summary>
        IImageSource CreateImageSource(string filePath, string imagePath);
    }
}
