/*
 * Shows a list of links whose view model comes from the resolver, re-initializing it each time the
 * page appears. Tapping a link clears the selection, builds a Uri, logs an analytic and opens the
 * Uri with the platform launcher. Any failure in those steps is logged and shown to the user as a
 * three-second warning toast.
 */
using System;
using System.Collections.Generic;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Core.ViewModels.Links;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Links
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LinksPage : BaseContentPage
    {
        public LinksPage(IResolver resolver)
        {
            InitializeComponent();
            BindingContext = resolver.Get<LinksViewModel>();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, not only the first.
            await ViewModel.Initialize();
        }

        public LinksViewModel ViewModel => BindingContext as LinksViewModel;

        private async void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (!(e.Item is LinkItemViewModel item))
                return;
            
            LstLinks.SelectedItem = null;

            try
            {
                var uri = new UriBuilder(item.Url).Uri;

                EldanorApp.LogAnalytic("Links Open link", new Dictionary<string, string>() { { "Link", uri.AbsoluteUri } });
                
                await Launcher.OpenAsync(uri);
            }
            catch (Exception exception)
            {
                EldanorApp.LogException(exception);

                ViewModel.ShowToast("LinksViewModelInvalidLink", ToastLevel.Warning, TimeSpan.FromSeconds(3));
            }
        }
    }
}
