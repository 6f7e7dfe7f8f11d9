using System;
using ELDANOR.App.Core.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Controls.Settings
{
    /// <summary>
    /// A settings row that acts as a button: an icon in the 64-wide first column and the Text
    /// beside it. A tap flashes the row and then raises Tapped.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsButtonCell : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SettingsButtonCell));

        public static readonly BindableProperty IconSourceProperty = BindableProperty.Create(nameof(IconSource), typeof(ImageSource), typeof(SettingsButtonCell));

        public event EventHandler Tapped;

        public SettingsButtonCell()
        {
            InitializeComponent();
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ImageSource IconSource
        {
            get => (ImageSource)GetValue(IconSourceProperty);
            set => SetValue(IconSourceProperty, value);
        }

        async void GridTapped(object sender, EventArgs e)
        {
            var color = new Color(Color.Gray.R, Color.Gray.G, Color.Gray.B, 0.5);
            // Tapped is raised once the fade has run, as in the other settings rows.
            await GridContent.AnimateColor(Color.White, color, c => GridContent.BackgroundColor = c, 200, Easing.CubicOut, Easing.CubicIn);
            Tapped?.Invoke(this, EventArgs.Empty);
        }
    }
}
