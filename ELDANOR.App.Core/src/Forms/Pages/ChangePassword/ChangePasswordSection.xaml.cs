using System;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Pages.ChangePassword
{
    /// <summary>
    /// Change password section.
    /// </summary>
    public partial class ChangePasswordSection : ContentView
    {
        /// <summary>
        /// The default "Header" is shown until a caller sets a header. The name string must match
        /// the property, because the XAML binds to the view itself.
        /// </summary>
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create("Header", typeof(string), typeof(ChangePasswordSection), "Header");
        /// <summary>
        /// There is no default, so Text starts as null. The Entry's two-way binding writes typed
        /// characters back through this property.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(ChangePasswordSection));

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ChangePasswordSection"/> class.
        /// </summary>
        public ChangePasswordSection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets text field.
        /// </summary>
        /// <value>The text field.</value>
        public Entry TextField => TxtEntry;

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>The header.</value>
        public string Header
        {
            get
            {
                return (string)GetValue(HeaderProperty);
            }
            set
            {
                // Setting the same value again, including null twice, is skipped by an ordinal
                // comparison.
                if (string.Equals(Header, value, StringComparison.Ordinal))
                    return;

                SetValue(HeaderProperty, value);
                OnPropertyChanged(nameof(Header));
            }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                // An ordinal comparison lets an unchanged value return early, so the Entry's
                // two-way write-back does not loop.
                if (string.Equals(Text, value, StringComparison.Ordinal))
                    return;

                SetValue(TextProperty, value);
                OnPropertyChanged(nameof(Text));
            }
        }
    }
}
