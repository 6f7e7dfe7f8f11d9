/*
 * A settings row that shows text, hosts a switch and reacts to taps. Text and ToggledProp are
 * bindable properties, and ToggledProp is two-way by default. A handler assigned to
 * ToggledEventProp is subscribed to the switch Switch1's Toggled event. A tap briefly tints the
 * row, then raises Tapped, but only when Tapped has subscribers.
 */
using System;
using ELDANOR.App.Core.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsMenuToggleItem : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SettingsMenuToggleItem));
        public static readonly BindableProperty ToggledPropProperty = BindableProperty.Create(nameof(ToggledProp), typeof(bool), typeof(SettingsMenuToggleItem), false, BindingMode.TwoWay);
        public static readonly BindableProperty ToggledEventProperty = BindableProperty.Create(nameof(ToggledEventProp), typeof(EventHandler<ToggledEventArgs>), typeof(SettingsMenuToggleItem));

        public SettingsMenuToggleItem()
        {
            this.InitializeComponent();
        }

        public EventHandler<ToggledEventArgs> ToggledEventProp
        {
            get => (EventHandler<ToggledEventArgs>)GetValue(ToggledEventProperty);
            set
            {
                // Assigning the same handler again returns here, so it is not subscribed to
                // Switch1 a second time.
                if (Equals(ToggledEventProp, value)) { return; }
                SetValue(ToggledEventProperty, value);
                Switch1.Toggled += value;
                OnPropertyChanged();
            }
        }

        public event EventHandler Tapped;

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set
            {
                // Ordinal comparison means text that differs only in case still counts as a change
                // and is stored.
                if (string.Equals(Text, value, StringComparison.Ordinal)) { return; }
                SetValue(TextProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ToggledProp
        {
            get => (bool)GetValue(ToggledPropProperty);
            set
            {
                if (ToggledProp == value) { return; }
                SetValue(ToggledPropProperty, value);
                OnPropertyChanged();
            }
        }

        private async void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            // The delegate is captured before the await, and with no subscribers the row does not
            // animate at all.
            if (Tapped is EventHandler eventHandler)
            {
                // The colour runs from transparent to gray at alpha 0.5, with duration 150 and two
                // easings. Tapped fires only after this await finishes.
                await this.AnimateColor(Color.Transparent, new Color(Color.Gray.R, Color.Gray.G, Color.Gray.B, 0.5), c => BackgroundColor = c, 150, Easing.CubicOut, Easing.CubicIn);

                eventHandler(this, EventArgs.Empty);
            }
        }
    }
}
