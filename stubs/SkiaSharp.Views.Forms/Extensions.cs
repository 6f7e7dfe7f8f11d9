// Stand-in for the SkiaSharp.Views.Forms package (not served here): Xamarin.Forms colors as
// SkiaSharp colors.
using System;
using SkiaSharp;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public static class Extensions
    {
        public static SKColor ToSKColor(this Color color)
        {
            return new SKColor(
                (byte)Math.Round(color.R * 255),
                (byte)Math.Round(color.G * 255),
                (byte)Math.Round(color.B * 255),
                (byte)Math.Round(color.A * 255));
        }
    }
}
