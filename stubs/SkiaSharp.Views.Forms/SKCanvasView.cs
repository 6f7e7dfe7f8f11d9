// Stand-in for the SkiaSharp.Views.Forms package (not served here): a view that paints with the
// served SkiaSharp. InvalidateSurface draws at once onto a raster surface of the view's size (a
// fixed fallback size before layout) through the PaintSurface event; the last picture is kept in
// Snapshot for the console device. A host executable needs SkiaSharp's native library
// (SkiaSharp.NativeAssets.Linux on Linux).
using System;
using SkiaSharp;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKCanvasView : View
    {
        /// <summary>
        /// The surface size, in pixels, while the view has not been laid out.
        /// </summary>
        public static readonly SKSizeI FallbackSize = new SKSizeI(100, 100);

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        /// <summary>
        /// What the last paint drew, or null before the first one.
        /// </summary>
        public SKImage Snapshot { get; private set; }

        public void InvalidateSurface()
        {
            var width = (int)Math.Round(Width);
            var height = (int)Math.Round(Height);
            var info = width > 0 && height > 0
                ? new SKImageInfo(width, height)
                : new SKImageInfo(FallbackSize.Width, FallbackSize.Height);

            using (var surface = SKSurface.Create(info))
            {
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
                surface.Canvas.Flush();
                var old = Snapshot;
                Snapshot = surface.Snapshot();
                old?.Dispose();
            }
        }

        /// <summary>
        /// A phone repaints the canvas whenever its size changes.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > 0 && height > 0)
            {
                InvalidateSurface();
            }
        }
    }

    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }

        public SKImageInfo Info { get; }
    }
}
