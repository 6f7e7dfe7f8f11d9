/*
 * Message and Icon pass their new values from their propertyChanged callbacks to a label and an
 * image. Both are built once in the constructor and stacked so they are centred both ways.
 */
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Controls
{
    /// <summary>
    /// What a page shows when it has nothing to list: a faded Icon above a centred Message. The
    /// icon takes no room while Icon is null.
    /// </summary>
    public class EmptyView : ContentView
    {
        public static readonly BindableProperty MessageProperty = BindableProperty.Create(nameof(Message), typeof(string), typeof(EmptyView),
            propertyChanged: (bindable, oldValue, newValue) => ((EmptyView)bindable).messageLabel.Text = (string)newValue);

        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(EmptyView),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var view = (EmptyView)bindable;
                view.iconImage.Source = (ImageSource)newValue;
                // Hiding the image, not just clearing its source, takes its 80-high slot out of
                // the stack, so a view with only a message is centred on that message alone.
                view.iconImage.IsVisible = newValue != null;
            });

        private readonly Image iconImage;
        private readonly Label messageLabel;

        public EmptyView()
        {
            // It starts hidden because propertyChanged does not run for the null default, so a
            // view whose Icon is never set shows only its message.
            iconImage = new Image
            {
                WidthRequest = 80,
                HeightRequest = 80,
                Opacity = 0.5,
                HorizontalOptions = LayoutOptions.Center,
                IsVisible = false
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

        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        public ImageSource Icon
        {
            get => (ImageSource)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
    }
}
