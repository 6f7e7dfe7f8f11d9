/*
 * A settings row view with bindable Text and Detail strings and two events raised from a tap
 * handler. Every third tap fires TripleTapped and resets the count, while Tapped fires only after
 * a background color animation finishes.
 */
using System;
using ELDANOR.App.Core.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Settings
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SettingsMenuItem : ContentView
	{
		/// <summary>
		/// Reset only after the third tap, so taps spread over any length of time still add up to a
		/// triple tap.
		/// </summary>
		private int tapCounter;

		public static readonly BindableProperty DetailProperty = BindableProperty.Create(nameof(Detail), typeof(string), typeof(SettingsMenuItem), default(string), BindingMode.TwoWay);
		public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SettingsMenuItem), default(string), BindingMode.TwoWay);

		public event EventHandler TripleTapped;
		public event EventHandler Tapped;

		public SettingsMenuItem()
		{
			InitializeComponent();
		}

		public string Detail
		{
			get => (string)GetValue(DetailProperty);
			set
			{
				// Returning early on an equal value skips SetValue and the extra change
				// notification.
				if (string.Equals(Detail, value, StringComparison.Ordinal))
				{
					return;
				}

				SetValue(DetailProperty, value);
				OnPropertyChanged();
			}
		}

		public string Text
		{
			get => (string)GetValue(TextProperty);
			set
			{
				if (string.Equals(Text, value, StringComparison.Ordinal))
				{
					return;
				}

				SetValue(TextProperty, value);
				OnPropertyChanged();
			}
		}

		async void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
		{
			// Read before the await, so the handlers present at tap time are the ones invoked
			// after the animation.
			var tap = Tapped;

			// TripleTap.
			tapCounter++;
			if (tapCounter >= 3)
			{
				TripleTapped?.Invoke(this, EventArgs.Empty);
				tapCounter = 0;
			}

			if (tap != null)
			{
				Color backgroundColor = new Color(Color.Gray.R, Color.Gray.G, Color.Gray.B, 0.5);
				await this.AnimateColor(Color.Transparent, backgroundColor, c => this.BackgroundColor = c, 150, Easing.CubicOut, Easing.CubicIn);
				tap(this, EventArgs.Empty);
			}
		}
	}
}
