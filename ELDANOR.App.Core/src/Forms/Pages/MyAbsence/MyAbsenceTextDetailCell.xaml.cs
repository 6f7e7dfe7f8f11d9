/*
 * A compiled-XAML cell exposing a title and a detail string as bindable properties; the
 * constructor loads the markup, and each setter stores a value only when it differs ordinally from
 * the current one.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.MyAbsence
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAbsenceTextDetailCell
    {
        /// <summary>
        /// No default value is given, so Title reads null until assigned.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string),
            typeof(MyAbsenceTextDetailCell));

        public static readonly BindableProperty DetailProperty = BindableProperty.Create(nameof(Detail), typeof(string),
            typeof(MyAbsenceTextDetailCell));

        public MyAbsenceTextDetailCell()
        {
            InitializeComponent();
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set
            {
                // Ordinal comparison is case-sensitive: changing "Sick" to "sick" still stores and
                // notifies, while assigning the same string, or null over null, returns without
                // notifying.
                if (string.Equals(Title, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetValue(TitleProperty, value);
                OnPropertyChanged();
            }
        }

        public string Detail
        {
            get => (string)GetValue(DetailProperty);
            set
            {
                // Uses the same ordinal early return as Title.
                if (string.Equals(Detail, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetValue(DetailProperty, value);
                OnPropertyChanged();
            }
        }
    }
}
