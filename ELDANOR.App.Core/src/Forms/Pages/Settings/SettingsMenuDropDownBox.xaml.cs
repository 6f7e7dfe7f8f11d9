/*
 * A Xamarin.Forms view for a settings drop-down that exposes bindable text, title, key, item list
 * and selected-index values. Each property setter returns early on an equal value, then stores the
 * value through its BindableProperty and raises a change notification. Setting IndexSelected also
 * records the new index in Application.Current.Properties under Key, so Key should be assigned
 * before it. The constructor loads the XAML and then selects the first entry of the
 * TimetableDefaultViewMode element.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsMenuDropDownBox : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(propertyName: nameof(Text), returnType: typeof(string), declaringType: typeof(SettingsMenuDropDownBox), defaultValue: default(string));

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(propertyName: nameof(Title), returnType: typeof(string), declaringType: typeof(SettingsMenuDropDownBox), defaultValue: default(string));

        public static readonly BindableProperty ItemListProperty = BindableProperty.Create(propertyName: nameof(ItemList), returnType: typeof(ObservableCollection<string>), declaringType: typeof(SettingsMenuDropDownBox), defaultValue: default(ObservableCollection<string>));

        /// <summary>
        /// The default of default(int) makes an unset IndexSelected read as 0, the first item.
        /// </summary>
        public static readonly BindableProperty IndexSelectedProperty = BindableProperty.Create(propertyName: nameof(IndexSelected), returnType: typeof(int), declaringType: typeof(SettingsMenuDropDownBox), defaultValue: default(int));

        public static readonly BindableProperty KeyProperty = BindableProperty.Create(propertyName: nameof(Key), returnType: typeof(string), declaringType: typeof(SettingsMenuDropDownBox), defaultValue: default(string));

        public string Text
        {
            get => (string)GetValue(TextProperty);

            set
            {
                // Returning on an equal value avoids a redundant SetValue and a duplicate change
                // notification for bound listeners.
                if (Text == value)
                {
                    return;
                }

                SetValue(TextProperty, value);
                OnPropertyChanged();
            }
        }

        public string Key
        {
            get => (string)GetValue(KeyProperty);

            set
            {
                if (Key == value)
                {
                    return;
                }

                SetValue(KeyProperty, value);
                OnPropertyChanged();
            }
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);

            set
            {
                if (Title == value)
                {
                    return;
                }

                SetValue(TitleProperty, value);
                OnPropertyChanged();
            }
        }

        public int IndexSelected
        {
            get => (int)GetValue(IndexSelectedProperty);

            set
            {
                if (IndexSelected == value)
                {
                    return;
                }

                SetValue(IndexSelectedProperty, value);
                // The index is written under the current Key before listeners are notified. For
                // example, with Key "x" and a new index 2, Properties["x"] becomes 2. A null Key
                // cannot be used as a dictionary key.
                Application.Current.Properties[Key] = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<string> ItemList
        {
            get => (ObservableCollection<string>)GetValue(ItemListProperty);

            set
            {
                // ObservableCollection does not override Equals, so this is a reference
                // comparison. A different collection holding the same strings is still stored and
                // announced.
                if (Equals(ItemList, value))
                {
                    return;
                }

                SetValue(ItemListProperty, value);
                OnPropertyChanged();
            }
        }

        public SettingsMenuDropDownBox()
        {
            this.InitializeComponent();

            // This must come after InitializeComponent, because the XAML-named element only exists
            // once the markup has been loaded.
            TimetableDefaultViewMode.SelectedIndex = 0;
        }

        private void TimetableDefaultViewMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
    }
}
