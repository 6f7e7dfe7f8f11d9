using System;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Controls
{
    /// <summary>
    /// A ribbon across the top-left corner, turned 45 degrees, with Text in TextColor on
    /// BannerColor. Its sizes follow FontSize: the ribbon is BannerSize times the font size thick,
    /// and its middle line meets the top and left edges BannerWidth times the font size away from
    /// the corner. The rest of the view stays see-through and lets taps pass.
    /// </summary>
    public class BannerView : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(BannerView),
            propertyChanged: (bindable, oldValue, newValue) => ((BannerView)bindable).ribbon.Text = (string)newValue);

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(BannerView), Color.Default,
            propertyChanged: (bindable, oldValue, newValue) => ((BannerView)bindable).ribbon.TextColor = (Color)newValue);

        public static readonly BindableProperty BannerColorProperty = BindableProperty.Create(nameof(BannerColor), typeof(Color), typeof(BannerView), Color.Default,
            propertyChanged: (bindable, oldValue, newValue) => ((BannerView)bindable).ribbon.BackgroundColor = (Color)newValue);

        public static readonly BindableProperty BannerSizeProperty = BindableProperty.Create(nameof(BannerSize), typeof(double), typeof(BannerView), 1.5,
            propertyChanged: (bindable, oldValue, newValue) => ((BannerView)bindable).PlaceRibbon());

        public static readonly BindableProperty BannerWidthProperty = BindableProperty.Create(nameof(BannerWidth), typeof(double), typeof(BannerView), 6d,
            propertyChanged: (bindable, oldValue, newValue) => ((BannerView)bindable).PlaceRibbon());

        /// <summary>
        /// The platform's default label size until set.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(BannerView),
            defaultValueCreator: bindable => Device.GetNamedSize(NamedSize.Default, typeof(Label)),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var view = (BannerView)bindable;
                view.ribbon.FontSize = (double)newValue;
                view.PlaceRibbon();
            });

        private readonly Label ribbon;
        private readonly AbsoluteLayout layout;

        public BannerView()
        {
            IsClippedToBounds = true;
            InputTransparent = true;

            ribbon = new Label
            {
                FontSize = FontSize,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.NoWrap,
                Rotation = -45
            };

            layout = new AbsoluteLayout { Children = { ribbon } };
            Content = layout;

            PlaceRibbon();
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public Color BannerColor
        {
            get => (Color)GetValue(BannerColorProperty);
            set => SetValue(BannerColorProperty, value);
        }

        public double BannerSize
        {
            get => (double)GetValue(BannerSizeProperty);
            set => SetValue(BannerSizeProperty, value);
        }

        public double BannerWidth
        {
            get => (double)GetValue(BannerWidthProperty);
            set => SetValue(BannerWidthProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        /// <summary>
        /// The ribbon is laid out unturned around the middle of its corner cut and turned about its
        /// own centre, so it crosses the corner; it is one thickness longer at each end than the
        /// cut so its ends lie outside the view, where the clip hides them.
        /// </summary>
        private void PlaceRibbon()
        {
            var thickness = FontSize * BannerSize;
            var reach = FontSize * BannerWidth;
            var length = reach * Math.Sqrt(2) + 2 * thickness;
            var centre = reach / 2;

            AbsoluteLayout.SetLayoutBounds(ribbon, new Rectangle(centre - length / 2, centre - thickness / 2, length, thickness));
        }
    }
}
