using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Lending;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Lending
{
    /// <summary>
    /// The user's borrowed books.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LendingPage : BaseContentPage
    {
        public LendingPage(IResolver resolver)
        {
            InitializeComponent();
            BindingContext = resolver.Get<LendingViewModel>();
        }

        public LendingViewModel ViewModel => BindingContext as LendingViewModel;

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, so the list is loaded again each time.
            await ViewModel.Initialize();
        }
    }
}
