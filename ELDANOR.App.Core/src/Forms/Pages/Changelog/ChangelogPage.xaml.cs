/*
 * Shows a changelog. The constructor resolves the view model and makes it the binding context.
 * Each time the page appears, it awaits the view model's initialization and then rebuilds the
 * entry controls in StackContent.
 */
using ELDANOR.App.Core.Forms.Controls;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Changelog;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Changelog
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangelogPage : BaseContentPage
    {
        public ChangelogPage(IResolver resolver)
        {
            InitializeComponent();

            this.BindingContext = resolver.Get<ChangelogViewModel>();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            await this.ViewModel.Initialize();

            this.RefreshItems();
        }

        private void RefreshItems()
        {
            // Walks backwards so RemoveAt never shifts a child that is still to be checked. Only
            // ChangelogEntry children are removed, so other content declared in XAML stays.
            for (int i = this.StackContent.Children.Count - 1; i >= 0; i--)
            {
                if (this.StackContent.Children[i] is ChangelogEntry)
                    this.StackContent.Children.RemoveAt(i);
            }

            foreach (var item in this.ViewModel.ChangelogEntries)
            {
                var entry = new ChangelogEntry()
                {
                    BindingContext = item
                };

                this.StackContent.Children.Add(entry);
            }
        }

        /// <summary>
        /// Returns null if the BindingContext is set to any other type.
        /// </summary>
        public ChangelogViewModel ViewModel => this.BindingContext as ChangelogViewModel;
    }
}
