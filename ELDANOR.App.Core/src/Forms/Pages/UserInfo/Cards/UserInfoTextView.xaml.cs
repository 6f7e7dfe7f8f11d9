/*
 * A card view that shows a title and a text, held as two string bindable properties; each property
 * setter skips values equal by ordinal comparison and otherwise stores the value and raises a
 * change notification.
 */
using System;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Pages.UserInfo.Cards
{
    public partial class UserInfoTextView : ContentView
    {
        /// <summary>
        /// Both properties default to null and bind one-way by default, so source values flow into
        /// the view but not back.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(UserInfoTextView.Text), typeof(string), typeof(UserInfoTextView), default(string), BindingMode.OneWay);
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(UserInfoTextView.Title), typeof(string), typeof(UserInfoTextView), default(string), BindingMode.OneWay);

        public UserInfoTextView()
        {
            InitializeComponent();
        }

        public string Text
        {
            set
            {
                // With ordinal comparison, values differing only in case still count as changed;
                // equal values return early without raising a notification.
                if (String.Equals(Text, value, StringComparison.Ordinal))
                    return;

                SetValue(TextProperty, value);
                OnPropertyChanged(nameof(Text));
            }
            get { return (string)GetValue(TextProperty); }
        }

        public string Title
        {
            set
            {
                if (String.Equals(Title, value, StringComparison.Ordinal))
                    return;

                SetValue(TitleProperty, value);
                OnPropertyChanged(nameof(Title));
            }
            get { return (string)GetValue(TitleProperty); }
        }
    }
}
