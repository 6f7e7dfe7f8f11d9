// Stand-in for the Rg.Plugins.Popup package (not served here): the settings of a popup's move
// animation, as the dialogs' XAML sets them.
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
    public enum MoveAnimationOptions
    {
        Center
    }

    public class MoveAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }

        public MoveAnimationOptions PositionOut { get; set; }

        /// <summary>
        /// Milliseconds.
        /// </summary>
        public uint DurationIn { get; set; } = 300;

        /// <summary>
        /// Milliseconds.
        /// </summary>
        public uint DurationOut { get; set; } = 300;

        public Easing EasingIn { get; set; } = Easing.Linear;

        public Easing EasingOut { get; set; } = Easing.Linear;

        public bool HasBackgroundAnimation { get; set; } = true;
    }
}
