/*
 * Shows one homework item's details, taking its view model from the resolver when the page is
 * built. When the binding context changes and the view model allows changes, the edit toolbar
 * button is added. Its click handler opens the update page, prepared with the selected timetable
 * item. Web links in the page are sent to the system launcher instead of loading inside it.
 */
using System;
using ELDANOR.App.Core.Forms.Pages.Absence;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Absence;
using ELDANOR.App.Core.ViewModels.Homework;
using ELDANOR.App.Core.ViewModels.Timetable;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;

namespace ELDANOR.App.Core.Forms.Pages.Homework
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeworkDetailsPage : BaseContentPage
    {
        private readonly IResolver resolver;
        public HomeworkDetailsPage(IResolver resolver)
        {
            this.resolver = resolver;
            InitializeComponent();
            BindingContext = resolver.Get<HomeworkItemViewModel>();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if(!ViewModel.CanChangeHomework) return;
            // The Contains check keeps the button from being added twice if the binding context
            // changes more than once.
            if (!ToolbarItems.Contains(BtnEditHomework))
            {
                ToolbarItems.Add(BtnEditHomework);
            }
        }

        public HomeworkItemViewModel ViewModel => BindingContext as HomeworkItemViewModel;

        private void WebView_OnNavigating(object sender, WebNavigatingEventArgs e)
        {
            EldanorApp.LogAnalytic("HomeworkDetail Opening link", new Dictionary<string, string>{});
            // The "http" prefix also matches "https". Other schemes fall through and the WebView
            // navigates normally.
            if (e.Url.StartsWith("http"))
            {
                try
                {
                    // OpenAsync is not awaited, so the catch only sees exceptions thrown
                    // synchronously, such as a malformed URL rejected by the Uri constructor.
                    Launcher.OpenAsync(new Uri(e.Url));
                }
                catch (Exception)
                {
                    // ignored
                }

                // Cancelling keeps the link from loading inside the WebView itself.
                e.Cancel = true;
            }
            else if (e.Url.StartsWith("mailto:"))
            {
                try
                {
                    Launcher.OpenAsync(new Uri(e.Url));
                }
                catch (Exception)
                {
                    // ignored
                }
                e.Cancel = true;
            }
        }

        private async void BtnEditHomework_OnClicked(object sender, EventArgs e)
        {
            // Permission is checked again at click time, so nothing opens once the view model
            // disallows changes.
            if(!ViewModel.CanChangeHomework) return;
            EldanorApp.LogAnalytic("HomeworkDetail EditButton clicked", new Dictionary<string, string>{});
            var page = resolver.Get<HomeworkUpdatePage>();
            page.ViewModel.Init(ViewModel.SelectedTimetableItem);
            await Navigation.PushAsync(page);
        }
    }
}
