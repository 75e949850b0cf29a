/*
 * Loads an image file into memory and lazily yields it as bitmaps. A TIFF yields one bitmap per
 * frame and any other file yields a single bitmap. Each yielded bitmap is disposed when the caller
 * advances past it or the sequence ends, so a consumer must finish with a bitmap before moving on.
 * Enumerating again reopens and rereads the file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using TordaVo.Core;
using TordaVo.Core.Adapters;
using TordaVo.Core.Services;
using TordaVo.Helpers;

namespace TordaVo.Readers
{
  public class BitmapReader : IBitmapReader
  {
    /// <summary>
    /// False makes TIFF frames come out from last to first, so for 3 frames the order is 2, 1, 0.
    /// </summary>
    private static bool FORWARD = false;

    public IEnumerable<Bitmap> GetBitmaps(ILogger logger, string imagePath)
    {
      logger.Info($"[BitmapReader] GetBitmaps: FORWARD={BitmapReader.FORWARD}");
      using (MemoryStream backingMemoryStream = new MemoryStream())
      {
        // The whole file is copied into memory so the file handle closes at once, while the image
        // can go on reading from the stream it was created from.
        using (FileStream file = new FileStream(imagePath, FileMode.Open, FileAccess.Read, FileShare.Read))
          file.CopyTo(backingMemoryStream);
        backingMemoryStream.Position = 0L;
        if (Utils.EqualNoCase(Path.GetExtension(imagePath), ".tif") || Utils.EqualNoCase(Path.GetExtension(imagePath), ".tiff"))
        {
          logger.Info("[BitmapReader] TIFF file detected");
          Bitmap bitmap = null;
          using (Image instance = Image.FromStream(backingMemoryStream))
          {
            FrameDimension dimension = new FrameDimension(instance.FrameDimensionsList[0]);
            int frameCount = instance.GetFrameCount(dimension);
            logger.Info(string.Format("[BitmapReader] Total page: {0}", frameCount));
            for (int index = 0; index < frameCount; ++index)
            {
              bitmap?.Dispose();
              bitmap = null;
              int frame = BitmapReader.FORWARD ? index : frameCount - index - 1;
              int pageNumber = frame + 1;
              logger.Info(string.Format("[BitmapReader] Page {0} of {1}", pageNumber, frameCount));
              instance.SelectActiveFrame(dimension, frame);
              bitmap = new Bitmap(instance);
              logger.Info("[BitmapReader] Get bitmap");
              yield return bitmap;
            }
            bitmap?.Dispose();
            bitmap = null;
          }
        }
        else
        {
          using (Bitmap bitmap = new Bitmap(Image.FromStream(backingMemoryStream)))
          {
            logger.Info("[BitmapReader] Get bitmap");
            yield return bitmap;
          }
        }
      }
    }
  }
}
