/*
 * Lets the user choose which push notification types to receive and how many hours ahead the
 * timetable reminder fires, then sends those choices to the push API. The view model loads the
 * items when the page appears, and the page sizes the list to fit them. It shows the hours entry
 * only when the timetable field is valid. Saving reads each item's toggle, builds an update
 * command and pops the page.
 */
using System;
using System.Linq;
using ELDANOR.App.Core.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ELDANOR.Data.Api.API;
using static ELDANOR.Common.App;
using ELDANOR.App.Core.ViewModels.Settings;
using ELDANOR.Data.Models.Settings;
using Xamarin.Essentials;

namespace ELDANOR.App.Core.Forms.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPushTypePage : BaseContentPage
    {
        private PushNotificationApi api;
        EldanorApp eldanorApp;

        /// <summary>
        /// The API comes from the running application's resolver, while the view model comes from
        /// the resolver passed in, and the view model becomes the binding context.
        /// </summary>
        public SettingsPushTypePage(IResolver resolver)
        {
            InitializeComponent();
            eldanorApp = Application.Current as EldanorApp;
            api = eldanorApp.Resolve<PushNotificationApi>();

            BindingContext = resolver.Get<PushTypesViewModel>();

            // The hours entry stays hidden until OnAppearing finds the timetable field valid.
            Entry_grid.IsVisible = false;
        }

        PushTypesViewModel PushItemViewmodel => BindingContext as PushTypesViewModel;

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Items and savedSubs are read only after Initialize completes, so the sizing below
            // sees the loaded list.
            await PushItemViewmodel.Initialize();

            if (PushItemViewmodel.Items.Count > 0)
            {
                // The list height grows with the number of items, e.g. 4 items request 232.
                PushTypesList.HeightRequest = 58 * PushItemViewmodel.Items.Count;
                PushTypesList.RowHeight = 58;
            }
            else
            {
                PushTypesList.IsVisible = false;
            }

            // validation and assigning of new settings field
            if (PushItemViewmodel.ValidField(MenuType.Timetable))
            {
                // Pre-fills the entry with the saved reminder hours, so saving without editing
                // sends the same value back.
                timeTableTimeEntry.Text = PushItemViewmodel.savedSubs.TimeTableReminderHours.ToString();

                TTHBEntryLabel.Text = PushItemViewmodel.Translate("TimeTableWarningTime");
                Entry_grid.IsVisible = true;
            }
            else
            {
                Entry_grid.IsVisible = false;
            }
        }

        /// <summary>
        /// Keeps the entry numeric by dropping the last character whenever the new text contains a
        /// non-digit. For example, typing "2a" leaves "2", while whitespace-only or empty text is
        /// left unchanged.
        /// </summary>
        private static void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            // check if the changing new value is in args prop
            if (!string.IsNullOrWhiteSpace(args.NewTextValue))
            {
                bool isValid = args.NewTextValue.ToCharArray().All(x => Char.IsDigit(x));
                ((Entry)sender).Text = isValid ? args.NewTextValue : args.NewTextValue.Remove(args.NewTextValue.Length - 1);
            }

        }

        private void ToolbarSave(object sender, EventArgs e)
        {
            var list = PushItemViewmodel.Items;

            // Each flag stays false unless a matching item exists and its menu field is valid;
            // both timetable flags depend on the Timetable field.
            bool grades_isEnabled = false;
            bool news_isEnabled = false;
            bool timeTableChanges_isEnabled = false;
            bool timeTable_isEnabled = false;
            // The hours stay 101 when the timetable field is invalid or the entry is blank.
            int timeTableTime = 101;

            // get all setting data
            for (int i = 0; i < list.Count; i++)
            {
                PushTypeItem item = list[i];

                if (item.PushType == PushtypesEnum.Grades && PushItemViewmodel.ValidField(MenuType.Grades))
                {
                    grades_isEnabled = item.ToggledState;
                }
                else if (item.PushType == PushtypesEnum.News && PushItemViewmodel.ValidField(MenuType.News))
                {
                    news_isEnabled = item.ToggledState;
                }
                else if (item.PushType == PushtypesEnum.TimeTable && PushItemViewmodel.ValidField(MenuType.Timetable))
                {
                    timeTable_isEnabled = item.ToggledState;
                }
                else if (item.PushType == PushtypesEnum.TimeTableChanges && PushItemViewmodel.ValidField(MenuType.Timetable))
                {
                    timeTableChanges_isEnabled = item.ToggledState;
                }
            }

            // validation
            if (PushItemViewmodel.ValidField(MenuType.Timetable) && !string.IsNullOrWhiteSpace(timeTableTimeEntry.Text))
            {
                // Text that fails to parse ends the save with no API call and no navigation. For
                // example, "24" parses to 24.
                if (!Int32.TryParse(timeTableTimeEntry.Text, System.Globalization.NumberStyles.Number, null, out int parsedTime))
                {
                    return;
                }
                timeTableTime = parsedTime;
            }

            UpdateSubscriptionCommand command = new UpdateSubscriptionCommand()
            {
                Grades = grades_isEnabled,
                News = news_isEnabled,
                TimeTableChanged = timeTableChanges_isEnabled,
                TimeTableReminder = timeTable_isEnabled,
                TimeTableReminderHours = timeTableTime
            };

            // Sends the command, then the page is popped from the navigation stack.
            api.UpdateSubscriptions(command);

            Navigation.PopAsync();
        }
    }
}
