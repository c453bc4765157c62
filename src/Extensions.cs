/*
 * Renders any visual into a fixed-size 96 DPI bitmap, scaled uniformly into the area left after
 * the thickness is taken off each edge.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WelraTro
{
    public static class Extensions
    {
        public static BitmapSource PickupBtn(Visual element, int width, int height, Thickness thickness)
        {
            var visual = new DrawingVisual();
            using (DrawingContext dc = visual.RenderOpen())
            {
                // For example, width 100, height 40 and thickness 2 draw into a 96 by 36 rectangle
                // at (2,2), and the margin stays transparent.
                dc.DrawRectangle(new VisualBrush(element) { Stretch = Stretch.Uniform }, null,
                    new Rect(thickness.Left, thickness.Top, width - thickness.Left - thickness.Right, height - thickness.Top - thickness.Bottom));
            }
            var bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            return bitmap;
        }
    }
}
