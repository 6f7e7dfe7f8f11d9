/*
 * Color extensions for Xamarin.Forms colors, whose channels are doubles from 0 to 1. They give a
 * weighted brightness on a 0–255 scale, a bright-or-not test against it, and an #RRGGBB string.
 */
using System;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Helpers
{
    public static class ColorHelper
    {
        /// <summary>
        /// Determine the relative brightness of an RGB color (0 = black, 255 = white).
        /// </summary>
        public static bool IsBrightColor(this Color c)
        {
            _ = c.ToHex();
            // The threshold is 200: pure green gives 211 and counts as bright, while pure red
            // gives 125 and does not.
            return PerceivedBrightness(c) > 200;
        }

        public static int PerceivedBrightness(Color c)
        {
            var r = c.R * 255;
            var g = c.G * 255;
            var b = c.B * 255;
            // The weights sum to 1, so white gives 255 and black gives 0.
            return (int)Math.Sqrt((r * r) * 0.241 + (g * g) * 0.691 + (b * b) * 0.068);
        }

        public static string ToHex(this Color c)
        {
            // Casting truncates, so 0.5 becomes 127 (7F), and alpha is not written.
            var red = (int)(c.R * 255);
            var green = (int)(c.G * 255);
            var blue = (int)(c.B * 255);
            return $"#{red:X2}{green:X2}{blue:X2}";
        }
    }
}
