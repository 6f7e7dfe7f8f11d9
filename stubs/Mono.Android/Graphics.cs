// Stand-in for Mono.Android (not available here): Android.Graphics, Android.Util and Android.Views.
// A bitmap is drawn and encoded with the served SkiaSharp.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public int ToArgb() => (A << 24) | (R << 16) | (G << 8) | B;
    }

    public enum BlendMode
    {
        SrcAtop = 10
    }

    public static class PorterDuff
    {
        public enum Mode
        {
            SrcAtop = 9
        }
    }

    public class Bitmap : Java.Lang.Object, IDisposable
    {
        private readonly SKBitmap bitmap;

        private Bitmap(SKBitmap bitmap)
        {
            this.bitmap = bitmap;
        }

        public enum Config
        {
            Argb8888
        }

        public enum CompressFormat
        {
            Png,
            Jpeg
        }

        public int Width => bitmap.Width;

        public int Height => bitmap.Height;

        /// <summary>
        /// Colours are ARGB ints, a row at a time.
        /// </summary>
        public static Bitmap CreateBitmap(int[] colors, int width, int height, Config config)
        {
            var bitmap = new SKBitmap(width, height, SKColorType.Bgra8888, SKAlphaType.Unpremul);
            for (var y = 0; y < height; y++)
                for (var x = 0; x < width; x++)
                    bitmap.SetPixel(x, y, new SKColor((uint)colors[y * width + x]));
            return new Bitmap(bitmap);
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using (var data = bitmap.Encode(format == CompressFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, quality))
                data.SaveTo(stream);
            return true;
        }

        public void Dispose() => bitmap.Dispose();
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    public class BlendModeColorFilter : ColorFilter
    {
        public BlendModeColorFilter(Color color, BlendMode mode)
        {
            Color = color;
            Mode = mode;
        }

        public Color Color { get; }
        public BlendMode Mode { get; }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Android.Graphics.ColorFilter ColorFilter { get; private set; }

        public void SetColorFilter(Android.Graphics.ColorFilter filter) => ColorFilter = filter;

        /// <summary>
        /// Keeps a plain ColorFilter and drops the colour and mode, unlike Android, which builds a
        /// PorterDuffColorFilter from them.
        /// </summary>
        public void SetColorFilter(Android.Graphics.Color color, Android.Graphics.PorterDuff.Mode mode) => ColorFilter = new Android.Graphics.ColorFilter();
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
    }

    public static class Log
    {
        public static int Error(string tag, string message)
        {
            Console.Error.WriteLine($"E/{tag}: {message}");
            // Always returns 0, unlike Android, where Log.e returns the number of bytes written;
            // the line goes to standard error, not logcat.
            return 0;
        }
    }
}

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public int Id { get; set; }
    }

    public class Display : Java.Lang.Object
    {
        /// <summary>
        /// The device's screen: a 360 x 640 dp phone at density 2 unless the device sets another.
        /// </summary>
        public static Android.Util.DisplayMetrics Metrics { get; set; } = new Android.Util.DisplayMetrics { Density = 2f, WidthPixels = 720, HeightPixels = 1280 };

        public void GetMetrics(Android.Util.DisplayMetrics outMetrics)
        {
            outMetrics.Density = Metrics.Density;
            outMetrics.WidthPixels = Metrics.WidthPixels;
            outMetrics.HeightPixels = Metrics.HeightPixels;
        }
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    public class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }
}
