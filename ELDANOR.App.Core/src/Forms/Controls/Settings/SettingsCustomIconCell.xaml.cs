/*
 * A settings row view exposing two-way bindable Text and Icon properties and a Tapped event. Both
 * setters return early on an unchanged value before storing it. A tap flashes the grid background
 * from white to translucent gray, then raises Tapped once the animation completes.
 */
using System;
using ELDANOR.App.Core.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Controls.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsCustomIconCell : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(SettingsCustomIconCell), null, BindingMode.TwoWay);

        public string Text
        {
            get => (string) GetValue(TextProperty);
            set
            {
                // Ordinal comparison, so assigning identical text returns early and raises no
                // change notification.
                if (string.Equals(this.Text, value, StringComparison.Ordinal))
                    return;
                SetValue(TextProperty, value);
                OnPropertyChanged(nameof(Text));
            }
        }
        
        public static readonly BindableProperty IconProperty = BindableProperty.Create("Icon", typeof(VisualElement), typeof(SettingsCustomIconCell), null, BindingMode.TwoWay);
        
        public VisualElement Icon
        {
            get => (VisualElement) GetValue(IconProperty);
            set
            {
                // The static object.Equals is used, so null on either side is compared without
                // throwing.
                if (Equals(Icon, value))
                    return;
                SetValue(IconProperty, value);
                OnPropertyChanged(nameof(Icon));
            }
        }

      
        public event EventHandler Tapped;


        public SettingsCustomIconCell()
        {
            InitializeComponent();
        }

        async void GridTapped(object sender, EventArgs e)
        {
            // Uses gray's RGB channels with alpha 0.5, giving a half-transparent tint over the
            // row.
            var color = new Color(Color.Gray.R, Color.Gray.G, Color.Gray.B, 0.5);
            // The callback writes each animated color into GridContent's background, with a
            // duration argument of 200.
            await GridContent.AnimateColor(Color.White, color, c => GridContent.BackgroundColor = c, 200, Easing.CubicOut, Easing.CubicIn);
            // Raised only after the awaited animation finishes, so subscribers see the row after
            // its flash; skipped when no handler is attached.
            Tapped?.Invoke(this, EventArgs.Empty);
        }
    }
}
