using System;
using MaterialDesign;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Controls
{
    /// <summary>
    /// What a page shows when loading failed: an error icon above the message of the Error that
    /// stopped it (a server's own message, or the text of its error code).
    /// </summary>
    public class ErrorView : ContentView
    {
        public static readonly BindableProperty ErrorProperty = BindableProperty.Create(nameof(Error), typeof(Exception), typeof(ErrorView),
            propertyChanged: (bindable, oldValue, newValue) => ((ErrorView)bindable).messageLabel.Text = ((Exception)newValue)?.Message);

        private readonly Label messageLabel;

        public ErrorView()
        {
            var iconImage = new Image
            {
                WidthRequest = 80,
                HeightRequest = 80,
                Opacity = 0.5,
                HorizontalOptions = LayoutOptions.Center,
                Source = new FontImageSource { FontFamily = "Material", Glyph = MaterialDesignIcons.ErrorOutline }
            };

            messageLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center
            };

            Content = new StackLayout
            {
                Padding = 20,
                Spacing = 16,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Children = { iconImage, messageLabel }
            };
        }

        public Exception Error
        {
            get => (Exception)GetValue(ErrorProperty);
            set => SetValue(ErrorProperty, value);
        }
    }
}
