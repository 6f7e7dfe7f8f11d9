/*
 * A compiled-XAML header view for settings that exposes a bindable Text string, whose setter
 * ignores an ordinally equal value and otherwise stores it and raises a Text change.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Controls.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsHeaderCell : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SettingsHeaderCell));

        public SettingsHeaderCell()
        {
            InitializeComponent();
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set
            {
                // Ordinal comparison means a value that differs only in letter case still counts
                // as new and gets written.
                if (string.Equals(Text, value, StringComparison.Ordinal)) return;
                SetValue(TextProperty, value);
                OnPropertyChanged(nameof(Text));
            }
        }
    }
}
