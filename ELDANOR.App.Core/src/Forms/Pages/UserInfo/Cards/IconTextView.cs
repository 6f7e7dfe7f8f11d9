using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Pages.UserInfo.Cards
{
    /// <summary>
    /// One detail of the user: an Icon beside its Text, with the Title below it. Text binds two-way
    /// by default, so what is typed into an editable one reaches the bound value.
    /// </summary>
    public class IconTextView : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(IconTextView), defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(IconTextView));
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(IconTextView));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public ImageSource Icon
        {
            get => (ImageSource)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
    }
}
