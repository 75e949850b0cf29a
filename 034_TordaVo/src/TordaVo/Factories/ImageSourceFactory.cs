/*
 * Builds an IImageSource by passing both paths, unchanged, to a new ImageHelper.
 */
using TordaVo.Core.Adapters;
using TordaVo.Helpers;

namespace TordaVo.Factories
{
    public class ImageSourceFactory : IImageSourceFactory
    {
        public IImageSource CreateImageSource(string originalFilePath, string imagePath)
        {
            // Each call creates a new ImageHelper, so no instance is shared between callers.
            return new ImageHelper(originalFilePath, imagePath);
        }
    }
}
