/*
 * Each bindable property passes its new value on to one private child control from its
 * propertyChanged callback, so the children hold what is shown. The constructor builds those
 * children once and lays them out in a two-column grid. It attaches one tap recognizer to the
 * whole view, which turns any tap into the Clicked event.
 */
using System;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Controls
{
    /// <summary>
    /// A large tappable choice: an Icon beside a Header and its Description. A tap anywhere on the
    /// view raises Clicked, unless the view is made input-transparent.
    /// </summary>
    public class ClickableView : ContentView
    {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(string), typeof(ClickableView),
            propertyChanged: (bindable, oldValue, newValue) => ((ClickableView)bindable).headerLabel.Text = (string)newValue);

        public static readonly BindableProperty DescriptionProperty = BindableProperty.Create(nameof(Description), typeof(string), typeof(ClickableView),
            propertyChanged: (bindable, oldValue, newValue) => ((ClickableView)bindable).descriptionLabel.Text = (string)newValue);

        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(ClickableView),
            propertyChanged: (bindable, oldValue, newValue) => ((ClickableView)bindable).iconImage.Source = (ImageSource)newValue);

        private readonly Image iconImage;
        private readonly Label headerLabel;
        private readonly Label descriptionLabel;

        public event EventHandler Clicked;

        public ClickableView()
        {
            iconImage = new Image
            {
                WidthRequest = 48,
                HeightRequest = 48,
                VerticalOptions = LayoutOptions.Center
            };

            headerLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                FontAttributes = FontAttributes.Bold
            };

            descriptionLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };

            // The Auto first column is as wide as the 48-wide icon. The Star column gives the text
            // all the width that is left after 20 of padding on each side and 20 between the
            // columns.
            var grid = new Grid
            {
                Padding = 20,
                ColumnSpacing = 20,
                RowSpacing = 4,
                VerticalOptions = LayoutOptions.Center,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            // Column 0 spanning both rows (left 0, right 1, top 0, bottom 2) lets the centred icon
            // line up against the header and description stacked in column 1.
            grid.Children.Add(iconImage, 0, 1, 0, 2);
            grid.Children.Add(headerLabel, 1, 0);
            grid.Children.Add(descriptionLabel, 1, 1);

            var tap = new TapGestureRecognizer();
            // The recognizer sits on the view itself, so taps on the padding as well as on the
            // icon or labels raise Clicked, with this view as sender and empty arguments.
            tap.Tapped += (s, e) => Clicked?.Invoke(this, EventArgs.Empty);
            GestureRecognizers.Add(tap);

            Content = grid;
        }

        public string Header
        {
            get => (string)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public ImageSource Icon
        {
            get => (ImageSource)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
    }
}
