/*
 * Reads an image file into memory once, then yields its pages one at a time as System.Drawing
 * bitmaps. GetEnumerator counts pages up from 1 and calls GetPageBitmaps for each, stopping at the
 * first null. TIFF, JPEG (only the ".jpeg" extension), GIF and PNG files are split into frames by
 * a WPF decoder and re-encoded as BMP. Any other extension is loaded whole as a single page. Each
 * yielded bitmap, and the stream behind it, is disposed when the enumerator advances, so a caller
 * must copy any page it needs to keep.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Media.Imaging;
using TordaVo.Core.Adapters;
using TordaVo.Core.Logging;

namespace TordaVo.Helpers
{
    public class ImageHelper : IImageSource
    {
        private static readonly ILog Logger = LogProvider.GetCurrentClassLogger();

        public string FilePath { get; }

        public string ImagePath { get; }

        public ImageHelper(string originalFilePath, string imagePath)
        {
            FilePath = originalFilePath;
            ImagePath = imagePath;
        }

        public override string ToString()
        {
            return $"[File: '{FilePath}', Image: '{ImagePath}']";
        }

        /// <summary>
        /// Only logs; the streams and bitmaps are released inside the enumerator.
        /// </summary>
        public void Dispose()
        {
            Logger.Trace($"{this}. Dispose");
        }

        public IEnumerator<Bitmap> GetEnumerator()
        {
            using (var imageStreamSource = new MemoryStream())
            {
                using (var fileStream = new FileStream(
                    ImagePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    fileStream.CopyTo(imageStreamSource);
                }

                // Pages are 1-based, and GetPageBitmaps returns null once the counter passes the
                // page count, which ends the loop.
                var currentPage = 1;

                Bitmap currentBitmap = null;
                MemoryStream currentStream = null;

                while (true)
                {
                    // The previous page's bitmap and its backing stream are released before the
                    // next page is decoded.
                    currentBitmap?.Dispose();
                    currentStream?.Dispose();

                    // A new decoder is built over the same buffer for each page, so reading must
                    // start from the beginning.
                    imageStreamSource.Position = 0;
                    currentBitmap = GetPageBitmaps(imageStreamSource, currentPage++, out currentStream);

                    if (currentBitmap == null)
                    {
                        break;
                    }

                    yield return currentBitmap;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private Bitmap GetPageBitmaps(Stream imageStreamSource, int pageNum, out MemoryStream currentStream)
        {
            currentStream = null;

            BitmapDecoder bitmapDecoder = null;
            
            if (StringComparer.OrdinalIgnoreCase.Compare(Path.GetExtension(ImagePath), ".tif") == 0 ||
                StringComparer.OrdinalIgnoreCase.Compare(Path.GetExtension(ImagePath), ".tiff") == 0)
            {
                bitmapDecoder = new TiffBitmapDecoder(
                    imageStreamSource, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.None);
            }
            else if (StringComparer.OrdinalIgnoreCase.Compare(Path.GetExtension(ImagePath), ".jpeg") == 0)
            {
                bitmapDecoder = new JpegBitmapDecoder(
                    imageStreamSource, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.None);
            }
            else if (StringComparer.OrdinalIgnoreCase.Compare(Path.GetExtension(ImagePath), ".gif") == 0)
            {
                bitmapDecoder = new GifBitmapDecoder(
                    imageStreamSource, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.None);
            }
            else if (StringComparer.OrdinalIgnoreCase.Compare(Path.GetExtension(ImagePath), ".png") == 0)
            {
                bitmapDecoder = new PngBitmapDecoder(
                    imageStreamSource, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.None);
            }

            // A file with no matching decoder counts as one page, so asking for page 2 returns
            // null.
            var pagesCount = bitmapDecoder == null ? 1 : bitmapDecoder.Frames.Count;

            Logger.Trace($"{this}. Page {pageNum} of {pagesCount}");

            if (pageNum < 1 || pageNum > pagesCount)
            {
                return null;
            }

            if (bitmapDecoder == null)
            {
                // This bitmap reads from the shared buffer, which stays open until enumeration
                // ends, so no separate stream is handed back.
                return new Bitmap(imageStreamSource);
            }

            // A GDI+ bitmap reads from its stream for its whole lifetime, so the stream is handed
            // back to the caller to dispose rather than disposed here.
            currentStream = new MemoryStream();
            // Frames are taken from the end: with 3 frames, page 1 reads index 2 and page 3 reads
            // index 0.
            var frame = bitmapDecoder.Frames[pagesCount - pageNum];

            frame.Freeze();

            // Re-encoding as BMP gives GDI+ a format it can load from the stream.
            var encoder = new BmpBitmapEncoder { Frames = { BitmapFrame.Create(frame) } };

            encoder.Save(currentStream);

            return new Bitmap(currentStream);
        }
    }
}
