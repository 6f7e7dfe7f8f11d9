/*
 * Supplies the Android display density as IScreenInfo.Scale, querying the window manager's default
 * display afresh on every read.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using ELDANOR.App.Core.Interfaces;

namespace ELDANOR.App.Droid
{
    public class AndroidScreenInfo : IScreenInfo
    {
        public float Scale
        {
            get
            {
                var windowManager = Android.App.Application.Context.GetSystemService(Context.WindowService)
                    .JavaCast<IWindowManager>();
                var outmetrics = new DisplayMetrics();
                windowManager.DefaultDisplay.GetMetrics(outmetrics);
                // Density is relative to 160 dpi, so a 320 dpi screen yields 2.0.
                return outmetrics.Density;
            }
        }
    }
}
