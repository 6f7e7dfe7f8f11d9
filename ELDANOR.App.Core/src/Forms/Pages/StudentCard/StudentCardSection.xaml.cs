/*
 * A Xamarin.Forms view whose compiled XAML is loaded on construction and which exposes three
 * bindable properties: a header string, a body text string and a text alignment. Each wrapper
 * setter returns early when the new value equals the current one; otherwise it stores the value
 * with SetValue and raises PropertyChanged under the property's own name.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.StudentCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentCardSection : ContentView
    {
        public StudentCardSection()
        {
            InitializeComponent();
        }

        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(
            nameof(Header),
            typeof(string),
            typeof(StudentCardSection),
            "Header");

        public string Header
        {
            get => (string) GetValue(HeaderProperty);
            // Bindings and styles call SetValue directly and skip this setter, so the equality
            // check only applies to assignments made from code.
            set
            {
                // Ordinal comparison is case-sensitive, so changing "a" to "A" still stores the
                // value and notifies.
                if (string.Equals(Header, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetValue(HeaderProperty, value);
                OnPropertyChanged();
            }
        }

        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text),
            typeof(string),
            typeof(StudentCardSection),
            "Text");

        public string Text
        {
            get => (string) GetValue(TextProperty);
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

        /// <summary>
        /// No default value is passed, so the property starts at TextAlignment's zero value, Start.
        /// </summary>
        public static readonly BindableProperty TextAlignmentProperty = BindableProperty.Create(
            nameof(TextAlignment),
            typeof(TextAlignment),
            typeof(StudentCardSection));

        public TextAlignment TextAlignment
        {
            get => (TextAlignment) GetValue(TextAlignmentProperty);
            set
            {
                if (TextAlignment == value)
                {
                    return;
                }

                SetValue(TextAlignmentProperty, value);
                OnPropertyChanged();
            }
        }
    }
}
