using System.Drawing;
using System.Drawing.Drawing2D;

namespace Teltavex
{
    public class InputPropertiesForm
    {
        public static Image ResizeImage(Image image, int width, int height)
        {
            // Stretches to exactly width by height, ignoring aspect ratio; a zero or negative size
            // makes the Bitmap constructor throw.
            Bitmap resized = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(resized))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, width, height);
            }
            // The caller owns the new bitmap and must dispose it.
            return resized;
        }

        /// <summary>
        /// Returns the image of that name from the application's resources, or null
        /// </summary>
        public Image GetImageByName(string name)
        {
            return Properties.Resources.ResourceManager.GetObject(name) as Image;
        }
    }
}
