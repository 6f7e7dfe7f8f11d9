/*
 * Xamarin.Forms content view that exposes a circle colour, a title and a text as one-way bindable
 * properties for its XAML layout to display. Each property is stored in a static BindableProperty,
 * and its wrapper reads through GetValue and writes through SetValue, returning early when the new
 * value equals the current one.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;

namespace ELDANOR.App.Core.Forms.Pages.AbsenceStatistic
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class AbsenceStatusItemRight : ContentView
    {
        #region PROPERTIES

        /// <summary>
        /// One-way mode means a bound value flows from the source into this view only.
        /// </summary>
        public static readonly BindableProperty CircleColorProperty = BindableProperty.Create(
            nameof( CircleColor ),
            typeof( Color ),
            typeof( AbsenceStatusItemRight ),
            default( Color ),
            BindingMode.OneWay );

        public Color CircleColor
        {
            get => (Color)GetValue( CircleColorProperty );
            set
            {
                // Color compares by value, so assigning an identical colour returns here and
                // raises no change notification.
                if ( CircleColor == value )
                {
                    return;
                }

                SetValue( CircleColorProperty, value );
                // Bindings write through SetValue directly, so this setter, including its early
                // return, runs only when code assigns the property.
                OnPropertyChanged( nameof( CircleColor ) );
            }
        }

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(
            nameof( Title ),
            typeof( string ),
            typeof( AbsenceStatusItemRight ),
            default( string ),
            BindingMode.OneWay );

        public string Title
        {
            get => (string)GetValue( TitleProperty );
            set
            {
                // The comparison is ordinal, so "A" and "a" differ and trigger an update; null
                // equals null, so assigning null to a null title does nothing.
                if ( string.Equals( Title, value, StringComparison.Ordinal ) )
                {
                    return;
                }

                SetValue( TitleProperty, value );
                OnPropertyChanged( nameof( Title ) );
            }
        }

        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof( Text ),
            typeof( string ),
            typeof( AbsenceStatusItemRight ),
            default( string ),
            BindingMode.OneWay );

        public string Text
        {
            get => (string)GetValue( TextProperty );
            set
            {
                if ( string.Equals( Text, value, StringComparison.Ordinal ) )
                {
                    return;
                }

                SetValue( TextProperty, value );
                OnPropertyChanged( nameof( Text ) );
            }
        }

        #endregion

        #region CONSTRUCTORS

        public AbsenceStatusItemRight()
        {
            // Builds the children declared in the XAML; anything that touches named elements has
            // to run after this.
            InitializeComponent();
        }

        #endregion
    }
}
