using System;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms.Styles;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Helpers
{
    public static class ViewExtensions
    {
        /// <summary>
        /// Black on a bright primary colour and white otherwise, so bar titles stay readable on
        /// the school's colour.
        /// </summary>
        public static Color GetNavBarTextColor()
        {
            return EldanorStyles.ColorPrimary.IsBrightColor() ? Color.Black : Color.White;
        }

        /// <summary>
        /// Passes the colours between from and to to callback over length milliseconds. With
        /// easingBack the colour goes to "to" in the first half and back to "from" in the second,
        /// a flash; without it the colour stays at "to". The result is true when the animation was
        /// cancelled.
        /// </summary>
        public static Task<bool> AnimateColor(this VisualElement element, Color from, Color to, Action<Color> callback, uint length = 250, Easing easing = null, Easing easingBack = null)
        {
            Color Transform(double t) => Color.FromRgba(
                from.R + t * (to.R - from.R),
                from.G + t * (to.G - from.G),
                from.B + t * (to.B - from.B),
                from.A + t * (to.A - from.A));

            var animation = new Animation();
            if (easingBack == null)
            {
                animation.Add(0, 1, new Animation(t => callback(Transform(t)), 0, 1, easing));
            }
            else
            {
                animation.Add(0, 0.5, new Animation(t => callback(Transform(t)), 0, 1, easing));
                animation.Add(0.5, 1, new Animation(t => callback(Transform(t)), 1, 0, easingBack));
            }

            var finished = new TaskCompletionSource<bool>();
            animation.Commit(element, nameof(AnimateColor), 16, length, finished: (value, cancelled) => finished.TrySetResult(cancelled));
            return finished.Task;
        }

        /// <summary>
        /// Shakes the view sideways by distance, smaller each time, over length milliseconds and
        /// leaves it where it started.
        /// </summary>
        public static async Task AnimateShake(this View view, double distance = 10, uint length = 250)
        {
            var step = length / 5;
            await view.TranslateTo(-distance, 0, step);
            await view.TranslateTo(distance, 0, step);
            await view.TranslateTo(-distance / 2, 0, step);
            await view.TranslateTo(distance / 2, 0, step);
            await view.TranslateTo(0, 0, step);
        }
    }
}
