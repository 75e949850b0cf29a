using System.Drawing;
using System.Drawing.Drawing2D;

namespace TordaVo.Core.Helpers
{
    public static class BitmapExtensions
    {
        /// <summary>
        /// Schneidet den Bereich aus (auf die Bildgrenzen beschränkt)
        /// </summary>
        public static Bitmap CropArea(this Bitmap image, Rectangle area)
        {
            area.Intersect(new Rectangle(0, 0, image.Width, image.Height));
            var result = new Bitmap(area.Width, area.Height);
            using (var graphics = Graphics.FromImage(result))
            {
                graphics.DrawImage(image, new Rectangle(0, 0, area.Width, area.Height), area, GraphicsUnit.Pixel);
            }
            return result;
        }

        public static Bitmap ResizeImage(this Bitmap image, int width, int height)
        {
            var result = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(result))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, width, height);
            }
            return result;
        }
    }
}
