/*
 * Shows the homework list page, whose view model comes from the resolver. The add-homework toolbar
 * button is present only while the view model allows creating homework. Each time the page
 * appears, the view model is initialized and the list scrolls to the timetable item the view model
 * asks for. Tapping a row opens a details page for that homework, and the add button opens a
 * timetable selection page; both pages are resolved through the stored resolver.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.ViewModels.Homework;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Homework
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeworkPage
    {
        private readonly IResolver resolver;

        public HomeworkPage(IResolver resolver)
        {
            this.resolver = resolver;
            this.InitializeComponent();

            this.BindingContext = resolver.Get<HomeworkViewModel>();

            // RefreshButton reruns whenever CanCreateHomework changes, and the immediate call
            // applies the current value at construction.
            MvvmHelper.Listen(this.ViewModel, nameof(this.ViewModel.CanCreateHomework), this.RefreshButton);
            this.RefreshButton();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            await this.ViewModel.Initialize();

            // Waits one second in all before scrolling, but the second wait only runs when the
            // index is in range.
            await Task.Delay(500);

            int index = this.ViewModel.PositionToScrollTo;
            // A negative index or one at or past the item count, such as -1 or Length, skips
            // scrolling entirely.
            if (this.ViewModel.TimetableItems.Length > index && index >= 0)
            {
                await Task.Delay(500);
                var item = this.ViewModel.TimetableItems[index];
                this.LstHomework.ScrollTo(item, ScrollToPosition.Start, false);
            }
        }

        public HomeworkViewModel ViewModel => this.BindingContext as HomeworkViewModel;

        private void RefreshButton()
        {
            if (this.ViewModel.CanCreateHomework)
            {
                // The Contains checks keep the button from being added twice or removed when it is
                // absent.
                if (!this.ToolbarItems.Contains(this.BtnAddHomework))
                {
                    this.ToolbarItems.Add(this.BtnAddHomework);
                }
            }
            else
            {
                if (this.ToolbarItems.Contains(this.BtnAddHomework))
                {
                    this.ToolbarItems.Remove(this.BtnAddHomework);
                }
            }
        }

        private void LstHomework_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Ignores taps while another page sits above this one, so quick repeated taps do not
            // stack several detail pages.
            if (this.Navigation.NavigationStack.Count > 1)
            {
                return;
            }

            if (!(e.Item is IHomeworkTimetable homework))
            {
                return;
            }

            // Clearing the selection removes the row highlight before navigating.
            this.LstHomework.SelectedItem = null;
            EldanorApp.LogAnalytic("Homework viewing details", new Dictionary<string, string>());
            var page = this.resolver.Get<HomeworkDetailsPage>();
            page.ViewModel.Init(homework);
            this.Navigation.PushAsync(page);
        }

        private async void BtnAddHomework_OnClicked(object sender, EventArgs e)
        {
            // Checked again on click, so a click that arrives after creation is disallowed does
            // nothing.
            if (!this.ViewModel.CanCreateHomework)
            {
                return;
            }

            EldanorApp.LogAnalytic("Homework AddHomeworkButton clicked", new Dictionary<string, string>());

            var page = this.resolver.Get<HomeworkSelectTimetablePage>();
            await this.Navigation.PushAsync(page);
        }
    }
}
