using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Controls
{
    /// <summary>
    /// A Frame whose shadow depth can be set; the platform draws the shadow ShadowSize deep when
    /// HasShadow is on.
    /// </summary>
    public class ExtendedFrame : Frame
    {
        public static readonly BindableProperty ShadowSizeProperty = BindableProperty.Create(nameof(ShadowSize), typeof(float), typeof(ExtendedFrame), 0f);

        public float ShadowSize
        {
            get => (float)GetValue(ShadowSizeProperty);
            set => SetValue(ShadowSizeProperty, value);
        }
    }
}
