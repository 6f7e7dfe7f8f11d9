/*
 * Defines a reusable view with a colored circle, a title and a text, each held as a bindable
 * property so XAML bindings and styles can drive it. The constructor loads the paired XAML markup.
 * The three CLR properties share the same setter pattern: return early when the value is
 * unchanged, otherwise store it through SetValue and raise a change notification by property name.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Pages.AbsenceStatistic
{
    public partial class AbsenceStatusItemLeft : ContentView
    {
        /// <summary>
        /// Registered against this view type, so values live per instance in the bindable-property
        /// store, not in fields.
        /// </summary>
        public static readonly BindableProperty CircleColorProperty = BindableProperty.Create(
            nameof(CircleColor), typeof(Color), typeof(AbsenceStatusItemLeft), default(Color));

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(
            nameof(Title), typeof(string), typeof(AbsenceStatusItemLeft), null);

        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text), typeof(string), typeof(AbsenceStatusItemLeft), null);

        public AbsenceStatusItemLeft()
        {
            // Loads the paired XAML markup and must run before the named child elements exist.
            InitializeComponent();
        }

        [SuppressMessage("Major Code Smell", "S4275:Getters and setters should access the expected fields",
            Justification = "Bad warning, because this is correct.")]
        [SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations")]
        public Color CircleColor
        {
            get => (Color)GetValue(CircleColorProperty);
            set
            {
                // Bindings and styles write the bindable property directly and bypass this setter,
                // so this check only affects code that assigns the property.
                if (CircleColor == value) return;

                SetValue(CircleColorProperty, value);
                OnPropertyChanged(nameof(CircleColor));
            }
        }

        [SuppressMessage("Major Code Smell", "S4275:Getters and setters should access the expected fields",
            Justification = "Bad warning, because this is correct.")]
        [SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations")]
        [SuppressMessage("Major Bug", "S1244:Floating point numbers should not be tested for equality",
            Justification = "This comparison is as it should be done.")]
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set
            {
                // Ordinal comparison is case-sensitive: "A" stored and "a" assigned go on to
                // SetValue, while null assigned over null returns early.
                if (string.Equals(Title, value, StringComparison.Ordinal)) return;

                SetValue(TitleProperty, value);
                OnPropertyChanged(nameof(Title));
            }
        }

        [SuppressMessage("Major Code Smell", "S4275:Getters and setters should access the expected fields",
            Justification = "Bad warning, because this is correct.")]
        [SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations")]
        [SuppressMessage("Major Bug", "S1244:Floating point numbers should not be tested for equality",
            Justification = "This comparison is as it should be done.")]
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set
            {
                // Same ordinal check as Title, so only an exact character match skips the update.
                if (string.Equals(Text, value, StringComparison.Ordinal)) return;
                
                SetValue(TextProperty, value);
                OnPropertyChanged(nameof(Text));
            }
        }
    }
}
