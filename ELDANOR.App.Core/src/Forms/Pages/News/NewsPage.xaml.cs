/*
 * Shows news items, with a view model resolved at construction as the binding context, initialized
 * on each appearance. A tapped NewsItemWrap row is logged, deselected and opened in a resolved,
 * initialized details page.
 */
using ELDANOR.App.Core.Forms.Controls;
using ELDANOR.App.Core.Forms.Extensions;
using ELDANOR.App.Core.Forms.Pages.News;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.News;
using ELDANOR.App.Utilities.AsyncLoader.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.News
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsPage : BaseContentPage
    {
        private readonly IResolver resolver;

        public NewsPage(IResolver resolver)
        {
            this.resolver = resolver;
            InitializeComponent();

            this.BindingContext = resolver.Get<NewsViewModel>();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // This runs again on every appearance, including the return from the details page.
            await ViewModel.Initialize();
        }

        /// <summary>
        /// This is null if the binding context was replaced with something other than a
        /// NewsViewModel.
        /// </summary>
        public NewsViewModel ViewModel => this.BindingContext as NewsViewModel;

        private void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Taps on rows of any other item type are ignored.
            if (!(e.Item is NewsItemWrap newsItemWrap))
            {
                return;
            }

            EldanorApp.LogAnalytic("News Selected item", new System.Collections.Generic.Dictionary<string, string>());

            // Clearing the selection keeps the row from staying highlighted after navigating back.
            this.LstNewsItems.SelectedItem = null;

            var page = resolver.Get<NewsDetailsPage>();
            page.Initialize(newsItemWrap);
            
            // This is not awaited, so the handler returns before navigation finishes.
            this.Navigation.PushAsync(page);
        }
    }
}
